/*
 * Fills the inherited ConnectionString, EnableCaching, CacheDuration, ProviderType and PageSize
 * from the TableSection that Config.AppTableSetting returns for "Images", so each new instance
 * holds those values from construction.
 */
using System.Configuration;

namespace Velvotia.Config
{
    public class ImagesSettings : Idcwest.Configuration.TableSection
    {
         #region ----Constructors----
        public ImagesSettings():base()
        {
            Idcwest.Configuration.TableSection ts=Idcwest.Configuration.Config.AppTableSetting("Images");
            ConnectionString = ts.ConnectionString;
            EnableCaching = ts.EnableCaching;
            CacheDuration = ts.CacheDuration;
            ProviderType = ts.ProviderType;
            PageSize = ts.PageSize;
        }
        #endregion --End of Constructors--
    }
}
