/*
 * Static helpers that copy directory trees and files into deployment folders, optionally merge
 * JavaScript, and compare files by hash. CopyDir walks a source tree and hands each file to
 * CopyFile, which filters by name, then either overwrites the target or sends .js files to
 * MergeJsFile, and then reports the copy through a callback. CopyToAssembliesDir flattens matching
 * files into Biz\Assembly\System or Biz\Assembly\User, filtered by project and file name prefixes.
 * The static AppSystemDir is shared state and must be set before copying to User for its duplicate
 * check to apply. IsSameFile hashes through MD5File, HashFile and HashData, ending in
 * ByteArrayToHexString.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Web.Configuration;
using VALRELIO.Runtime.Metadata.CodeGen.Generator;

namespace VALRELIO.Studio.Extensibility.Utils
{
    /// <summary>
    /// 复制和加载辅助类
    /// </summary>
    public static class FileUtils
    {
        #region dir

        /// <summary>
        /// 复制 <paramref name="sourceDirName"/> 和 <paramref name="sourceDirName"/> 下的所有文件和子目录下的文件到 <paramref name="destDirName"/> 目录
        /// </summary>
        /// <param name="sourceDirName">
        /// 源文件目录
        /// </param>
        /// <param name="destDirName">
        /// 目标文件目录
        /// </param>
        /// <param name="predicate">
        /// 断言，返回为 true 的文件名才执行复制
        /// </param>
        public static void CopyDir(string sourceDirName, string destDirName, Func<string, bool> predicate = null)
        {
            // Shorthand that always recurses into subdirectories, with no copy callback and no
            // JavaScript merging.
            CopyDir(sourceDirName, destDirName, true, predicate, null);
        }

        /// <summary>
        /// 复制 <paramref name="sourceDirName"/> 目录下的所有文件和子目录下的文件到 <paramref name="destDirName"/> 目录
        /// </summary>
        /// <param name="sourceDirName">
        /// 源文件目录
        /// </param>
        /// <param name="destDirName">
        /// 目标文件目录
        /// </param>
        /// <param name="copySubDirs">
        /// 是否同时复制子目录
        /// </param>
        /// <param name="predicate">
        /// 断言，返回为 true 的文件名才执行复制
        /// </param>
        /// <param name="copySucceedAction">
        /// 复制成功后执行的委托。委托的返回参数表示源文件名和目标文件名。
        /// </param>
        public static void CopyDir(string sourceDirName, string destDirName, bool copySubDirs, Func<string, bool> predicate = null, Action<string, string> copySucceedAction = null, bool mergeJs=false)
        {
            // A missing source aborts before anything is created at the destination; the
            // destination is created on demand, including on each recursive call.
            if (!Directory.Exists(sourceDirName))
            {
                throw new DirectoryNotFoundException("源目录不存在: " + sourceDirName);
            }

            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Files at this level are copied first, then each subfolder recursively, so every
            // non-.svn source folder appears at the destination even if the predicate filters out
            // all its files.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            //当前目录下的所有文件
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                //拷贝文件
                CopyFile(file, destDirName, predicate, copySucceedAction,mergeJs);
            }

            //复制子目录
            if (copySubDirs)
            {
                DirectoryInfo[] subDirs = dir.GetDirectories();
                foreach (DirectoryInfo subdir in subDirs)
                {
                    // Folders named exactly ".svn" are skipped with their whole subtree; the
                    // comparison is case-sensitive, so ".SVN" is still copied.
                    if (subdir.Name != ".svn")
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);

                        // Passes true rather than copySubDirs, but this is only reached when
                        // copySubDirs is already true; predicate, callback and mergeJs flow down
                        // unchanged.
                        CopyDir(subdir.FullName, temppath, true, predicate, copySucceedAction,mergeJs);
                    }
                }
            }
        }
        #endregion  dir


        #region file

        /// <summary>
        /// 覆盖式的复制源文件到目标文件
        /// </summary>
        /// <param name="file">
        /// 源文件路径
        /// </param>
        /// <param name="destDir">
        ///  目标目录
        /// </param>
        /// <param name="predicate">
        /// 断言, 返回 true， <paramref name="file"/> 才执行复制
        /// </param>
        /// <param name="copySucceedAction">
        /// 复制成功后执行的委托。委托的返回参数表示源文件名和目标文件名。
        /// </param>
        public static void CopyFile(FileInfo file, string destDir, Func<string, bool> predicate = null, Action<string, string> copySucceedAction = null, bool mergeJs = false)
        {
            // The FileInfo may be stale, so existence is rechecked on disk, and a missing source
            // throws rather than being skipped.
            if (!File.Exists(file.FullName))
            {
                throw new FileNotFoundException(string.Format("源文件 [{0}] 不存在: ", file));
            }

            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            string destFile = Path.Combine(destDir, file.Name);
            // The predicate sees only the file name, e.g. "site.js", not its folder, so it applies
            // the same way at every depth; null means copy everything.
            if (predicate == null || predicate(file.Name))
            {
                // The extension test ignores case, so "App.JS" is merged too; every other file
                // overwrites an existing target.
                if (mergeJs && string.Compare(file.Extension, ".js", true) == 0)
                {
                    MergeJsFile(file, destDir);
                }
                else
                {
                    file.CopyTo(destFile, true);
                }
                // Runs after either the merge or the plain copy, receiving the bare source name
                // and the full destination path; filtered-out files never trigger it.
                if (copySucceedAction != null)
                {
                    copySucceedAction(file.Name, destFile);
                }
            }
        }

        /// <summary>
        /// 合并js文件的方式来复制文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="destDir"></param>
        public static void MergeJsFile(FileInfo file, string destDir)
        {
            if (!File.Exists(file.FullName))
            {
                throw new FileNotFoundException(string.Format("源文件 [{0}] 在磁盘中不存在", file.FullName));
            }

            // A first copy has nothing to merge with, so the source is copied as-is.
            string destFile = Path.Combine(destDir, file.Name);

            if(!File.Exists(destFile))
            {
                file.CopyTo(destFile, true);
                return;
            }
            // Both sides are read as UTF-8 and passed to MergeJs with the incoming source first
            // and the existing target second.
            string srcContent = ReadFile(file.FullName);
            string destContent = ReadFile(destFile);
            string mergeContent = PageGeneratorUtil.MergeJs(srcContent, destContent);
            
            // Deleting the old target first makes the merged text the whole new file, since
            // WriteFile does not truncate.
            File.Delete(destFile);

            WriteFile(destFile, mergeContent);
        }

        /// <summary>
        /// 根据路径读取文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ReadFile(string path)
        {
            // 读取源文件的内容
            string content;
            // Reads the whole file into one string; the StreamReader still honours a byte order
            // mark if one is present.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8))
            {
                content = sr.ReadToEnd();
            }
            return content;
        }

        /// <summary>
        /// 根据路径往文件中写内容
        /// </summary>
        /// <param name="path"></param>
        /// <param name="content"></param>
        public static string WriteFile(string path, string content)
        {
            // OpenOrCreate overwrites from the start without truncating, so bytes beyond the new
            // content's length stay in an existing file; this is why MergeJsFile deletes the
            // target first.
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.Write(content);
                sw.Flush();
            }
            // Returns the same text it was given, so callers can write and keep using it in one
            // expression.
            return content;
        }

        /// <summary>
        /// 判断两个文件的内容是否相同
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destFile"></param>
        /// <returns></returns>
        public static bool IsSameFile(string sourceFile, string destFile)
        {
            // A missing file on either side counts as different, even when both are missing; this
            // also stops HashFile's empty strings from comparing equal.
            if (!File.Exists(sourceFile) || !File.Exists(destFile))
                return false;

            // Both files go through the same MD5 and hex conversion, so equal strings mean
            // identical content barring an MD5 collision.
            if (string.Compare(MD5File(sourceFile), MD5File(destFile)) == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        ///   拷贝到部署目录下的Biz\Assembly下的对应目录
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destPath"> </param>
        /// <param name="searchPattern"></param>
        /// <param name="metadataProjName"></param>
        /// <param name="copyToUser"></param>
        public static void CopyToAssembliesDir(string sourcePath, string destPath, string searchPattern, string metadataProjName,   bool copyToUser=false)
        {
            // Searches sourcePath and all subfolders, but each match goes straight into one flat
            // target folder, so same-named files from different subfolders overwrite each other
            // and the last one enumerated wins.
            var dir = new DirectoryInfo(sourcePath);
            FileInfo[] files = dir.GetFiles(searchPattern, SearchOption.AllDirectories);
            foreach (FileInfo file in files)
            {
                CopyToAssembliesDir(file, destPath, metadataProjName, copyToUser);
            }
        }
        /// <summary>
        ///   拷贝到部署目录下的Biz\Assembly下的对应目录
        /// </summary>
        /// <param name="file"></param>
        /// <param name="destPath"></param>
        /// <param name="metadataProjName"> </param>
        /// <param name="copyToUser"></param>
        public static void CopyToAssembliesDir(FileInfo file, string destPath, string metadataProjName, bool copyToUser = false )
        {
            // Target folders are fixed relative to destPath with backslash separators; copyToUser
            // picks User, otherwise System.
            string systemDir = Path.Combine(destPath, @"Biz\Assembly\System");
            string userDir = Path.Combine(destPath, @"Biz\Assembly\User");

            // Example: for project "Orders", "Orders.Core.dll" is copied and "VALRELIO.Common.dll"
            // is not; for project "VALRELIO.Tools" both are copied, but "VALRELIO.Runtime.Biz.dll"
            // is always excluded.
            if (IsCopySystemFile(metadataProjName, file.Name) && !IsSpecialSystemFile(file.Name))
            {
                // A User copy is dropped when a file of that name already exists anywhere under
                // AppSystemDir, so the name is kept only in System; with AppSystemDir unset
                // nothing is dropped.
                if (copyToUser &&IsSystemDirExistsFile(file.Name))
                {// 当复制到User 目录时,如果System 中的目录已经存在该文件,
                    return;
                }
                string destDir;
                if (copyToUser)
                {
                    destDir = userDir;
                }
                else
                {
                    destDir = systemDir;
                }
                if (!Directory.Exists(destDir))
                {
                    Directory.CreateDirectory(destDir);
                }
                string destFile = Path.Combine(destDir, file.Name);
                // Overwrites any existing file of the same name.
                file.CopyTo(destFile, true);
            }
        }

        /// <summary>
        /// 是否复制系统目录下的该文件
        /// </summary>
        /// <param name="metadataProjName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsCopySystemFile(string metadataProjName, string fileName)
        {
            // A null or whitespace project name throws before either prefix test runs.
            if (string.IsNullOrWhiteSpace(metadataProjName))
            {
                throw new ArgumentNullException("metadataProjName");
            }

            // 当前项目为 VALRELIO 相关的项目时, 复制
            if (metadataProjName.StartsWith("VALRELIO.", StringComparison.OrdinalIgnoreCase))
            {
                // Projects whose name starts with "VALRELIO." in any letter case copy every file.
                return true;
            }
                // 当前项目不为 VALRELIO 相关的项目, 而且所复制的文件不以 VALRELIO. 开头时, 复制
            if (!fileName.StartsWith("VALRELIO.", StringComparison.OrdinalIgnoreCase))
            {
                 // Other projects copy only files without that prefix; a null fileName throws
                 // NullReferenceException here.
                 return true;
            }

            return false;
        }
        /// <summary>
        /// 是否是基础的系统程序集文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsSpecialSystemFile(string fileName)
        {
            //基础系统级别的文件无需复制
            var systemFiles = new[] { "VALRELIO.Runtime.Biz.dll", "VALRELIO.Runtime.Metadata.dll" };
            // Both names are lowered before comparing, so "valrelio.runtime.biz.dll" still matches
            // one of the two listed files.
            foreach (string systemFile in systemFiles)
            {
                if (fileName.ToLower() == systemFile.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 应用平台System目录路径
        /// </summary>
        public static string AppSystemDir { get; set; }
        /// <summary>
        /// 判断指定的文件在应用程序的Biz\Assembly\System目录下是否已经存在
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsSystemDirExistsFile(string fileName)
        {
            // An unset or blank AppSystemDir disables the check and reports the file as absent; a
            // set but nonexistent path makes GetFiles throw DirectoryNotFoundException.
            if (string.IsNullOrWhiteSpace(AppSystemDir))
            {
                return false;
            }
            var dir = new DirectoryInfo(AppSystemDir);
            // fileName serves as a search pattern over all subfolders, so a match at any depth
            // counts, and wildcard characters in it widen the match.
            return (dir.GetFiles(fileName, SearchOption.AllDirectories).Length > 0);
        }

        #endregion

        #region 计算文件哈希值

        /// <summary>
        /// 计算文件的 Hash 值 
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string MD5File(string fileName)
        {
            // Delegates to HashFile, so a missing file yields an empty string rather than an
            // exception.
            return HashFile(fileName, "md5");
        }

        /// <summary>
        /// 计算文件的 Hash 值  
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="algName">算法(sha1或者md5)</param>
        /// <returns></returns>
        public static string HashFile(string fileName, string algName)
        {
            if (!File.Exists(fileName))
                return string.Empty;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // MD5 yields 16 bytes, or 32 hex characters; SHA1 yields 20 bytes, or 40 hex
                // characters.
                byte[] hashBytes = HashData(fs, algName);
                fs.Close();
                return ByteArrayToHexString(hashBytes);
            }
        }

        /// <summary>
        /// 计算数据流的 HASH 值  
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="algName"></param>
        /// <returns></returns>
        public static byte[] HashData(Stream stream, string algName)
        {
            // algName is matched case-insensitively, so "SHA1" and "Md5" are accepted; anything
            // else, such as "sha256", throws a plain Exception.
            if (algName == null)
            {
                throw new ArgumentNullException("algName 不能为 null");
            }
            HashAlgorithm algorithm;
            if (string.Compare(algName, "sha1", true) == 0)
            {
                algorithm = SHA1.Create();
            }
            else
            {
                if (string.Compare(algName, "md5", true) != 0)
                {
                    throw new Exception("algName 只能使用 sha1 或 md5");
                }
                algorithm = MD5.Create();
            }
            // Hashes from the stream's current position to its end.
            return algorithm.ComputeHash(stream);

        }

        /// <summary>
        /// byte数组转成16进制字符串
        /// </summary>
        /// <param name="buf"></param>
        /// <returns></returns>
        public static string ByteArrayToHexString(byte[] buf)
        {
            // Looks up a non-public static method of MachineKeySection by reflection and invokes
            // it with the buffer and a start index of 0.
            int startIndex = 0;
            Type type = typeof(MachineKeySection);
            MethodInfo method = type.GetMethod("ByteArrayToHexString",
                                               BindingFlags.Static | BindingFlags.NonPublic);

            // Example: BitConverter turns bytes 0x0A, 0xFF into "0A-FF", and removing the dashes
            // gives "0AFF".
            if (method == null)
            {// Mono 的 System.Web 中没有该方法
                return BitConverter.ToString(buf).Replace("-", string.Empty);
            }
            return (string)method.Invoke(null, new object[] { buf, startIndex });
        }
        #endregion
    }

}
