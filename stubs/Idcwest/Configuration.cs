// Stand-in for the Idcwest framework library (not to be had): the configuration members that the
// project calls, read from the application's own config file (web.config, or the program's
// .config file).
using System;
using System.Configuration;
using System.Data.Common;

namespace Idcwest.Configuration
{
    /// <summary>One table's settings: its provider, database and caching.</summary>
    public class TableSection
    {
        public string ConnectionString { get; set; }
        public bool EnableCaching { get; set; }
        public int CacheDuration { get; set; }
        public string ProviderType { get; set; }
        public int PageSize { get; set; }
    }

    public static class Config
    {
        // The application's config file, read directly: under Mono, ConfigurationManager finds no
        // settings once System.Web (its cache) has been used outside ASP.NET.
        private static readonly System.Configuration.Configuration File = ConfigurationManager.OpenMappedExeConfiguration(
            new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile },
            ConfigurationUserLevel.None);

        /// <summary>The appSettings value of key, or null.</summary>
        public static string AppSettings(string key)
        {
            KeyValueConfigurationElement setting = File.AppSettings.Settings[key];
            return setting == null ? null : setting.Value;
        }

        /// <summary>
        /// The settings of table, from its appSettings entry, written as
        /// "providerType=...; connectionStringName=...; enableCaching=...; cacheDuration=...; pageSize=...",
        /// where connectionStringName names an entry of connectionStrings.
        /// </summary>
        public static TableSection AppTableSetting(string table)
        {
            DbConnectionStringBuilder entry = new DbConnectionStringBuilder();
            entry.ConnectionString = AppSettings(table);
            TableSection section = new TableSection();
            section.ProviderType = (string)entry["providerType"];
            section.ConnectionString = File.ConnectionStrings.ConnectionStrings[(string)entry["connectionStringName"]].ConnectionString;
            section.EnableCaching = Convert.ToBoolean((string)entry["enableCaching"]);
            section.CacheDuration = Convert.ToInt32((string)entry["cacheDuration"]);
            section.PageSize = Convert.ToInt32((string)entry["pageSize"]);
            return section;
        }
    }
}
