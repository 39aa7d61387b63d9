/*
 * Copies the "HireAgreement" section's connection string, caching switch, cache duration, provider
 * type name and page size into this TableSection.
 */
using Idcwest.Configuration;
using Velvotia.DAL.Provider;


namespace Velvotia.Config
{
    public class HireAgreementSettings : TableSection
    {
        #region Constructors

        public HireAgreementSettings()
        {
            // The values are copied once, here; HireAgreement.Settings reads EnableCaching and
            // CacheDuration from this type.
            TableSection settings = Idcwest.Configuration.Config.AppTableSetting("HireAgreement");

            this.ConnectionString = settings.ConnectionString;
            this.EnableCaching = settings.EnableCaching;
            this.CacheDuration = settings.CacheDuration;
            this.ProviderType = settings.ProviderType;
            this.PageSize = settings.PageSize;
        }



        #endregion
    }
}
