/*
 * Abstract data-access contract for department records. Subclasses implement the CRUD and paged
 * queries. This class supplies the configured singleton, copies connection and cache settings from
 * GlobalsSettings.Dept, and maps reader rows to DeptTable.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Velvotia.Common;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.Provider
{
  public abstract class DeptProvider : Idcwest.Data.DataAccess
  {

    private static DeptProvider _instance = null;

    public abstract int Insert(DeptTable table);
    public abstract bool Update(DeptTable table);

    public abstract bool Delete(int id);
    public abstract bool DelAndToId(int id, int toid);
    public abstract List<DeptTable> GetDepts(string findExp, string sortExpression, int startRowIndex, int maximumRows);
    public abstract int GetDeptsCount(string findExp);
    public abstract DeptTable GetById(int id);

    public static DeptProvider Instance
    {
      get
      {
        // Built on first use from the ProviderType type name. The named type must derive from
        // DeptProvider or the cast throws. An unresolved name makes Type.GetType return null, and
        // CreateInstance then throws.
        if (_instance == null)
          _instance = (DeptProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Dept.ProviderType));
        return _instance;
      }
    }

    public DeptProvider()
    {
      ConnectionString = GlobalsSettings.Dept.ConnectionString;
      EnableCaching = GlobalsSettings.Dept.EnableCaching;
      CacheDuration = GlobalsSettings.Dept.CacheDuration;
    }

    protected virtual DeptTable GetFromReader(IDataReader reader)
    {
      // ID must be a non-null int or the cast throws; a null text column becomes an empty string
      // through DBNull.ToString.
      return new DeptTable(
            (int)reader["ID"],
            reader["DetpName"].ToString(),
            reader["DeptDesc"].ToString()
            );
    }

    protected virtual List<DeptTable> GetListFromReader(IDataReader reader)
    {
      List<DeptTable> ReturnCollection = new List<DeptTable>();
      while (reader.Read())
      {
        ReturnCollection.Add(GetFromReader(reader));
      }
      return ReturnCollection;
    }
  }
}
