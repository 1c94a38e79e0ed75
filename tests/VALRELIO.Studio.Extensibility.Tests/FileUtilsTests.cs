/*
 * Exercises FileUtils against a fresh folder under the temp directory. Write creates a file
 * together with its parent folders, while In only builds a path. Each test sets up a source tree,
 * calls one FileUtils method and checks what lands in the destination: copying by predicate and
 * recursion, overwriting, script merging, UTF-8 round trips, hashing, and the assembly-folder
 * rules of CopyToAssembliesDir. Dispose resets the static AppSystemDir and deletes the whole
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VALRELIO.Studio.Extensibility.Utils;
using Xunit;

namespace VALRELIO.Studio.Extensibility.Tests
{
    public class FileUtilsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named root.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        private string Write(string relativePath, string content)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        private string In(string relativePath)
        {
            return Path.Combine(_root, relativePath);
        }

        public void Dispose()
        {
            // AppSystemDir is static and one test sets it, so it is reset here so that it cannot
            // affect later tests.
            FileUtils.AppSystemDir = null;
            // Deletion assumes the root exists, which holds because every test creates something
            // under it.
            Directory.Delete(_root, true);
        }

        [Fact]
        public void CopyDir_CopiesTheTree_ByPredicate_SkippingSvn()
        {
            Write("src/a.txt", "a");
            Write("src/b.log", "b");
            Write("src/sub/c.txt", "c");
            Write("src/.svn/entries", "svn");
            var copied = new List<string>();

            // Only .txt files pass the predicate. The callback receives each file name with its
            // full destination path, and the files of the parent folder come before those of the
            // subfolder.
            FileUtils.CopyDir(In("src"), In("dest"), true, name => name.EndsWith(".txt"), (name, dest) => copied.Add(name + ">" + dest));
            // With the recursion flag false, only top-level files are copied, so b.log arrives but
            // no sub folder is created.
            FileUtils.CopyDir(In("src"), In("flat"), false);

            Assert.Equal(new[] { "a.txt>" + In("dest/a.txt"), "c.txt>" + In("dest/sub/c.txt") }, copied);
            Assert.False(File.Exists(In("dest/b.log")));
            Assert.False(Directory.Exists(In("dest/.svn")));
            Assert.True(File.Exists(In("flat/b.log")));
            Assert.False(Directory.Exists(In("flat/sub")));
        }

        [Fact]
        public void CopyFile_OverwritesIntoANewFolder_AndMissingSourcesThrow()
        {
            Write("dest/a.txt", "old content");
            // The existing dest/a.txt is overwritten, and the next call creates the missing nested
            // folder more/dest.
            FileUtils.CopyFile(new FileInfo(Write("a.txt", "new")), In("dest"));
            FileUtils.CopyFile(new FileInfo(In("a.txt")), In("more/dest"));

            Assert.Equal("new", File.ReadAllText(In("dest/a.txt")));
            Assert.Equal("new", File.ReadAllText(In("more/dest/a.txt")));
            // Missing sources throw the matching IO exceptions: missing files throw
            // FileNotFoundException and a missing directory throws DirectoryNotFoundException.
            Assert.Throws<FileNotFoundException>(() => FileUtils.CopyFile(new FileInfo(In("none.txt")), In("dest")));
            Assert.Throws<FileNotFoundException>(() => FileUtils.MergeJsFile(new FileInfo(In("none.js")), In("dest")));
            Assert.Throws<DirectoryNotFoundException>(() => FileUtils.CopyDir(In("none"), In("dest")));
        }

        [Fact]
        public void CopyDir_WithMergeJs_MergesScriptsAlreadyInTheDestination()
        {
            Write("src/new.js", "var a;");
            Write("src/page.js", "var b;");
            Write("src/page.css", "p {}");
            Write("dest/page.js", "var c;");
            Write("dest/page.css", "div {}");

            // With mergeJs, page.js, which already exists in dest, becomes the old text, a newline
            // and the new text, because "var c;" does not contain "var b;". new.js is copied as
            // is, and the CSS file is simply overwritten.
            FileUtils.CopyDir(In("src"), In("dest"), true, mergeJs: true);

            Assert.Equal("var a;", FileUtils.ReadFile(In("dest/new.js")));
            Assert.Equal("var c;" + Environment.NewLine + "var b;", FileUtils.ReadFile(In("dest/page.js")));
            Assert.Equal("p {}", FileUtils.ReadFile(In("dest/page.css")));
        }

        [Fact]
        public void WriteFile_ReadFile_RoundTripUtf8()
        {
            // The root is created first, because WriteFile is given only a file path inside it.
            Directory.CreateDirectory(_root);
            FileUtils.WriteFile(In("text.txt"), "复制和加载 ✓");

            Assert.Equal("复制和加载 ✓", FileUtils.ReadFile(In("text.txt")));
            Assert.Equal("复制和加载 ✓", File.ReadAllText(In("text.txt"), Encoding.UTF8));
        }

        [Fact]
        public void HashFile_GivesUpperCaseHex_AndIsSameFileComparesContent()
        {
            string abc = Write("abc.txt", "abc");

            // Digests are upper-case hex, and the algorithm name is matched regardless of case
            // ("SHA1", "md5").
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", FileUtils.MD5File(abc));
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", FileUtils.HashFile(abc, "SHA1"));
            // A missing file gives an empty string rather than an exception.
            Assert.Equal(string.Empty, FileUtils.HashFile(In("none.txt"), "md5"));
            // An unsupported name throws a plain Exception, and a null name throws
            // ArgumentNullException.
            Assert.Throws<Exception>(() => FileUtils.HashData(new MemoryStream(), "sha256"));
            Assert.Throws<ArgumentNullException>(() => FileUtils.HashData(new MemoryStream(), null));

            // IsSameFile compares content, not paths: equal text gives true, and a missing file
            // gives false.
            Assert.True(FileUtils.IsSameFile(abc, Write("copy.txt", "abc")));
            Assert.False(FileUtils.IsSameFile(abc, Write("other.txt", "abd")));
            Assert.False(FileUtils.IsSameFile(abc, In("none.txt")));
        }

        [Fact]
        public void CopyToAssembliesDir_FollowsTheSystemFileRules()
        {
            foreach (string name in new[] { "Shop.dll", "VALRELIO.Common.dll", "VALRELIO.Runtime.Biz.dll", "lib/VALRELIO.Runtime.Metadata.dll", "Shop.pdb" })
            {
                Write("build/" + name, name);
            }
            // These backslash paths assume Windows separators.
            string system = Path.Combine(In("app"), @"Biz\Assembly\System");
            string user = Path.Combine(In("own"), @"Biz\Assembly\User");

            // With root namespace "Shop", only Shop.dll reaches the System folder. The VALRELIO
            // assemblies, the pdb and the file under lib are left out.
            FileUtils.CopyToAssembliesDir(In("build"), In("app"), "*.dll", "Shop");
            Assert.Equal(new[] { Path.Combine(system, "Shop.dll") }, Directory.GetFiles(system));

            // With "VALRELIO.Shop", VALRELIO.Common.dll is added but VALRELIO.Runtime.Biz.dll is
            // not, so the folder holds two files, including Shop.dll from the first call.
            FileUtils.CopyToAssembliesDir(In("build"), In("app"), "*.dll", "VALRELIO.Shop");
            Assert.True(File.Exists(Path.Combine(system, "VALRELIO.Common.dll")));
            Assert.Equal(2, Directory.GetFiles(system).Length);

            FileUtils.AppSystemDir = In("app");
            // With AppSystemDir pointing at app, Shop.dll does not arrive in the User folder,
            // because the first call put it in the System folder there. Only Shop.pdb arrives.
            FileUtils.CopyToAssembliesDir(new FileInfo(In("build/Shop.dll")), In("own"), "Shop", true);
            FileUtils.CopyToAssembliesDir(new FileInfo(In("build/Shop.pdb")), In("own"), "Shop", true);
            Assert.Equal(new[] { Path.Combine(user, "Shop.pdb") }, Directory.GetFiles(user));

            // A blank root namespace is rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => FileUtils.CopyToAssembliesDir(In("build"), In("app"), "*.dll", " "));
        }
    }
}
