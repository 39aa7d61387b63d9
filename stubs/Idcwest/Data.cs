// Stand-in for the Idcwest framework library (not to be had): the base class of the data
// providers, running each command on the connection that the caller opened.
using System.Data;
using System.Data.Common;

namespace Idcwest.Data
{
    public abstract class DataAccess
    {
        public string ConnectionString { get; set; }
        public bool EnableCaching { get; set; }
        public int CacheDuration { get; set; }

        protected int ExecuteNonQuery(DbCommand cmd)
        {
            return cmd.ExecuteNonQuery();
        }

        protected IDataReader ExecuteReader(DbCommand cmd)
        {
            return cmd.ExecuteReader();
        }

        protected IDataReader ExecuteReader(DbCommand cmd, CommandBehavior behavior)
        {
            return cmd.ExecuteReader(behavior);
        }

        protected object ExecuteScalar(DbCommand cmd)
        {
            return cmd.ExecuteScalar();
        }
    }
}
