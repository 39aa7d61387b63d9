/*
 * Fills the inherited ConnectionString, EnableCaching, CacheDuration, ProviderType and PageSize
 * from the TableSection that Config.AppTableSetting returns for "SaleAgreement", so each new
 * instance holds those values as they stood at construction.
 */
using System.Configuration;

namespace Velvotia.Config
{
    public class SaleAgreementSettings : Idcwest.Configuration.TableSection
    {
         #region ----Constructors----
        public SaleAgreementSettings():base()
        {
            Idcwest.Configuration.TableSection ts=Idcwest.Configuration.Config.AppTableSetting("SaleAgreement");
            ConnectionString = ts.ConnectionString;
            EnableCaching = ts.EnableCaching;
            CacheDuration = ts.CacheDuration;
            ProviderType = ts.ProviderType;
            PageSize = ts.PageSize;
        }
        #endregion --End of Constructors--
    }
}
