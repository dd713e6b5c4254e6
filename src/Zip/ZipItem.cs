/*
 * Packs one folder tree into a zip file on the calling thread and reports the outcome through the
 * success or fail delegate. SetData stores the source folder and target folder. GenerateZip
 * creates "<target>/<folder name>.zip", opens m_ZipOutputStream over it and has ZipDirectory walk
 * the tree, writing a directory entry per folder and calling ZipFile for each file. ZipDirectory
 * and ZipFile write through the shared m_ZipOutputStream field, so they only work while
 * GenerateZip holds it open. Clear resets paths, stream reference and result delegates for reuse.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace Zip
{
    public class ZipItem
    {
        private string                      m_FilePath = string.Empty;
        private string                      m_OutPutPath = string.Empty;
        private string                      m_Password = string.Empty;          //加密密码
        private ZipOutputStream             m_ZipOutputStream;
        private int                         m_ZipLevel = 6;
        private OnZipSuccess                m_OnZipSuccess;
        private OnZipFail                   m_OnZipFail;
        private OnZipComplete               m_OnZipComplete;

        public string filePath
        {
            get { return m_FilePath; }
        }

        public string outPutPath
        {
            get { return m_OutPutPath; }
        }

        public OnZipSuccess onZipSuccess
        {
            set { m_OnZipSuccess = value; }
        }

        public OnZipFail onZipFail
        {
            set { m_OnZipFail = value; }
        }

        public OnZipComplete onZipComplete
        {
            get { return m_OnZipComplete; }
            set { m_OnZipComplete = value; }
        }

        public void SetData(string filePath, string outPutPath, int zipLevel = 6, string password = null)
        {
            m_FilePath   = filePath;
            m_OutPutPath = outPutPath;
            m_ZipLevel   = zipLevel;
            m_Password   = password;
        }

        public void GenerateZip()
        {
            if (string.IsNullOrEmpty(m_FilePath) || string.IsNullOrEmpty(m_OutPutPath))
            {
                if (m_OnZipFail != null) m_OnZipFail(this);
                return;
            }

            // For example, m_FilePath "C:/res/ui" and m_OutPutPath "C:/out" give "C:/out/ui.zip";
            // a source path ending in a separator has an empty file name and yields "C:/out/.zip",
            // and File.Create below overwrites any existing file.
            var      fullOutPutFilePath = string.Format("{0}/{1}.zip", m_OutPutPath, Path.GetFileName(m_FilePath));
            var      isSuccess          = false;
            FileStream fileStream       = null;
            try
            {
                using (fileStream = File.Create(fullOutPutFilePath))
                {
                    using (m_ZipOutputStream = new ZipOutputStream(fileStream))
                    {
                        // Starting from an empty relative path makes the source folder's own name
                        // the top entry, such as "ui/"; Finish still closes the archive after a
                        // false result, which is then reported as failure.
                        isSuccess = ZipDirectory(string.Empty, m_FilePath);
                        m_ZipOutputStream.Finish();
                        m_ZipOutputStream.Close();
                    }

                    fileStream.Close();
                }

            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(string.Format("GenerateZip fullPath = {0}; error = {1}", m_FilePath, e));
            }
            finally
            {
                // Runs after the using blocks have closed the streams; whatever was written so far
                // stays on disk when the fail delegate fires.
                if (fileStream != null) fileStream.Close();
                if (m_ZipOutputStream != null) m_ZipOutputStream.Close();
                if (isSuccess)
                {
                    if (m_OnZipSuccess != null) m_OnZipSuccess(this);
                }
                else
                {
                    if (m_OnZipFail != null) m_OnZipFail(this);
                }
            }
        }

        public void Clear()
        {
            m_FilePath          = string.Empty;
            m_OutPutPath        = string.Empty;
            m_Password          = string.Empty;
            m_ZipOutputStream    = null;
            m_OnZipSuccess       = null;
            m_OnZipFail          = null;
        }

        private bool ZipDirectory(string relativePath, string fullPath)
        {
            ZipEntry zipEntry = null;
            try
            {
                // Entry names use forward slashes and directory entries end in one: folder ui
                // holding a.png and subfolder img with b.png yields "ui/", "ui/a.png", "ui/img/"
                // and "ui/img/b.png".
                var relativePathFolderName = Path.Combine(relativePath, Path.GetFileName(fullPath)).Replace(Path.DirectorySeparatorChar, '/') + '/';

                zipEntry = new ZipEntry(relativePathFolderName);
                zipEntry.DateTime    = DateTime.Now;
                zipEntry.Size        = 0;
                m_ZipOutputStream.PutNextEntry(zipEntry);
                m_ZipOutputStream.Flush();
                //压缩文件
                var files = Directory.GetFiles(fullPath);
                // Files of this folder are written before any subfolder is visited, and the first
                // file that fails stops the walk.
                if (files != null)
                    for (int i = 0; i < files.Length; i++)
                        if (!ZipFile(Path.Combine(relativePath, Path.GetFileName(fullPath)), files[i])) return false;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(string.Format("fullPath = {0}; error = {1}", fullPath, e));
                return false;
            }

            //压缩子目录
            var directorys = Directory.GetDirectories(fullPath);
            // Subfolders are listed outside the try, so an error here propagates to GenerateZip's
            // catch, which also ends in failure.
            if (directorys != null)
                for (int i = 0; i < directorys.Length; i++)
                {
                    if (!ZipDirectory(Path.Combine(relativePath, Path.GetFileName(fullPath)), directorys[i])) return false;
                }
            return true;
        }

        private bool ZipFile(string relativePath, string fullPath)
        {
            ZipEntry zipEntry = null;
            FileStream fileStream = null;
            try
            {
                // relativePath may hold platform separators from Path.Combine, so on Windows the
                // replace turns "ui\img/b.png" into "ui/img/b.png".
                var zipFileName = string.Format("{0}/{1}", relativePath, Path.GetFileName(fullPath)).Replace(Path.DirectorySeparatorChar, '/');
                zipEntry = new ZipEntry(zipFileName);
                zipEntry.DateTime = DateTime.Now;

                fileStream = File.OpenRead(fullPath);
                // The whole file is read into one buffer, so memory use grows with the largest
                // file; Size is then set from the buffer length before the entry is put.
                var bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                fileStream.Close();

                zipEntry.Size = bytes.Length;
                m_ZipOutputStream.PutNextEntry(zipEntry);
                m_ZipOutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(string.Format("fullPath = {0}; error = {1}", fullPath, e));
                return false;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }

            return true;
        }
    }
}
