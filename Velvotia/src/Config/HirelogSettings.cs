/*
 * Fills the inherited ConnectionString, EnableCaching, CacheDuration, ProviderType and PageSize
 * from the TableSection that Config.AppTableSetting returns for "Hirelog", so each new instance
 * holds those values as they stood at construction.
 */
using System.Configuration;

namespace Velvotia.Config
{
    public class HirelogSettings : Idcwest.Configuration.TableSection
    {
         #region ----Constructors----
        public HirelogSettings():base()
        {
            Idcwest.Configuration.TableSection ts=Idcwest.Configuration.Config.AppTableSetting("Hirelog");
            ConnectionString = ts.ConnectionString;
            EnableCaching = ts.EnableCaching;
            CacheDuration = ts.CacheDuration;
            ProviderType = ts.ProviderType;
            PageSize = ts.PageSize;
        }
        #endregion --End of Constructors--
    }
}
