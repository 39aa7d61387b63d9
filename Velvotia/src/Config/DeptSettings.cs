/*
 * Copies the "Dept" section's connection string, caching switch, cache duration, provider type
 * name and page size into this TableSection.
 */
using Idcwest.Configuration;
using Velvotia.DAL.Provider;


namespace Velvotia.Config
{
    public class DeptSettings : TableSection
    {
        #region Constructors

        public DeptSettings()
        {
            // The values are copied once, here; Dept.Settings reads EnableCaching and
            // CacheDuration from this type.
            TableSection settings = Idcwest.Configuration.Config.AppTableSetting("Dept");

            this.ConnectionString = settings.ConnectionString;
            this.EnableCaching = settings.EnableCaching;
            this.CacheDuration = settings.CacheDuration;
            this.ProviderType = settings.ProviderType;
            this.PageSize = settings.PageSize;
        }



        #endregion
    }
}
