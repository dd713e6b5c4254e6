/*
 * Extracts a zip archive into a target directory with SharpZipLib's ZipInputStream, either in one
 * call or as a Unity coroutine that reports progress. Both walk the entries in order, skip any
 * entry whose resolved path falls outside the target directory, create needed subfolders, and copy
 * each file entry through a 2048-byte buffer.
 */
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace ZipCompress
{
    public class UnZipFloClass
    {
        static int curFileCount = 0;
        const int MaxFileCount = 50;

        /// <summary>
        /// 解压文件
        /// </summary>
        public static void unZipFile(string targetFile, string fileDir, ref string msg)
        {
            // The target directory is created up front so the relative entry paths below have a
            // root to resolve against.
            if (!Directory.Exists(fileDir))
                Directory.CreateDirectory(fileDir);

            //解压文件
            using (var s = new ZipInputStream(File.OpenRead(targetFile.Trim())))
            {
                ZipEntry theEntry;
                byte[] data = new byte[2048];

                // GetNextEntry moves to the next entry, and Read then returns that entry's
                // decompressed bytes until it returns 0.
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Entries whose name resolves outside fileDir are skipped without writing
                    // anything.
                    if (!IsInsideDir(fileDir, theEntry.Name))
                    {
                        continue;
                    }
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);
                    // Top-level files have an empty directory name. An entry for a folder, such as
                    // "sub/", has an empty file name, so only its folder is created and no file is
                    // written.
                    if (directoryName.Length > 0)
                    {
                        Directory.CreateDirectory(fileDir + "/" + directoryName);
                    }

                    if (fileName != String.Empty)
                    {
                        string tempName = fileDir + "/" + theEntry.Name;
                        using (FileStream streamWriter = File.Create(tempName))
                        {
                            int size = 0;
                            while (true)
                            {
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            streamWriter.Dispose();
                            streamWriter.Close();
                        }
                    }
                    // Set after each entry that passes the directory check. If the archive is
                    // empty or every entry is skipped, msg keeps the value the caller passed in.
                    msg = "解压成功！";
                }
                s.Dispose();
                s.Close();
            }
        }
        /// <summary>
        /// 解压文件
        /// </summary>
        public static IEnumerator unZipFileAsyn(string targetFile, string fileDir,Action<float,float> progress,Action callback)
        {

            if (!Directory.Exists(fileDir))
                Directory.CreateDirectory(fileDir);
            // Progress compares decompressed bytes written against the compressed archive size.
            // For example, a 1 MB archive that expands to 3 MB reports a ratio that climbs to
            // about 3, not stopping at 1.0.
            FileInfo fileInfo = new FileInfo(targetFile);
            float count = fileInfo.Length;
            float cur = 0;
            float per = 0;
            //解压文件
            var s = new ZipInputStream(File.OpenRead(targetFile.Trim()));
            ZipEntry theEntry;
            byte[] data = new byte[2048];
            while ((theEntry = s.GetNextEntry()) != null)
            {
                if (!IsInsideDir(fileDir, theEntry.Name))
                {
                    continue;
                }
                string directoryName = Path.GetDirectoryName(theEntry.Name);
                string fileName = Path.GetFileName(theEntry.Name);
                if (directoryName.Length > 0)
                {
                    Directory.CreateDirectory(fileDir + "/" + directoryName);
                }
                if (fileName != String.Empty)
                {
                    string tempName = fileDir + "/" + theEntry.Name;
                    using (FileStream streamWriter = File.Create(tempName))
                    {
                        int size;
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                cur += size;
                                per = (float)cur / count;
                                // The callback gets the running ratio and the archive size in
                                // bytes, and is called once per 2048-byte read.
                                progress(per,count);
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        streamWriter.Dispose();
                        streamWriter.Close();
                    }
                }
                // The coroutine yields once per entry, so the frame pauses between entries, while
                // each large file is still written in full within a single frame.
                yield return null;
            }
            s.Dispose();
            s.Close();
            // Called only after every entry has been handled and the stream has been closed.
            callback();
        }

        /// <summary>
        /// The root gets exactly one trailing separator so the prefix test needs a whole folder
        /// match. For example, with fileDir "/data/out", the entry "../x" resolves to "/data/x" and
        /// "/data/outer/x" does not start with "/data/out/", so both return false. The comparison
        /// is ordinal and case-sensitive.
        /// </summary>
        private static bool IsInsideDir(string fileDir, string entryName)
        {
            string root = Path.GetFullPath(fileDir).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Path.Combine(fileDir, entryName));
            return full.StartsWith(root, StringComparison.Ordinal);
        }

    }
}
