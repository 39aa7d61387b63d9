/*
 * Defines the data-access operations for call-in records and keeps one lazily created instance of
 * a concrete provider. The concrete class is chosen by the type name in
 * GlobalsSettings.Callinrec.ProviderType. The base constructor copies the connection string and
 * cache settings from the same source. Subclasses build commands and can pass their readers to
 * GetListFromReader, which turns each row into a CallinrecTable through GetFromReader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Idcwest.Data;
using Idcwest.Configuration;
using Velvotia.DAL.Table;
using Velvotia.Common;

namespace Velvotia.DAL.Provider
{
    public abstract class CallinrecProvider : DataAccess
    {
        #region Private Members
        /// <summary>
        /// Stays null until Instance is first read, and is then reused for every later call.
        /// </summary>
        private static CallinrecProvider _instance = null;

        #endregion

        #region Constructors

        static CallinrecProvider()
        {
           
        }

        /// <summary>
        /// Each concrete provider starts with the connection string and cache settings from
        /// GlobalsSettings.Callinrec.
        /// </summary>
        public CallinrecProvider()
        {
            this.ConnectionString = GlobalsSettings.Callinrec.ConnectionString;
            this.EnableCaching = GlobalsSettings.Callinrec.EnableCaching;
            this.CacheDuration = GlobalsSettings.Callinrec.CacheDuration;
        }

        #endregion

        #region abstract methods

        public abstract int Insert (CallinrecTable table);
        public abstract bool Update(CallinrecTable table);
        public abstract bool Delete(int id);
        public abstract List<CallinrecTable> GetCallinrecs(string findExp, string sortExpression, int startRowIndex, int maximumRows);
        public abstract List<CallinrecTable> GetCallinrecsByDeptID(int deptId, string sortExpression, int startRowIndex, int maximumRows);
        public abstract int GetCallinrecsCount(string findExp);
		public abstract CallinrecTable GetById(int id);
		 
        #endregion

        /// <summary>
        /// Columns are read by name. A DBNull in a string column becomes "" through ToString, but a
        /// DBNull in ID, DeptID or Callintime makes the cast throw InvalidCastException.
        /// </summary>
        protected virtual CallinrecTable GetFromReader(IDataReader reader)
        {
            return new CallinrecTable(
            (int) reader["ID"],reader["ClientName"].ToString(),reader["Phone"].ToString(),reader["Sex"].ToString(),reader["Callintype"].ToString(),(int) reader["DeptID"],(DateTime) reader["Callintime"]
            );
        }

        /// <summary>
        /// Reads until the reader has no more rows; a result set with no rows gives an empty list.
        /// </summary>
        protected virtual List<CallinrecTable> GetListFromReader(IDataReader reader)
        {
            List<CallinrecTable> callinrecList = new List<CallinrecTable>();
            while (reader.Read())
            {
                callinrecList.Add(GetFromReader(reader));
            }
            return callinrecList;
        }

        #region Properties

        public static CallinrecProvider Instance
        {
            get
            {
                // Type.GetType returns null for a type name it cannot resolve, and
                // Activator.CreateInstance then throws ArgumentNullException. A type that is not a
                // CallinrecProvider fails at the cast.
                if (_instance == null)
                    _instance = (CallinrecProvider)Activator.CreateInstance(Type.GetType(GlobalsSettings.Callinrec.ProviderType));

                return _instance;
            }
        }

        #endregion
    }
}
