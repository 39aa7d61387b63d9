using Velvotia.DAL;
using Velvotia.DAL.Provider;
using Velvotia.Config;
using Velvotia.Common;

namespace Velvotia.DAL.Table
{
	/// <summary>
	/// 分站权限 数据表实体
	/// </summary>
	public class RoleTable
	{
		private int _iD;
		/// <summary>
		/// 编号: 主键 [自增,isNULL=False]
		/// </summary>
		public int ID
		{
			get { return _iD; }
			set { _iD = value; }
		}
		private string _roleName;
		/// <summary>
		/// 角色名 [nvarchar(50), isNULL=False]
		/// </summary>
		public string RoleName
		{
			get { return _roleName; }
			set { _roleName = value; }
		}
		private string _roleDesc;
		/// <summary>
		/// 角色描述 [nvarchar(50)]
		/// </summary>
		public string RoleDesc
		{
			get { return _roleDesc; }
			set { _roleDesc = value; }
		}
		/// <summary>
		/// The permission list is held as a single string, and this class does not parse it.
		/// </summary>
		private string _permession;
		/// <summary>
		/// 权限列表 [nvarchar(50), isNULL=False]
		/// </summary>
		public string Permession
		{
			get { return _permession; }
			set { _permession = value; }
		}
			
		/// <summary>
		/// 构造分站权限 数据对象
		/// </summary>
		public RoleTable(
			int iD,	// 编号: 主键
			string roleName,	// 角色名
			string roleDesc,	// 角色描述
			string permession 	// 权限列表
			)
		{
			// Values are stored as given, with no length check against nvarchar(50) and no null
			// check.
			_iD = iD;
			_roleName = roleName;
			_roleDesc = roleDesc;
			_permession = permession;
		}
	}
}
