using System;
using System.IO;
using Dapper;
using Xunit;
using ZALDAVAN.DataAccess.DataBase.SQLite;

namespace ZALDAVAN.Tests
{
    /// <summary>
    /// Lays the database from ZALDAVAN.DataAccess's GCConfig.sql in a temporary working directory
    /// before the first DAL is made; the shared connection is opened once and then follows that
    /// directory.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GCConfig.sql"));
            string directory = Path.Combine(Path.GetTempPath(), "zaldavan-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            Environment.CurrentDirectory = directory;
            SqLiteBaseRepository.GetInstance().SimpleDbConnection().Execute(schema);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
