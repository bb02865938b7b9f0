/*
 * Builds a throwaway system base in the temp folder for each test: a path file, two SQLite
 * databases and one bitmap. It then points SYSTEMBASE and both path-accessor hooks at that base,
 * and Dispose puts them back. The tests read texts, a font and a graphic through a MediaSupport
 * subclass, and check the fallbacks for a missing key, category or database. They also check that
 * a table merge fails when the donor lacks the table. xUnit makes a new instance per test, so
 * every test gets its own base, and the SystemBase collection keeps these tests from running
 * alongside the others that set SYSTEMBASE.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Mono.Data.Sqlite;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Xunit;

namespace Velneto.Tests
{
    /// <summary>
    /// A system base of its own: config\pathaccessor.xml naming a text database, a graphics database and a bitmaps folder.
    /// SystemBaseFinder reads SYSTEMBASE once per process, so the base's path file is also served through
    /// PathAccessor's unit-test hook for the length of the test.
    /// </summary>
    [Collection("SystemBase")]
    public class MediaSupportTests : IDisposable
    {
        private readonly string _base;
        private readonly string _oldSystemBase;

        public MediaSupportTests()
        {
            // The GUID suffix gives every test instance a directory of its own; Dispose deletes
            // it.
            _base = Path.Combine(Path.GetTempPath(), "mediasupport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(_base, "config"));
            Directory.CreateDirectory(Path.Combine(_base, "data"));
            Directory.CreateDirectory(Path.Combine(_base, "bitmaps"));
            // Each value starts with the {system-base} placeholder, which BasePaths replaces with
            // this directory, so "{system-base}\\data\\AppText.mdb" names the AppText.mdb file
            // written below.
            File.WriteAllText(Path.Combine(_base, "config", "pathaccessor.xml"),
                "<Paths>\n" +
                "  <Path Name=\"bitmaps-root\">{system-base}\\bitmaps</Path>\n" +
                "  <Path Name=\"apptext-database\">{system-base}\\data\\AppText.mdb</Path>\n" +
                "  <Path Name=\"bitmap-database\">{system-base}\\data\\Bitmap.mdb</Path>\n" +
                "</Paths>\n");

            // The Label row stores size 20, weight 700 and italic 1, which the font test expects
            // back as bold italic at the adjusted size of 20. Underline and strikethrough stay
            // off. The Hello text carries a {0} slot for substitution.
            Sql("AppText.mdb",
                "CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);",
                "INSERT INTO [Messages] VALUES ('Test.Hello', 'Hello, {0}!');",
                "CREATE TABLE [Text Category_English - US] ([Text Category] TEXT PRIMARY KEY, [Font Name] TEXT, [Font Size] REAL," +
                " [Font Weight] INTEGER, [Font Italic] BIT, [Font Underline] BIT, [Font Strikethrough] BIT);",
                "INSERT INTO [Text Category_English - US] VALUES ('Label', 'DejaVu Sans', 20, 700, 1, 0, 0);");
            // The stored value is the bitmaps-root path key in braces plus a file name, not a file
            // path, so the logo loads only if MediaSupport expands that key through the hooked
            // paths.
            Sql("Bitmap.mdb",
                "CREATE TABLE [Messages] ([Message Description] TEXT PRIMARY KEY, [English - US] TEXT);",
                "INSERT INTO [Messages] VALUES ('Test.Logo', '{bitmaps-root}\\logo.png');");
            using (Bitmap logo = new Bitmap(3, 2))
            {
                // One red pixel at the bottom-right corner (2, 1) tells this file apart from a
                // blank bitmap of the same size.
                logo.SetPixel(2, 1, Color.Red);
                logo.Save(Path.Combine(_base, "bitmaps", "logo.png"), ImageFormat.Png);
            }

            // The old value is kept, null included, so Dispose can restore exactly what the
            // process had.
            _oldSystemBase = Environment.GetEnvironmentVariable("SYSTEMBASE");
            Environment.SetEnvironmentVariable("SYSTEMBASE", _base);
            BasePaths hook = new BasePaths(_base);
            // Both hooks get the same BasePaths, so a lookup through either accessor resolves into
            // this base.
            PathAccessor.UnitTestingHook = hook;
            InternalPathAccessorImpl.UnitTestHook = hook;
        }

        public void Dispose()
        {
            // The hooks are cleared before the variable is restored and the directory removed. An
            // IOException while deleting is swallowed, so a file still held open does not fail the
            // test.
            PathAccessor.UnitTestingHook = null;
            InternalPathAccessorImpl.UnitTestHook = null;
            Environment.SetEnvironmentVariable("SYSTEMBASE", _oldSystemBase);
            try { Directory.Delete(_base, true); } catch (IOException) { }
        }

        /// <summary>
        /// Opening a connection to a file that does not exist creates it, so this both makes a
        /// database and adds to an existing one. The statements run in order, each as its own
        /// command.
        /// </summary>
        private void Sql(string file, params string[] statements)
        {
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(_base, "data", file) + ";Version=3"))
            {
                c.Open();
                foreach (string s in statements)
                    using (SqliteCommand cmd = new SqliteCommand(s, c))
                        cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void TextAndGraphicComeBackByKeyAndAMissingKeyGivesTheAccessorsFallback()
        {
            MediaSupport media = new BaseMediaSupport();

            // "Hello, {0}!" with the argument "kiosk" gives "Hello, kiosk!".
            Assert.Equal("Hello, kiosk!", media.GetTextStringSubst("Test.Hello", new[] { "kiosk" }));
            using (Bitmap logo = media.GetBitmap("Test.Logo"))
            {
                Assert.Equal(new Size(3, 2), logo.Size);
                Assert.Equal(Color.Red.ToArgb(), logo.GetPixel(2, 1).ToArgb());
            }
            Assert.True(media.IsValidBitmap("Test.Logo"));

            // A text key with no row comes back as the key itself. A graphic with no row is
            // reported invalid, yet GetBitmap still yields a 50 x 50 bitmap that is red at its
            // centre.
            Assert.Equal("No.Such.Text", media.GetTextString("No.Such.Text"));
            Assert.False(media.IsValidBitmap("No.Such.Graphic"));
            using (Bitmap missing = media.GetBitmap("No.Such.Graphic"))
            {
                Assert.Equal(new Size(50, 50), missing.Size);
                Assert.Equal(Color.Red.ToArgb(), missing.GetPixel(25, 25).ToArgb());
            }
        }

        [Fact]
        public void FontComesFromTheCategoryTableAndAnUnlistedCategoryGetsTheDefaultFont()
        {
            MediaSupport media = new BaseMediaSupport();

            using (Font label = media.GetFontForCategory(TextCategory.Label))
            {
                // The expected size is AdjustFontSize(20f) rather than 20, because the stored size
                // passes through that adjustment.
                Assert.Equal(FontAccessor.AdjustFontSize(20f), label.Size);
                Assert.Equal(FontStyle.Bold | FontStyle.Italic, label.Style);
            }
            // Title has no row in the category table, so its font is the default one, which is
            // bold and not italic.
            using (Font other = media.GetFontForCategory(TextCategory.Title))
                Assert.Equal(FontStyle.Bold, other.Style);
        }

        [Fact]
        public void AMissingDatabaseFileLeavesTheAccessorClosedAndTextsFallBackToTheirKeys()
        {
            // The text database is removed before the media support is built, so there is no
            // database for it to open.
            File.Delete(Path.Combine(_base, "data", "AppText.mdb"));
            MediaSupport media = new BaseMediaSupport();

            Assert.Equal("Test.Hello", media.GetTextString("Test.Hello"));
            Assert.Equal("Test.Hello", media.GetTextStringSubst("Test.Hello", new[] { "kiosk" }));
            // The failed open must not leave a new, empty AppText.mdb behind.
            Assert.False(File.Exists(Path.Combine(_base, "data", "AppText.mdb")));
        }

        [Fact]
        public void AMergeFromADatabaseWithoutTheTableFailsInsteadOfMergingNothing()
        {
            // Donor.mdb holds only a table named Other, so it has no Messages table to merge from.
            Sql("Donor.mdb", "CREATE TABLE [Other] ([Key] TEXT PRIMARY KEY);");
            var accessor = new Velneto.PM.Common.DataAccessLayer.DBaccessor();

            Assert.Throws<System.Data.DataException>(() => accessor.MergeDB(Path.Combine(_base, "data", "AppText.mdb"),
                Path.Combine(_base, "data", "Donor.mdb"), "Messages", "Message Description"));
        }

        /// <summary>
        /// Adds nothing; it only gives the tests a concrete type to construct.
        /// </summary>
        private class BaseMediaSupport : MediaSupport
        {
        }

        /// <summary>The paths of config\pathaccessor.xml under the base, as PathAccessor would load them.</summary>
        private class BasePaths : IPathAccessor
        {
            private readonly Hashtable _paths = new Hashtable();

            public BasePaths(string systemBase)
            {
                SystemBaseFinder.LoadPaths(Path.Combine(systemBase, "config", "pathaccessor.xml"), _paths);
                // The keys are copied into an ArrayList first, so the values can be rewritten
                // without changing the Hashtable that is being enumerated.
                foreach (string key in new ArrayList(_paths.Keys))
                    _paths[key] = ((string)_paths[key]).Replace("{system-base}", systemBase);
                // The base is also stored under BASE_PATH_KEY, so a lookup of that key gives the
                // directory itself.
                _paths[SystemBaseFinder.BASE_PATH_KEY] = systemBase;
                SystemBase = systemBase;
            }

            public string SystemBase { get; private set; }
            /// <summary>
            /// The root of the base path, for example "/" for a base under /tmp on Unix.
            /// </summary>
            public string SystemBaseRootPath { get { return Path.GetPathRoot(SystemBase); } }
            /// <summary>
            /// Qualify and GetPathKeys return null. GetPath answers from the loaded table, and a
            /// key that was never loaded gives null, since the Hashtable indexer returns null for a
            /// missing key.
            /// </summary>
            public string Qualify(string path) { return null; }
            public string Qualify(string input, bool isPath) { return null; }
            public string[] GetPathKeys(string input) { return null; }
            public string GetPath(string pathkey) { return (string)_paths[pathkey]; }
        }
    }
}
