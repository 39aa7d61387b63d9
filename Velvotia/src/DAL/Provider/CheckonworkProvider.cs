/*
 * Serves as the abstract data-access base for check-on-work records. The constructor copies
 * connection and cache settings from GlobalsSettings.Checkonwork, and Instance builds the concrete
 * subclass named by that section's ProviderType on first use and reuses it afterwards. Subclasses
 * supply the abstract queries and turn rows into CheckonworkTable objects through the overridable
 * GetFromReader and GetListFromReader.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Velvotia.DAL.Table;

namespace Velvotia.DAL.Provider
{
    public abstract class CheckonworkProvider : Idcwest.Data.DataAccess
    {
        #region ----Construction Function----
        /// <summary>
        /// Stays null until the first read of Instance, then holds the one provider it hands out.
        /// </summary>
        private static CheckonworkProvider _instance = null;
        public CheckonworkProvider()
        {
            ConnectionString = Velvotia.Common.GlobalsSettings.Checkonwork.ConnectionString;
            EnableCaching = Velvotia.Common.GlobalsSettings.Checkonwork.EnableCaching;
            CacheDuration = Velvotia.Common.GlobalsSettings.Checkonwork.CacheDuration;
        }
        #endregion --End of Construction Function--

        #region ----Static Methods----

        public static CheckonworkProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    // ProviderType must name a concrete subclass with a public parameterless
                    // constructor; if Type.GetType cannot resolve the name it yields null and
                    // CreateInstance throws.
                    _instance = (CheckonworkProvider)Activator.CreateInstance(
                        Type.GetType(Velvotia.Common.GlobalsSettings.Checkonwork.ProviderType)
                   );
                }

                return _instance;
            }
        }

        #endregion --End of Static Methods--
        #region ----Methods----
        public abstract int Insert(CheckonworkTable table);
        public abstract bool Update(CheckonworkTable table);
        public abstract bool Delete(int id);
        public abstract List<CheckonworkTable> GetCheckonworks(string findExp,string sortExpression, int startRowIndex,int maximumRows);
        public abstract int GetCheckonworksCount(string findExp);
        public abstract CheckonworkTable GetById(int id);
        public abstract CheckonworkTable GetByUserid(int userid);
        public abstract CheckonworkTable GetByUseridAndAdddate(int userid,DateTime adddate);

        protected virtual CheckonworkTable GetFromReader(IDataReader reader)
        {
            // ID, Userid, Satus and Adddate are unboxed by direct casts, so those columns must be
            // non-null and of matching SQL types; Content goes through ToString instead.
            return new CheckonworkTable((int)reader["ID"],(int)reader["Userid"],(int)reader["Satus"],reader["Content"].ToString(),(DateTime)reader["Adddate"]);
        }

        protected virtual List<CheckonworkTable> GetListFromReader(IDataReader reader)
        {
            List<CheckonworkTable> tables = new List<CheckonworkTable>();
            // Reads to the end of the result set, giving an empty list when there are no rows;
            // closing the reader is left to the caller.
            while (reader.Read())
            {
                tables.Add(GetFromReader(reader));
            }
            return tables;
        }
        #endregion --End of Methods--
    }
}
