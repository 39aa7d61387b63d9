/*
 * Abstract data-access contract for hire log records. Subclasses supply the SQL, while this class
 * provides the configured singleton, the GlobalsSettings.Hirelog connection and cache settings,
 * and the row-to-HirelogTable mapping they share.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Velvotia.Common;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.Provider
{
  public abstract class HirelogProvider : Idcwest.Data.DataAccess
  {

    private static HirelogProvider _instance = null;

    public abstract int Insert(HirelogTable table);
    public abstract bool Update(HirelogTable table);

    public abstract bool Delete(int id);
    public abstract List<HirelogTable> GetHirelogs(string findExp, string sortExpression, int startRowIndex, int maximumRows);
    public abstract int GetHirelogsCount(string findExp);
    public abstract HirelogTable GetById(int id);

    public static HirelogProvider Instance
    {
      get
      {
        // Created once from the ProviderType type name, which must name a HirelogProvider subclass
        // such as SqlHirelogProvider.
        if (_instance == null)
          _instance = (HirelogProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Hirelog.ProviderType));
        return _instance;
      }
    }

    public HirelogProvider()
    {
      ConnectionString = GlobalsSettings.Hirelog.ConnectionString;
      EnableCaching = GlobalsSettings.Hirelog.EnableCaching;
      CacheDuration = GlobalsSettings.Hirelog.CacheDuration;
    }

    protected virtual HirelogTable GetFromReader(IDataReader reader)
    {
      // ID, Userid, Tyuserid, Hireid and Adddate are cast and must not be null. The four contact
      // columns come from the joined house table and read as empty strings when the join finds no
      // match.
      return new HirelogTable(
            (int)reader["ID"],
            (int)reader["Userid"],
            (int)reader["Tyuserid"],
            (int)reader["Hireid"],
            (DateTime)reader["Adddate"],
            reader["Area"].ToString(),
            reader["Address"].ToString(),
            reader["Linkman"].ToString(),
            reader["Bphone"].ToString()
            );
    }

    /// <summary>
    /// Reads until Read returns false and leaves the reader open; no rows gives an empty list.
    /// </summary>
    protected virtual List<HirelogTable> GetListFromReader(IDataReader reader)
    {
      List<HirelogTable> ReturnCollection = new List<HirelogTable>();
      while (reader.Read())
      {
        ReturnCollection.Add(GetFromReader(reader));
      }
      return ReturnCollection;
    }
  }
}
