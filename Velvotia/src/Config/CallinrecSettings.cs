/*
 * Copies the "Callinrec" section's connection string, caching switch, cache duration, provider
 * type name and page size into this TableSection.
 */
using Idcwest.Configuration;
using Velvotia.DAL.Provider;


namespace Velvotia.Config
{
    public class CallinrecSettings : TableSection
    {
        #region Constructors

        public CallinrecSettings()
        {
            // The five values are read once, when the object is constructed.
            TableSection settings = Idcwest.Configuration.Config.AppTableSetting("Callinrec");

            this.ConnectionString = settings.ConnectionString;
            this.EnableCaching = settings.EnableCaching;
            this.CacheDuration = settings.CacheDuration;
            this.ProviderType = settings.ProviderType;
            this.PageSize = settings.PageSize;
        }




        #endregion
    }
}
