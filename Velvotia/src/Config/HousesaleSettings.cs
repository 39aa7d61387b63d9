/*
 * Fills the inherited ConnectionString, EnableCaching, CacheDuration, ProviderType and PageSize
 * from the TableSection that Config.AppTableSetting returns for "Housesale", so each new instance
 * holds those values as they stood at construction.
 */
using System.Configuration;

namespace Velvotia.Config
{
    public class HousesaleSettings : Idcwest.Configuration.TableSection
    {
         #region ----Constructors----
        public HousesaleSettings():base()
        {
            Idcwest.Configuration.TableSection ts=Idcwest.Configuration.Config.AppTableSetting("Housesale");
            ConnectionString = ts.ConnectionString;
            EnableCaching = ts.EnableCaching;
            CacheDuration = ts.CacheDuration;
            ProviderType = ts.ProviderType;
            PageSize = ts.PageSize;
        }
        #endregion --End of Constructors--
    }
}
