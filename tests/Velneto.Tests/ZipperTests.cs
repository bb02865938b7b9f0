/*
 * Exercises Zipper through a round trip and through its failure cases. One test archives a folder
 * that has a subfolder, reads the entry names back with ZipFile, then unzips the archive and
 * compares the contents. The other tests build archives directly with ZipFile and check what
 * UnzipArchive extracts or refuses. Each test works in its own fresh temporary folder from NewDir,
 * so the tests share no state. Results are judged by the boolean answers of AddToArchive,
 * CreateArchive and UnzipArchive and by the files left on disk.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Velneto.RetailPlatform.Util.Zipper;
using Xunit;

namespace Velneto.Tests
{
    // 273_Zipper over the J# stand-in (stubs/vjslib.cs), which hands the work to System.IO.Compression.
    public class ZipperTests
    {
        /// <summary>
        /// Nests the named folder under a GUID-named temp folder, so its parent (from
        /// Path.GetDirectoryName) belongs to one test and can hold the zip and the extraction
        /// folder beside the source.
        /// </summary>
        static string NewDir(string name)
        {
            var dir = Path.Combine(Path.GetTempPath(), "zipper-" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ZipsAFolderWithASubfolderAndUnzipsItBack()
        {
            var src = NewDir("COMBO_FILES");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "a.txt"), "first file");
            // 5000 bytes of i % 251 make a binary payload whose exact round trip is checked
            // further down; the modulus keeps every value within byte range.
            var big = Enumerable.Range(0, 5000).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(Path.Combine(src, "sub", "b.bin"), big);
            var zipPath = Path.Combine(Path.GetDirectoryName(src), "out.zip");

            var zipper = new Zipper();
            zipper.SetAtchiveName(zipPath);
            Assert.True(zipper.AddToArchive(src));
            Assert.True(zipper.CreateArchive());

            // Names are turned into forward-slash form and sorted, so the check holds whatever
            // separator and entry order the archive uses; the source folder name COMBO_FILES must
            // not appear as a prefix.
            using (var zip = ZipFile.OpenRead(zipPath))
                Assert.Equal(new[] { "a.txt", "sub/b.bin" }, zip.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n));

            var dest = Path.Combine(Path.GetDirectoryName(src), "unzipped");
            var unzipper = new Zipper();
            Assert.True(unzipper.UnzipArchive(zipPath, dest));
            Assert.Equal("first file", File.ReadAllText(Path.Combine(dest, "a.txt")));
            Assert.Equal(big, File.ReadAllBytes(Path.Combine(dest, "sub", "b.bin")));
            // Only the two files are counted, so the extracted sub folder does not appear in
            // ExtractedFilenames.
            Assert.Equal(2, unzipper.ExtractedFilenames.Length);
        }

        [Fact]
        public void UnzipsAnEntryInAOneLetterFolder()
        {
            var dir = NewDir("oneletter");
            var zipPath = Path.Combine(dir, "in.zip");
            // The entry sits in a folder with a one-letter name, and extraction has to create that
            // folder under dest.
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("s/b.txt").Open()))
                w.Write("in folder s");
            var dest = Path.Combine(dir, "dest");

            Assert.True(new Zipper().UnzipArchive(zipPath, dest));
            Assert.Equal("in folder s", File.ReadAllText(Path.Combine(dest, "s", "b.txt")));
        }

        [Fact]
        public void CreateArchiveWithNothingAddedWritesNoFile()
        {
            var dir = NewDir("empty");
            var zipper = new Zipper();
            zipper.SetAtchiveName(Path.Combine(dir, "none.zip"));
            // The missing path is refused, which leaves nothing to archive, so CreateArchive
            // answers false and writes no file.
            Assert.False(zipper.AddToArchive(Path.Combine(dir, "missing.txt")));
            Assert.False(zipper.CreateArchive());
            Assert.False(File.Exists(Path.Combine(dir, "none.zip")));
        }

        [Fact]
        public void UnzipRefusesAnEntryThatLeavesTheDestinationFolder()
        {
            var dir = NewDir("slip");
            var zipPath = Path.Combine(dir, "evil.zip");
            // The entry name climbs two levels above dest, which lands in the parent of dir; both
            // dir and that parent are checked for the file.
            using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("../../evil.txt").Open()))
                w.Write("outside");
            var dest = Path.Combine(dir, "dest");

            Assert.False(new Zipper().UnzipArchive(zipPath, dest));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(dir), "evil.txt")));
        }

        [Fact]
        public void UnzipOfAMissingArchiveAnswersFalse()
        {
            var dir = NewDir("nozip");
            // A missing archive gives false rather than an exception.
            Assert.False(new Zipper().UnzipArchive(Path.Combine(dir, "nothere.zip"), Path.Combine(dir, "dest")));
        }
    }
}
