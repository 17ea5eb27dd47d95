/*
 * Tests of Core against real files: the SQLite config database Knight.cdb through KnightConfig, an
 * ini file through IniFiles, a folder packed by SevenZipClass and unpacked by FileZip, the admin
 * user in Knight.config through Configuration, and the per-thread messages of GlobalEvent. xUnit
 * makes a new CoreTests for each test, so each test gets its own temp folder, which the
 * constructor makes and Dispose deletes with everything in it. The tests that write shared files
 * delete the rows they add or write the old file back.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Compress;
using Cysafen.Knight.Core.KnightConfig;
using Xunit;

namespace Knight.Tests
{
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// A Guid in the name keeps instances running at the same time, and separate runs, from
        /// sharing a folder.
        /// </summary>
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "knight-core-" + Guid.NewGuid().ToString("N"));

        public CoreTests()
        {
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(_Dir, true);
        }

        [Fact]
        public void ConfigDatabaseKeepsBackupsAndLogsEncrypted()
        {
            KnightConfig config = new KnightConfig();
            string name = "test-" + Guid.NewGuid().ToString("N");

            // The Guid-based name makes Single match just this row, whatever rows Knight.cdb
            // already holds; each inserted row is deleted by its Id before the test ends.
            Assert.True(config.InsertTimingBack(new TimingBackupInfo { Name = name, DBName = "shop", ExecTime = "02:00", State = 1, DbType = 1, BackUpType = 2 }));
            TimingBackupInfo timing = config.GetBackUpList(1, -1, 2).Single(b => b.Name == name);
            Assert.Equal("shop", timing.DBName);
            Assert.True(config.DeleteBackup(timing.Id));

            Assert.True(config.InsertMutualBack(new MutualBackupInfo { Name = name, BackupBIP = "127.0.0.1", Port = 8080, UserName = "u", Password = "p", State = 0 }));
            MutualBackupInfo mutual = config.GetBackTabel(0, true).Single(b => b.Name == name);
            Assert.Equal(8080, mutual.Port);
            Assert.True(config.UpdateState(mutual.Id, 1));
            // After UpdateState sets State to 1, GetBackTabel(0, true) no longer returns the row;
            // the ?. lets a null list pass as well as a list without the row.
            Assert.Null(config.GetBackTabel(0, true)?.SingleOrDefault(b => b.Name == name));
            Assert.True(config.DeleteMutualBackup(mutual.Id));

            Assert.True(config.InsertLog(new SecurityStrategyLogs { DateTime = "2026-01-01 00:00:00", Content = name }));
            Assert.Contains(config.GetLogs(), l => l.Content == name);
            Assert.Equal(1433, config.GetDbConfigInfo(DatabaseType.MsSQL).Port);

            // Knight.cdb is written with its Password: without it the file is not readable.
            string cdb = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Knight", "Knight.cdb");
            // Opening the file without a password succeeds; the SQLiteException comes only at the
            // first read of a table.
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + cdb))
            {
                conn.Open();
                SQLiteCommand comm = new SQLiteCommand("SELECT count(*) FROM SecurityStrategyLogs", conn);
                Assert.Throws<SQLiteException>(() => comm.ExecuteScalar());
            }
            // The test's log row is deleted directly, so the shared database keeps no row from
            // this test.
            SqliteHelper.ExecSql("DELETE FROM SecurityStrategyLogs WHERE Content=@c", new SQLiteParameter("@c", name));
        }

        [Fact]
        public void IniFilesReadsWritesAndDeletesKeys()
        {
            string file = Path.Combine(_Dir, "php.ini");
            // The file holds a comment line, a section name in upper case and a quoted value, so
            // the reads below also cover case, quotes and lines that are not keys.
            File.WriteAllText(file, "; comment\r\n[PHP]\r\nfile_uploads = Off\r\n\r\n[Zend]\r\nzend_extension_ts=\"C:\\Zend\\x.dll\"\r\n");
            IniFiles ini = new IniFiles(file);

            // Section and key are matched without regard to case: "php" and "FILE_UPLOADS" find
            // file_uploads under [PHP].
            Assert.Equal("Off", ini.ReadValue("php", "FILE_UPLOADS"));
            // A missing key gives back the third argument.
            Assert.Equal("none", ini.ReadValue("PHP", "missing", "none"));
            ini.WriteValue("PHP", "file_uploads", "On");
            // An int is written as its text and read back as "3306"; [Session] does not exist yet
            // and is added by the next write.
            ini.WriteValue("PHP", "mysql.default_port", 3306);
            ini.WriteValue("Session", "save_path", "/tmp");
            Assert.Equal("On", ini.ReadValue("PHP", "file_uploads"));
            Assert.Equal("3306", ini.ReadValue("PHP", "mysql.default_port"));
            // The quotes around the value in the file are not part of what is read.
            Assert.Equal("C:\\Zend\\x.dll", ini.ReadValue("Zend", "zend_extension_ts"));

            // A null value removes the key, and a null key removes the whole section; a read of a
            // removed key with no default gives string.Empty.
            ini.WriteValue("PHP", "file_uploads", null);
            ini.WriteValue("Zend", null, null);
            Assert.Equal(string.Empty, ini.ReadValue("PHP", "file_uploads"));
            Assert.Equal("3306", ini.ReadValue("PHP", "mysql.default_port"));
            Assert.Equal(string.Empty, ini.ReadValue("Zend", "zend_extension_ts"));
            Assert.Equal("/tmp", ini.ReadValue("Session", "save_path"));
            // The section header is gone from the file itself, not only hidden from reads.
            Assert.DoesNotContain("[Zend]", File.ReadAllText(file));
        }

        [Fact]
        public void PackedFolderUnpacksToTheSameBytes()
        {
            string src = Path.Combine(_Dir, "site");
            Directory.CreateDirectory(Path.Combine(src, "img"));
            // Random bytes from a fixed seed give the same data on every run.
            byte[] data = new byte[70000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(Path.Combine(src, "img", "a.bin"), data);
            File.WriteAllText(Path.Combine(src, "index.html"), "<p>knight</p>");
            string archive = Path.Combine(_Dir, "site.7z");

            List<int> percents = new List<int>();
            SevenZipClass zip = new SevenZipClass();
            zip.Compressing += (s, e) => percents.Add(e.Percent);
            zip.Compress(src, archive);
            // Whatever percentages came before it, the last one reported is 100.
            Assert.Equal(100, percents.Last());

            string dest = Path.Combine(_Dir, "out");
            Assert.True(new FileZip().UnZip(archive, dest));
            // The unpacked files sit under dest/site: the archive holds the folder itself, not
            // only its contents.
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dest, "site", "img", "a.bin")));
            Assert.Equal("<p>knight</p>", File.ReadAllText(Path.Combine(dest, "site", "index.html")));

            // A missing archive gives false rather than an exception.
            Assert.False(new FileZip().UnZip(Path.Combine(_Dir, "missing.7z"), dest));
        }

        [Fact]
        public void AdminUserIsReadAndChangedInKnightConfig()
        {
            // Knight.config beside the test binaries is shared, so its text is read first and
            // written back in finally, and the new user does not reach other tests.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Knight.config");
            string original = File.ReadAllText(file);
            try
            {
                // Before UserInfo runs, the file is expected to hold no user.
                Assert.Equal(string.Empty, Configuration.Instance.User());
                Assert.True(Configuration.Instance.UserInfo("admin-token", "pwd-token"));
                Assert.Equal("admin-token", Configuration.Instance.User());
                Assert.Equal("pwd-token", Configuration.Instance.Pwd());
            }
            finally
            {
                File.WriteAllText(file, original);
            }
        }

        [Fact]
        public void GlobalEventKeepsOneMessagePerThread()
        {
            // Messages are kept under the name of the thread that set them, so each thread is
            // given a name.
            Thread a = new Thread(() => GlobalEvent.SetMsg("100,50")) { Name = "soft-a" };
            Thread b = new Thread(() => { GlobalEvent.SetMsg("error"); GlobalEvent.SetMsg("complete,/tmp/b.7z"); }) { Name = "soft-b" };
            a.Start();
            // Joining a before b starts makes b's message the last one set.
            a.Join();
            b.Start();
            b.Join();

            Assert.Equal("100,50", GlobalEvent.GetMsg("soft-a"));
            // b's second SetMsg replaced its first; CurrentEvent gives the latest message set on
            // any thread.
            Assert.Equal("complete,/tmp/b.7z", GlobalEvent.GetMsg("soft-b"));
            Assert.Equal("complete,/tmp/b.7z", GlobalEvent.CurrentEvent());
            GlobalEvent.ClearMsg("soft-a");
            // ClearMsg removes only the named thread's message, and GetMsg then gives null.
            Assert.Null(GlobalEvent.GetMsg("soft-a"));
            Assert.Equal("complete,/tmp/b.7z", GlobalEvent.GetMsg("soft-b"));
            // b's message is removed as well, so later tests start without it.
            GlobalEvent.ClearMsg("soft-b");
        }
    }
}
