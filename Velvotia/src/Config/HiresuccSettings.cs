/*
 * Fills the inherited ConnectionString, EnableCaching, CacheDuration, ProviderType and PageSize
 * from the TableSection that Config.AppTableSetting returns for "Hiresucc", so each new instance
 * holds those values as they stood at construction.
 */
using System.Configuration;

namespace Velvotia.Config
{
    public class HiresuccSettings : Idcwest.Configuration.TableSection
    {
         #region ----Constructors----
        public HiresuccSettings():base()
        {
            Idcwest.Configuration.TableSection ts=Idcwest.Configuration.Config.AppTableSetting("Hiresucc");
            ConnectionString = ts.ConnectionString;
            EnableCaching = ts.EnableCaching;
            CacheDuration = ts.CacheDuration;
            ProviderType = ts.ProviderType;
            PageSize = ts.PageSize;
        }
        #endregion --End of Constructors--
    }
}
