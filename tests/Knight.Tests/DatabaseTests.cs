/*
 * Exercises the MySQL database jobs of a Database object end to end. Each test instance has its
 * own database name and temp folder, and Dispose drops that database and removes the folder
 * whatever the test left behind. Count reads row counts through DoExecSql for the checks. One test
 * round-trips a script with quoted, binary, decimal and date values through backup, delete and
 * restore. One creates a user and changes its password. One stores a timed backup and drives the
 * timer handler until the task is marked done.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.KnightConfig;
using MySql.Data.MySqlClient;
using Xunit;

namespace Knight.Tests
{
    /// <summary>
    /// Core's database jobs against the local MariaDB (127.0.0.1:3306, the connection Knight.cdb holds),
    /// each on its own throwaway database.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder under the
        /// temp path.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "knight-db-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Twelve hex characters of a guid keep the name short. The name is pasted into SQL between
        /// backticks, and hex digits can never contain a backtick.
        /// </summary>
        private readonly string _DbName = "knight_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Every statement in these tests goes through this object, including the cleanup in
        /// Dispose.
        /// </summary>
        private readonly Database _Db = DataBaseController.GetInstance(DatabaseType.MySQL);

        public DatabaseTests()
        {
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            // IF EXISTS lets cleanup succeed when the test failed before creating the database, or
            // after deleting it.
            _Db.ExecQuery("DROP DATABASE IF EXISTS `" + _DbName + "`");
            // The recursive delete also removes the script, backup and timed backup files written
            // into the folder.
            Directory.Delete(_Dir, true);
        }

        private long Count(string table)
        {
            // The database name qualifies the table because the statement is not run inside the
            // test database. The count sits in the first cell of the first row of the first table,
            // and Convert turns whatever numeric type the driver returns into long.
            return Convert.ToInt64(_Db.DoExecSql("SELECT COUNT(*) FROM `" + _DbName + "`.`" + table + "`").Tables[0].Rows[0][0]);
        }

        [Fact]
        public void MySqlDatabaseCreatedFilledBackedUpRestoredAndDeleted()
        {
            Assert.True(_Db.DataBaseCrt(_DbName, 0, "", 0));
            // A second creation of the same name must report false, so the true before it shows
            // that a database was really made.
            Assert.False(_Db.DataBaseCrt(_DbName, 0, "", 0));
            Assert.True(_Db.DataBaseExists(_DbName));
            // Databases lists the names in the first column of its first table.
            Assert.Contains(_Db.Databases().Tables[0].Rows.Cast<DataRow>(), r => r[0].ToString() == _DbName);

            string sqlFile = Path.Combine(_Dir, "shop.sql");
            // The script mixes a doubled quote, a semicolon inside a string, a backslash written
            // twice for MySQL to unescape to one, and a non-ASCII character. A splitter cutting at
            // every semicolon, or a dump that quotes wrongly, would fail the value check after the
            // restore.
            File.WriteAllText(sqlFile, "CREATE TABLE goods(id INT PRIMARY KEY, name VARCHAR(50), price DECIMAL(8,2), pic BLOB, added DATETIME);\n" +
                "SET @n = 'O''Neil; \\\\ 店';\n" +
                "INSERT INTO goods VALUES (1, @n, 9.50, 0x00FF, '2026-01-02 03:04:05'), (2, NULL, 0, NULL, NULL);\n");
            // ExecSqlStr is called on the MySql singleton rather than through the Database object,
            // and it is expected to return 1 for the whole three-statement file.
            Assert.Equal(1, Cysafen.Knight.Core.Database.MySql.instance.ExecSqlStr(sqlFile, _DbName));
            // Two rows show that the multi-row INSERT ran, including the second row with its NULL
            // and zero values.
            Assert.Equal(2, Count("goods"));

            string bak = Path.Combine(_Dir, "shop-bak.sql");
            // Deleting the database right after the backup makes the restore below start from
            // nothing.
            Assert.True(_Db.DataBaseBak(_DbName, bak, true));
            Assert.True(_Db.DataBaseDel(_DbName));
            Assert.False(_Db.DataBaseExists(_DbName));

            // The restore must recreate the database itself, since DataBaseExists was just false.
            Assert.True(_Db.DataBaseRecover(_DbName, bak));
            DataRow row = _Db.DoExecSql("SELECT name, price, HEX(pic), added FROM `" + _DbName + "`.goods WHERE id=1").Tables[0].Rows[0];
            // The C# literal holds one backslash, the one stored from the script, and it must
            // survive the dump and reload unchanged.
            Assert.Equal("O'Neil; \\ 店", row[0]);
            Assert.Equal(9.50m, row[1]);
            // HEX makes the blob come back as text, so it compares as a string.
            Assert.Equal("00FF", row[2]);
            // The DATETIME value must compare equal after the round trip, with no shift in its
            // time.
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), row[3]);
            Assert.Equal(2, Count("goods"));
        }

        [Fact]
        public void MySqlUserCreatedAndPasswordChanged()
        {
            // A fresh user name each run, twelve characters long.
            string user = "ku" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Assert.True(_Db.DataBaseCrt(_DbName, 0, "", 0));
            try
            {
                Assert.False(Cysafen.Knight.Core.Database.MySql.instance.ExistUser(user));
                // Both passwords contain a single quote, so the user and password calls must
                // escape it in the SQL they build.
                Assert.True(_Db.DataBaseUserCrt(user, "first'pw", _DbName));
                Assert.True(Cysafen.Knight.Core.Database.MySql.instance.ExistUser(user));
                Assert.True(_Db.ModifyDBPassword(user, "second'pw"));

                string login = "Server=127.0.0.1;Port=3306;Database=" + _DbName + ";User ID=" + user + ";Password=";
                // The old password must now fail to log in, which shows that the account on the
                // server really changed.
                Assert.Throws<MySqlException>(() => new MySqlConnection(login + "first'pw").Open());
                using (MySqlConnection conn = new MySqlConnection(login + "second'pw"))
                {
                    conn.Open();
                    // Creating a table shows that the new user holds rights on the test database,
                    // not just a login.
                    new MySqlCommand("CREATE TABLE t(id INT)", conn).ExecuteNonQuery();
                }
                // An unknown user gives false rather than an exception.
                Assert.False(_Db.ModifyDBPassword("no_such_" + user, "x"));
            }
            finally
            {
                // Runs even when an assertion fails, dropping the account at host localhost so
                // none is left on the server.
                _Db.ExecQuery("DROP USER '" + user + "'@'localhost'");
            }
        }

        [Fact]
        public void TimedBackupStoredAndRunOnceToABackupFile()
        {
            Assert.True(_Db.DataBaseCrt(_DbName, 0, "", 0));
            // The table gives the dump some content; its CREATE TABLE text is checked at the end.
            Assert.Equal(1, _Db.ExecQuery("CREATE TABLE `" + _DbName + "`.orders(id INT)"));
            // The task is due in the minute it names.
            if (DateTime.Now.Second > 50)
            {
                // Example: at second 55 it sleeps 6 s and lands at second 1 of the next minute, so
                // the HH:mm taken below names the minute in which the next tick runs.
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            }
            // a timer tick with no timed task yet (GetBackUpList gives null) must not stop later ticks
            Backup.time_Elapsed(null, null);
            string name = "timed-" + _DbName;
            // ExecTime holds only hour and minute, so the task is due in the current minute.
            // Command is the destination folder with a trailing separator, and the dump file is
            // looked for there.
            Assert.True(new Backup().InsertBackup(new TimingBackupInfo { Name = name, DBName = _DbName, ExecTime = DateTime.Now.ToString("HH:mm"), State = 0, IsBackUp = 0, BackUpType = 0, DbType = 0, Command = _Dir + Path.DirectorySeparatorChar, LocalBackup = 1 }));

            // This tick finds the task due. The backup may finish after the call returns, hence
            // the polling loop.
            Backup.time_Elapsed(null, null);
            KnightConfig config = new KnightConfig();
            TimingBackupInfo task = config.GetBackUpList().Single(b => b.Name == name);
            // Polls up to 100 times at 100 ms, about ten seconds, for IsBackUp to reach 2; the
            // assertion after the loop decides.
            for (int i = 0; i < 100 && task.IsBackUp != 2; i++)
            {
                Thread.Sleep(100);
                task = config.GetBackUpList().Single(b => b.Name == name);
            }
            try
            {
                Assert.Equal(2, task.IsBackUp);
                // Single fails on zero or several matches, so the run must leave exactly one file
                // named MYSQL_ plus the database name.
                string file = Directory.GetFiles(_Dir, "MYSQL_" + _DbName + "_*.sql").Single();
                // Command stays the destination folder for the next run
                Assert.Equal(_Dir + Path.DirectorySeparatorChar, task.Command);
                Assert.Contains("CREATE TABLE `orders`", File.ReadAllText(file));
            }
            finally
            {
                // Removes the stored task by its id even when an assertion failed.
                config.DeleteBackup(task.Id);
            }
        }

        [Fact]
        public void SiteSettingsBackedUpAndRestored()
        {
            string bak = Path.Combine(_Dir, "IISWebListBak.db");
            // InitWebSiteBack prepares the backup file. Each backSiteInfo call then adds one site,
            // with every field passed as a string.
            Assert.True(BackSiteInfo.InitWebSiteBack(bak));
            Assert.True(BackSiteInfo.backSiteInfo(bak, "shop", @"D:\www\shop", @"D:\logs\shop", "shop.example", "80", "2", "index.php", "1024", "100", "True", "v2.0"));
            Assert.True(BackSiteInfo.backSiteInfo(bak, "blog", @"D:\www\blog", @"D:\logs\blog", "blog.example", "8080", "4", "index.html", "0", "0", "False", "v4.0"));

            // Rows come back in the order they were written, so the second row is the blog site.
            DataTable sites = BackSiteInfo.RestoreSiteInfo(bak);
            Assert.Equal(2, sites.Rows.Count);
            DataRow blog = sites.Rows[1];
            Assert.Equal("blog", blog["Name"]);
            Assert.Equal(@"D:\www\blog", blog["SiteDir"]);
            Assert.Equal("8080", blog["Port"]);
            Assert.Equal("v4.0", blog["NetVer"]);

            // A new backup starts from an empty file.
            Assert.True(BackSiteInfo.InitApacheBack(bak));
            // After InitApacheBack the Apache row must be the only one; Single fails if the two
            // earlier site rows were kept.
            Assert.True(BackSiteInfo.backApacheSiteInfo(bak, "site1", "/var/www/site1", "/var/log/site1", "site1.example", "80", "2", "index.html"));
            Assert.Equal("site1", BackSiteInfo.RestoreSiteInfo(bak).Rows.Cast<DataRow>().Single()["Name"]);
        }
    }
}
