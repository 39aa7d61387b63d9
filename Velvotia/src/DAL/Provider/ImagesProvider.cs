using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Idcwest.Data;
using Velvotia.DAL.Table;
using Velvotia.Common;

namespace Velvotia.DAL.Provider
{
    /// <summary>
    /// Summary description for Images.
    /// </summary>
    /// <remarks>
    /// Specifies a common header for all Image data provider.
    /// </remarks>
    public abstract class ImagesProvider : DataAccess
    {
        #region Static Instance

        /// <summary>Instance of ImagesProvider, created on first use.</summary>
        private static ImagesProvider _instance;

        /// <summary>The instance property.</summary>
        public static ImagesProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Type.GetType needs an assembly-qualified name unless the type is in the
                    // calling assembly or mscorlib. An unresolved name returns null, and
                    // CreateInstance then throws ArgumentNullException. A type not derived from
                    // ImagesProvider fails the cast.
                    _instance = (ImagesProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Images.ProviderType));
                }
                return _instance;
            }
        }

        #endregion

        /// <summary>Constructor.</summary>
        public ImagesProvider()
        {
            // Settings are copied once per instance, and Instance keeps the first instance it
            // creates.
            ConnectionString = GlobalsSettings.Images.ConnectionString;
            EnableCaching = GlobalsSettings.Images.EnableCaching;
            CacheDuration = GlobalsSettings.Images.CacheDuration;
        }

        #region Abstract methods

        /// <summary>Inserts a Images record.</summary>
        public abstract int Insert (ImagesTable table);
        /// <summary>Updates a Images record.</summary>
        public abstract bool Update (ImagesTable table);
        /// <summary>Deletes a Images record.</summary>
        public abstract bool Delete(int id);

        /// <summary>Gets a page of Images records.</summary>
        public abstract List<ImagesTable> GetImagess (int infoId, int infoType, string sortExpression, int startRowIndex, int maximumRows);

        /// <summary>Gets a count of Images records.</summary>
        public abstract int GetImagessCount(string findExp);

        /// <summary>Gets a Images record.</summary>
        public abstract ImagesTable GetById(int id);

        #endregion

        #region Base methods

        /// <summary>Returns a Images object filled with the data taken from the input IDataReader.</summary>
        protected virtual ImagesTable GetFromReader(IDataReader reader)
        {
            // ID and InfoID are unboxed straight to int, so those columns must be int and
            // non-null. DBNull in the text columns becomes empty text.
            return new ImagesTable((int)reader["ID"], reader["Title"].ToString(), reader["PicPath"].ToString(), (int)reader["InfoID"], reader["InfoType"].ToString());
        }

        /// <summary>Returns a collection of Images objects with the data read from the input IDataReader.</summary>
        protected virtual List<ImagesTable> GetListFromReader(IDataReader reader)
        {
            List<ImagesTable> records = new List<ImagesTable>();

            // An empty result gives an empty list. The reader is not closed here, so the caller
            // remains responsible for it.
            while (reader.Read())
            {
                records.Add(GetFromReader(reader));
            }
            return records;
        }

        #endregion
    }
}
