/*
 * Business object for one sale log entry. It holds the entry's fields and offers static create,
 * update, delete and query methods that pass SalelogTable records through DataProvider.Salelog.
 * Reads look in the cache first, under keys that all start with "Salelog". List results go back
 * into the cache through CacheData. Every write ends with PurgeCacheItems("Salelog"). All read
 * paths return Salelog objects built by GetFromDALTable.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using Velvotia.DAL;
using Velvotia.DAL.Table;
using Velvotia.DAL.Provider;
using Velvotia.Common;
using Velvotia.Config;
using Idcwest.Data;
using Idcwest.Web;
namespace Velvotia.BLL
{
  public class Salelog : BizObject
  {
    private int _iD;
    private int _userid;
    private int _tyuserid;
    private int _salseid;
    private DateTime _adddate;
    private string _area ;
    private string _address ;
    private string _linkman ;
    private string _bphone ;

    public int ID
    {
      get { return _iD; }
      set { _iD = value; }
    }
    public int Userid
    {
      get { return _userid; }
      set { _userid = value; }
    }
    public int Tyuserid
    {
      get { return _tyuserid; }
      set { _tyuserid = value; }
    }
    public int Salseid
    {
      get { return _salseid; }
      set { _salseid = value; }
    }
    public DateTime Adddate
    {
      get { return _adddate; }
      set { _adddate = value; }
    }
    public string Area
    {
      get { return _area; }
      set { _area = value; }
    }
    public string Address
    {
      get { return _address; }
      set { _address = value; }
    }
    public string Linkman
    {
      get { return _linkman; }
      set { _linkman = value; }
    }
    public string Bphone
    {
      get { return _bphone; }
      set { _bphone = value; }
    }
    /// <summary>
    /// Leaves Area, Address, Linkman and Bphone null; only the nine-argument form below sets them.
    /// </summary>
    public Salelog(int iD, int userid, int tyuserid, int salseid, DateTime adddate)
      : base()
    {
      _iD = iD;
      _userid = userid;
      _tyuserid = tyuserid;
      _salseid = salseid;
      _adddate = adddate;
    }
    public Salelog(int iD, int userid, int tyuserid, int salseid, DateTime adddate, string area, string address, string linkman, string bphone)
      : base()
    {
      _iD = iD;
      _userid = userid;
      _tyuserid = tyuserid;
      _salseid = salseid;
      _adddate = adddate;
      _area = area;
      _address = address;
      _linkman = linkman;
      _bphone = bphone;
    }
    /// <summary>
    /// Read on every access, so each caching decision uses the current GlobalsSettings.Salelog
    /// values.
    /// </summary>
    protected static SalelogSettings Settings
    {
      get { return GlobalsSettings.Salelog; }
    }

    /// <summary>
    /// Uses an absolute expiry with no sliding window: with CacheDuration 300, an entry is dropped
    /// 300 seconds after insertion however often it is read. Nothing is stored when caching is off
    /// or data is null.
    /// </summary>
    protected static void CacheData(string key, object data)
    {
      if (Settings.EnableCaching && data != null)
        Cache.Insert(key, data, null,
                    DateTime.Now.AddSeconds(Settings.CacheDuration),
                    System.Web.Caching.Cache.NoSlidingExpiration);
    }

    /// <summary>
    /// The record carries ID 0 and only the five log columns, so no contact fields reach the
    /// provider. The provider's Insert result is returned unchanged.
    /// </summary>
    public static int Insert(int userid, int tyuserid, int salseid, DateTime adddate)
    {
      SalelogTable table = new SalelogTable(0, userid, tyuserid, salseid, adddate);
      int ret = DataProvider.Salelog.Insert(table);

      // Runs after the write; every cache key built in this class begins with this prefix.
      PurgeCacheItems("Salelog");
      return ret;
    }

    public static bool Update(int iD, int userid, int tyuserid, int salseid, DateTime adddate)
    {
      SalelogTable table = new SalelogTable(iD, userid, tyuserid, salseid, adddate);
      bool ret = DataProvider.Salelog.Update(table);


      PurgeCacheItems("Salelog");
      return ret;
    }

    public static bool Delete(int id)
    {
      bool ret = DataProvider.Salelog.Delete(id);

      PurgeCacheItems("Salelog");
      return ret;
    }

    /// <summary>
    /// On a cache hit the cached list is returned; otherwise the provider is queried and the list
    /// is cached. All four arguments go into the key, e.g. "", "ID DESC", 0, 10 gives
    /// "Salelog_findExp_sortExpID DESC_startRowIndex0_maximumRows10". A null findExp formats like
    /// "", so both share one entry.
    /// </summary>
    public static List<Salelog> GetSalelogs(string findExp, string sortExpression, int startRowIndex, int maximumRows)
    {
      List<Salelog> collection = null;
      string key = string.Format("Salelog_findExp{0}_sortExp{1}_startRowIndex{2}_maximumRows{3}", findExp, sortExpression, startRowIndex, maximumRows);

      if (Settings.EnableCaching && Cache[key] != null)
      {
        collection = (List<Salelog>)Cache[key];
      }
      else
      {
        // Normalised only after the key is built, so the provider never receives null.
        if (findExp == null) findExp = "";
        collection = GetListFromDALTableList(DataProvider.Salelog.GetSalelogs(findExp, sortExpression, startRowIndex, maximumRows));
        CacheData(key, collection);
      }
      return collection;
    }

    public static int GetSalelogsCount(string findExp)
    {
      int count = 0;
      string key = "Salelog_count_" + findExp;
      if (Settings.EnableCaching && Cache[key] != null)
      {
        count = (int)Cache[key];
      }
      else
      {
        if (findExp == null) findExp = "";
        count = DataProvider.Salelog.GetSalelogsCount(findExp);
      }
      return count;
    }

    /// <summary>
    /// The key is "Salelog_byid" plus the id, e.g. 42 gives "Salelog_byid42". The result is null
    /// when the provider finds no row.
    /// </summary>
    public static Salelog GetById(int id)
    {
      Salelog record = null;

      string key = "Salelog_byid" + id.ToString();
      if (Settings.EnableCaching && Cache[key] != null)
      {
        record = (Salelog)Cache[key];
      }
      else
      {
        record = GetFromDALTable(DataProvider.Salelog.GetById(id));
      }
      return record;
    }

    /// <summary>
    /// A null record maps to null, which is how GetById reports a missing id.
    /// </summary>
    public static Salelog GetFromDALTable(SalelogTable table)
    {
      if (table == null) return null;

      return new Salelog(table.ID, table.Userid, table.Tyuserid, table.Salseid, table.Adddate, table.Area,
        table.Address,table.Linkman,table.Bphone);
    }

    /// <summary>
    /// Keeps the input order and gives an empty list for an empty recordset; a null recordset makes
    /// foreach throw.
    /// </summary>
    public static List<Salelog> GetListFromDALTableList(List<SalelogTable> recordset)
    {
      List<Salelog> ret = new List<Salelog>();
      foreach (SalelogTable table in recordset)
        ret.Add(GetFromDALTable(table));
      return ret;
    }
  }
}
