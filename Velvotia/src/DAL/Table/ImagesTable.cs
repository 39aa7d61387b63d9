/*
 * Plain data holder for one Images row, holding an ID, a title, a picture path and an InfoID and
 * InfoType pair, each behind a public get/set property. All values are set through the single
 * constructor and can be changed later through the setters; nothing is validated.
 */
namespace Velvotia.DAL.Table
{
	/// <summary>
	/// Table for table Images
    /// </summary>
	public class ImagesTable
	{
		#region Private Members
		private int _iD;
        private string _title;
		private string _picPath;
		private int _infoID;
		private string _infoType;
		#endregion
		#region Public Properties

		/// <summary>
		/// ID
		/// </summary>
		public int ID
		{
			get {return _iD;}
			set {_iD = value;}
		}

        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

		/// <summary>
		/// PicPath
		/// </summary>
		public string PicPath
		{
			get {return _picPath;}
			set {_picPath = value;}
		}

		/// <summary>
		/// InfoID
		/// </summary>
		public int InfoID
		{
			get {return _infoID;}
			set {_infoID = value;}
		}

		/// <summary>
		/// InfoType
		/// </summary>
		public string InfoType
		{
			get {return _infoType;}
			set {_infoType = value;}
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ImagesTable(int iD,
        string title,
		string picPath,
		int infoID,
		string infoType)
		{
			// The constructor takes title second, between the ID and picPath, while the database
			// field order is not enforced here.
			_iD = iD;
            _title = title;
			_picPath = picPath;
			_infoID = infoID;
			_infoType = infoType;
		}
		#endregion
	}
}
