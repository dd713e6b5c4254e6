/*
 * Extracts one zip archive into a folder on the calling thread and reports the outcome through the
 * success or fail delegate. SetData stores the archive path, output folder and optional password.
 * UnZipFile opens the archive, streams each entry to disk through __UnZipFile and invokes exactly
 * one of the two result delegates. Each entry's target path is checked with IsInsideFolder before
 * anything is written for it. Clear resets paths, password and the two result delegates so a
 * pooled instance can be handed out again; onUnZipComplete is only stored here for a caller to
 * read.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace Zip
{
    public class UnZipItem
    {
        /// <summary>
        /// At most 1024 bytes move per read; a 2500-byte entry typically takes reads of 1024, 1024
        /// and 452 before a read returns 0.
        /// </summary>
        private const       int m_bufferSize = 1024;
        private             string m_filePath = string.Empty;
        private             string m_outPutPath = string.Empty;
        private             string m_password = string.Empty;
        private OnUnZipSuccess m_OnUnZipSuccess;
        private OnUnZipFail m_OnUnZipFail;
        private OnUnZipComplete m_OnUnZipComplete;

        public string filePath
        {
            get { return m_filePath; }
        }

        public string outPutPath
        {
            get { return m_outPutPath; }
        }

        public OnUnZipSuccess onUnZipSuccess
        {
            set { m_OnUnZipSuccess = value; }
        }

        public OnUnZipFail onUnZipFail
        {
            set { m_OnUnZipFail = value; }
        }

        /// <summary>
        /// Readable so whoever receives this item in a result delegate can pass the outcome on with
        /// this item's paths.
        /// </summary>
        public OnUnZipComplete onUnZipComplete
        {
            get { return m_OnUnZipComplete; }
            set { m_OnUnZipComplete = value; }
        }

        public void SetData(string filePath, string outPutPath, string password = null)
        {
            m_filePath   = filePath;
            m_outPutPath = outPutPath;
            // A null or empty password leaves the stream's Password unset in UnZipFile.
            m_password   = password;
        }

        public void UnZipFile()
        {
            // Missing paths report failure at once, without touching the file system.
            if (string.IsNullOrEmpty(m_filePath) || string.IsNullOrEmpty(m_outPutPath))
            {
                if (m_OnUnZipFail != null) m_OnUnZipFail(this);
                return;
            }

            var      isSuccess       = false;
            FileStream fileStream     = null;
            try
            {
                using (fileStream = File.OpenRead(m_filePath))
                {
                    using (var zipInputStream = new ZipInputStream(fileStream))
                    {
                        if (!string.IsNullOrEmpty(m_password)) zipInputStream.Password = m_password;

                        isSuccess = __UnZipFile(fileStream, zipInputStream);

                        zipInputStream.Close();
                    }

                    fileStream.Close();
                }

            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(string.Format("UnZipFile fullPath = {0}; error = {1}", m_filePath, e));
            }
            finally
            {
                // Runs after both using blocks have disposed the streams, so the delegates see
                // closed files; any exception above leaves isSuccess false and ends in the fail
                // delegate.
                if (fileStream != null) fileStream.Close();
                if (isSuccess)
                {
                    if (m_OnUnZipSuccess != null) m_OnUnZipSuccess(this);
                }
                else
                {
                    if (m_OnUnZipFail != null) m_OnUnZipFail(this);
                }
            }
            
        }

        public void Clear()
        {
            m_filePath      = string.Empty;
            m_outPutPath    = string.Empty;
            m_password      = string.Empty;

            m_OnUnZipSuccess = null;
            m_OnUnZipFail = null;
        }

        private bool __UnZipFile(FileStream fileStream, ZipInputStream zipInputStream)
        {
            if (fileStream == null) return false;

            if (!Directory.Exists(m_outPutPath))
                Directory.CreateDirectory(m_outPutPath);

            ZipEntry zipEntry = null;
            var      filePath = string.Empty;
            while ((zipEntry = zipInputStream.GetNextEntry()) != null)
            {
                // Entries with an empty name are skipped and do not count as failure.
                if (string.IsNullOrEmpty(zipEntry.Name)) continue;

                filePath = Path.Combine(m_outPutPath, zipEntry.Name);

                // An entry resolving outside m_outPutPath, such as one named with "../", aborts
                // the whole archive; entries written before it stay on disk.
                if (!IsInsideFolder(m_outPutPath, filePath))
                {
                    UnityEngine.Debug.Log(string.Format("UnZipFile m_FilePath = {0};entry outside output folder = {1}", m_filePath, zipEntry.Name));
                    return false;
                }

                if (zipEntry.IsDirectory)
                {
                    Directory.CreateDirectory(filePath);
                    continue;
                }

                try
                {
                    // File.Create overwrites an existing file but does not create missing parent
                    // folders, so a file entry whose folder neither exists nor appeared earlier as
                    // a directory entry throws here and the archive is reported as failed.
                    using (var fs = File.Create(filePath))
                    {
                        var buffer = new byte[m_bufferSize];
                        while (true)
                        {
                            // Read returns data of the current entry only and 0 at its end, which
                            // ends this loop before the next GetNextEntry.
                            var size = zipInputStream.Read(buffer, 0, buffer.Length);
                            if (size > 0)
                                fs.Write(buffer, 0, size);
                            else
                                break;
                        }

                        fs.Close();
                        fs.Dispose();
                    }

                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log(string.Format("UnZipFile m_FilePath = {0};error = {1}", m_filePath, e));
                    return false;
                }
            }
            return true;
        }

        private static bool IsInsideFolder(string basePath, string targetPath)
        {
            var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // Both paths are made absolute and given exactly one trailing separator, so
            // "/data/output/x/" does not pass for base "/data/out" because it does not start with
            // "/data/out/"; a target equal to the base passes, and the comparison is ordinal and
            // case-sensitive.
            var fullBase   = Path.GetFullPath(basePath).TrimEnd(separators) + Path.DirectorySeparatorChar;
            var fullTarget = Path.GetFullPath(targetPath).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return fullTarget.StartsWith(fullBase, StringComparison.Ordinal);
        }
    }
}
