/*
 * Compresses a folder into a zip file at level 9 with SharpZipLib's ZipOutputStream. ZipFile makes
 * sure the root path ends in '/', opens the output, and hands it to zip. zip walks the folder
 * recursively and writes each file as an entry named relative to the root, with its CRC computed
 * in memory. Only files become entries, so empty folders do not appear in the archive.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;


namespace ZipCompress
{
    public class ZipFloClass
    {
        // 压缩等级0-9  
        private const int zipLevel = 9;

        /// <summary>  
        /// 创建压缩包  
        /// </summary>  
        /// <param name="path">需要压缩的文件夹或文件路径</param>  
        /// <param name="strZip">产生的压缩包路径</param>  
        public static void ZipFile(string path, string strZip, bool includeRoot = false)
        {
            // The trailing '/' matters because zip uses the position of the root's last '/' to cut
            // entry names. For example, root "C:/data/Audio/" and file "C:/data/Audio/sub/a.mp3"
            // give the entry name "sub/a.mp3".
            path = path.Replace("\\", "/");
            if (path[path.Length - 1] != '/')
            {
                path += "/";
            }
            ZipOutputStream outstream = new ZipOutputStream(File.Create(strZip));
            outstream.SetLevel(zipLevel);

            zip(path, outstream, path, includeRoot);

            // Finish writes the zip's central directory, and it must run before Close for the
            // archive to be readable.
            outstream.Finish();
            outstream.Close();
            outstream.Dispose();
        }

        /// <summary>  
        /// 递归压缩文件夹中的文件以及子文件夹  
        /// </summary>  
        public static void zip(string strFile, ZipOutputStream outstream, string staticFile, bool includeRoot)
        {
            if (strFile[strFile.Length - 1] != '/')
            {
                strFile += "/";
            }
            Crc32 crc32 = new Crc32();
            // This returns both files and subfolders; subfolders recurse with the same root, so
            // entry names stay relative to it.
            string[] filenames = Directory.GetFileSystemEntries(strFile);
            foreach (string file in filenames)
            {
                // 如果是文件夹,递归读取文件  
                if (Directory.Exists(file))
                {
                    zip(file, outstream, staticFile, false);
                }
                // 如果是文件，向压缩包写入文件体  
                else
                {
                    // The whole file is read into one buffer sized to its length, so each file
                    // must fit in memory.
                    FileStream fs = File.OpenRead(file);
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    string tempfile = file.Substring(staticFile.LastIndexOf("/") + 1);
                    ZipEntry entry = new ZipEntry(tempfile);

                    // Entries are stamped with the time of compression, not the file's own
                    // modification time.
                    entry.DateTime = DateTime.Now;
                    entry.Size = fs.Length;

                    fs.Close();
                    fs.Dispose();
                    // One Crc32 instance is shared by every file in this folder, so it is reset
                    // before each file to avoid mixing checksums.
                    crc32.Reset();
                    crc32.Update(buffer);
                    entry.Crc = crc32.Value;
                    outstream.PutNextEntry(entry);

                    outstream.Write(buffer, 0, buffer.Length);
                }
            }
        }
    }
}
