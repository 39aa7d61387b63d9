using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Velvotia.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free loopback port, with a new database made from the
    /// schema, and points the test configuration's connection string at it; stops it by its pid.
    /// </summary>
    public class Database : IDisposable
    {
        private readonly Process _server;
        private readonly string _file;

        public Database()
        {
            string testDir = AppDomain.CurrentDomain.BaseDirectory;
            string root = testDir;
            // The loop ends only when the file is found. At the file-system root, GetDirectoryName
            // returns null and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "Velvotia.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string configuration = new DirectoryInfo(testDir).Parent.Name;
            string server = Path.Combine(root, "stubs", "SqlServer", "bin", configuration, "net10.0", "SqlServer.dll");
            string schema = Path.Combine(root, "Velvotia", "db", "schema.sql");
            _file = Path.Combine(Path.GetTempPath(), "velvotia-test-" + Guid.NewGuid().ToString("N") + ".db");

            _server = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" 0 \"{1}\" \"{2}\"", server, _file, schema))
                { UseShellExecute = false, RedirectStandardOutput = true });
            string port = Regex.Match(_server.StandardOutput.ReadLine(), @"127\.0\.0\.1,(\d+)").Groups[1].Value;

            System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(
                new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile },
                ConfigurationUserLevel.None);
            config.ConnectionStrings.ConnectionStrings["Velvotia"].ConnectionString =
                "Data Source=127.0.0.1," + port + ";User ID=sa;Password=velvotia;Encrypt=false";
            config.Save();
        }

        public void Dispose()
        {
            // The server loops forever and never exits by itself, so it has to be killed.
            _server.Kill();
            _server.WaitForExit();
            File.Delete(_file);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<Database>
    {
    }
}
