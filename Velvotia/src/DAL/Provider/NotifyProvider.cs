/*
 * Abstract data-access contract for notices. Subclasses implement the queries, including
 * GetNumNotify for the latest notices. This class provides the configured singleton, the
 * GlobalsSettings.Notify connection and cache settings, and the row-to-NotifyTable mapping.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Velvotia.Common;
using Velvotia.DAL.Table;

namespace Velvotia.DAL.Provider
{
  public abstract class NotifyProvider : Idcwest.Data.DataAccess
  {

    private static NotifyProvider _instance = null;

    public abstract int Insert(NotifyTable table);
    public abstract bool Update(NotifyTable table);

    public abstract bool Delete(int id);
    public abstract List<NotifyTable> GetNotifys(string findExp, string sortExpression, int startRowIndex, int maximumRows);
    public abstract int GetNotifysCount(string findExp);
    public abstract List<NotifyTable> GetNumNotify(string findExp,int num);
    public abstract NotifyTable GetById(int id);

    public static NotifyProvider Instance
    {
      get
      {
        // Created once from the ProviderType type name; that type must derive from NotifyProvider
        // or the cast throws.
        if (_instance == null)
          _instance = (NotifyProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Notify.ProviderType));
        return _instance;
      }
    }

    public NotifyProvider()
    {
      ConnectionString = GlobalsSettings.Notify.ConnectionString;
      EnableCaching = GlobalsSettings.Notify.EnableCaching;
      CacheDuration = GlobalsSettings.Notify.CacheDuration;
    }

    protected virtual NotifyTable GetFromReader(IDataReader reader)
    {
      // Userid is read as text here, unlike the int Userid of the hire log. ID and Adddate must be
      // non-null, or their casts throw.
      return new NotifyTable(
            (int)reader["ID"],
            reader["Userid"].ToString(),
            reader["Content"].ToString(),
            (DateTime)reader["Adddate"]
            );
    }

    /// <summary>
    /// Consumes every row; an empty result yields an empty list.
    /// </summary>
    protected virtual List<NotifyTable> GetListFromReader(IDataReader reader)
    {
      List<NotifyTable> ReturnCollection = new List<NotifyTable>();
      while (reader.Read())
      {
        ReturnCollection.Add(GetFromReader(reader));
      }
      return ReturnCollection;
    }
  }
}
