/*
 * Runs a batch of unzip jobs on a background thread and reports progress and the final result from
 * a TimerHeap callback. StartUnZip turns each archive-to-folder pair into an UnZipTask, starts a
 * worker thread and registers __CheckUnZipFinish. The worker claims tasks one at a time, extracts
 * each, then passes a folder named after the archive to Utils.CopyDirectory with the AssetBundles
 * target and marks the task finished. The task list is shared between worker and timer under
 * m_lock, while the volatile m_failed flag carries any failure to the timer. Clearing
 * m_threadSwitch ends the worker loop once the timer reports an outcome or Clear runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Common;
using Core;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using System.Linq;

namespace Zip
{
    public class UnZipManager
    {
        private const int m_bufferSize = 1024;
        private List<UnZipTask> m_needToUnZipFileList = new List<UnZipTask>();
        private readonly object m_lock = new object();
        /// <summary>
        /// Set by the worker on any failure and read by the timer callback; it stays set until
        /// StartUnZip or Clear resets it.
        /// </summary>
        private volatile bool m_failed;
        private Thread m_taskThread;
        private bool m_threadSwitch;
        /// <summary>
        /// Interval passed to TimerHeap.AddTimer for __CheckUnZipFinish.
        /// </summary>
        private int timerInterval = 1500;
        private uint timerId;
        private string m_password = string.Empty;       //解压密码
        private System.Action<bool> m_tasksSuccess;
        private System.Action<int, int> m_tasksProgress;

        private string filePath;
        private string outPutPath;

        public void StartUnZip(Dictionary<string, string> tasks, System.Action<int, int> tasksProgress, System.Action<bool> tasksSuccess)
        {
            m_failed = false;
            // The lock covers the whole foreach, so the timer never counts a half-filled list;
            // duplicates are matched on archive path alone, including tasks left from an earlier
            // batch, and are logged and skipped.
            lock (m_lock)
            foreach (var kv in tasks)
            {
                if (m_needToUnZipFileList.Find(x => x.filePath == kv.Key) != null)
                {
                    Debug.LogError("解压列表中已经存在该文件：" + kv.Key);
                    continue;
                }
                var unZipTask    = new UnZipTask();
                unZipTask.filePath     = kv.Key;
                unZipTask.outputPath   = kv.Value;
                // Every task copies into the same AssetBundles folder under
                // Application.persistentDataPath.
                unZipTask.copyTargetPath = Application.persistentDataPath + "/AssetBundles/";
                unZipTask.state    = UnZipTaskState.None;
                m_needToUnZipFileList.Add(unZipTask);
            }

            m_tasksProgress = tasksProgress;
            m_tasksSuccess = tasksSuccess;

            m_threadSwitch = true;
            // Each call starts a new worker thread and keeps the id of the newly registered timer.
            m_taskThread   = new Thread(__UnZipFileThread);
            m_taskThread.Start();
            timerId        = TimerHeap.AddTimer(0, timerInterval, __CheckUnZipFinish);
        }

        private void __UnZipFileThread()
        {
            while (m_threadSwitch)
            {
                // The list is shared with the timer callback and guarded by m_lock; a task is claimed by
                // switching its state from None to Running under that lock.
                var unZipTask = __GetNoUnZipTask();
                if (unZipTask != null)
                {
                    __UnZipFile(unZipTask);
                }
                // The 100 ms sleep follows every pass, task found or not, so an idle worker polls
                // about ten times a second until m_threadSwitch is cleared.
                Thread.Sleep(100);
            }
        }

        private void __CheckUnZipFinish()
        {
            // Only Finish counts toward completion. A task that failed sets m_failed, which ends
            // the batch with a failure report.
            int finishCount, totalCount;
            lock (m_lock)
            {
                finishCount = m_needToUnZipFileList.Count(t => t.state == UnZipTaskState.Finish);
                totalCount = m_needToUnZipFileList.Count;
            }

            if (m_tasksProgress != null)
            {
                // Progress is reported on every tick before the outcome checks, so the final tick
                // still delivers the last counts.
                m_tasksProgress(finishCount, totalCount);
            }

            if (m_failed)
            {
                if (m_tasksSuccess != null)
                    m_tasksSuccess(false);
                TimerHeap.DelTimer(timerId);
                timerId = 0;
                m_threadSwitch = false;
                return;
            }
             
            // An empty dictionary on an empty list gives 0 of 0 finished and reports success on
            // the first tick; a batch of 3 succeeds once all 3 are Finish.
            if (finishCount >= totalCount)
            {
                if (m_tasksSuccess != null)
                    m_tasksSuccess(true);
                if (timerId >= 0)
                {
                    TimerHeap.DelTimer(timerId);
                    timerId = 0;
                }
                // The worker leaves its loop after its current pass; the task list itself is kept
                // until Clear.
                m_threadSwitch = false;
            }
        }

        private UnZipTask __GetNoUnZipTask()
        {
            lock (m_lock)
            {
                var task = m_needToUnZipFileList.Find(task1 => task1.state == UnZipTaskState.None);            
                // Switching the state under the lock hands each task out once; the first None task
                // in list order is taken.
                if (task != null) task.state = UnZipTaskState.Running;
                return task;
            }
        }

        /// <summary>
        /// Finish is set after the copy, so the timer reports the batch done only once the copied
        /// files exist.
        /// </summary>
        public void __UnZipFile(UnZipTask task)
        {
            Debug.LogError("开始解压...");
            var filePath = task.filePath;            
            var outputPath = task.outputPath;
            // Empty paths fail the whole batch; the task stays Running and never counts as
            // finished.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(outputPath) )
            {
                m_failed = true;
                return;
            }

            FileStream fileStream = null;
            try
            {
                using (fileStream = File.OpenRead(filePath))
                {
                    using (var zipInputStream = new ZipInputStream(fileStream))
                    {
                        if (!string.IsNullOrEmpty(m_password)) zipInputStream.Password = m_password;

                        var isSuccess = __UnZipFile(fileStream, zipInputStream, outputPath);
                        if (isSuccess)
                        {
                            filePath = filePath.Replace(@"\", "/");
                            int filePathCharIndex = filePath.LastIndexOf("/");
                            var outBundleName = filePath.Substring(filePathCharIndex + 1);
                            int outBundleCharIndex = outBundleName.LastIndexOf(".");
                            outBundleName = outBundleName.Substring(0, outBundleCharIndex);

                            // Plain concatenation, so outputPath needs a trailing separator:
                            // "out/" plus "ui" gives "out/ui", the folder the archive extracted
                            // under that name.
                            var sourcePath = outputPath + outBundleName;

                            var dstPath = task.copyTargetPath;
                            Utils.CopyDirectory(sourcePath, dstPath);
                            task.state = UnZipTaskState.Finish;
                        }
                        else
                        {
                            m_failed = true;
                        }

                        zipInputStream.Close();
                    }

                    fileStream.Close();
                }
            }
            catch (Exception e)
            {
                Debug.Log(string.Format("UnZipFile fullPath = {0}; error = {1}", filePath, e));
                // Any exception, including one from the copy, marks the batch failed and leaves
                // the task Running.
                if (fileStream != null) fileStream.Close();
                m_failed = true;
            }
        }

        public void Clear()
        {
            m_threadSwitch = false;
            lock (m_lock)
            {
                // Emptying the list under the lock keeps the timer from counting while it changes.
                m_needToUnZipFileList.Clear();
            }
            m_failed = false;
            m_password      = string.Empty;
            m_tasksSuccess   = null;
            m_tasksProgress = null;
        }

        private bool __UnZipFile(FileStream fileStream, ZipInputStream zipInputStream, string outputPath)
        {
            if (fileStream == null) return false;

            outputPath.Replace('\\', '/');

            Debug.LogError("开始解压...-->" + outputPath);
            if (!Directory.Exists(outputPath))
                Directory.CreateDirectory(outputPath);

            ZipEntry zipEntry = null;
            var      filePath = string.Empty;
            while ((zipEntry = zipInputStream.GetNextEntry()) != null)
            {
                if (string.IsNullOrEmpty(zipEntry.Name)) continue;

                // Each entry name is split into its folder part and file name and rebuilt under
                // outputPath with forward slashes: entry "ui/img/a.png" with outputPath "out/"
                // gives folder "out/ui/img" and target "out/ui/img/a.png", while a directory entry
                // "ui/img/" has an empty file name and yields "out/ui/img".
                var tempFilePath = Path.GetDirectoryName(zipEntry.Name);
                tempFilePath.Replace('\\', '/');

                var tempFileName = Path.GetFileName(zipEntry.Name);
                filePath = Path.Combine(outputPath, tempFilePath).Replace('\\', '/');

                var entryTarget = zipEntry.IsDirectory ? filePath : filePath + "/" + tempFileName;
                // The check uses the full target, so a name like "../x.bin" stops the archive
                // before anything is written for it; entries extracted earlier stay on disk.
                if (!IsInsideFolder(outputPath, entryTarget))
                {
                    Debug.Log(string.Format("UnZipFile outputPath = {0};entry outside output folder = {1}", outputPath, zipEntry.Name));
                    return false;
                }

                if (zipEntry.IsDirectory)
                {
                    Directory.CreateDirectory(filePath);
                    continue;
                }

                try
                {
                    var temp = filePath + "/" + tempFileName;
                    // File.Create overwrites existing files but needs the folder to exist already
                    // or to have come from an earlier directory entry; otherwise it throws and the
                    // method returns false.
                    using (var fs = File.Create(temp))
                    {
                        var buffer = new byte[m_bufferSize];
                        while (true)
                        {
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
                    Debug.Log(string.Format("UnZipFile outputPath = {0};error = {1}", outputPath, e));
                    return false;
                }
            }
            return true;
        }

        private static bool IsInsideFolder(string basePath, string targetPath)
        {
            var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // Both paths are made absolute with one trailing separator, so "/data/out/a/" passes
            // for base "/data/out" and "/data/out2/a/" does not.
            var fullBase   = Path.GetFullPath(basePath).TrimEnd(separators) + Path.DirectorySeparatorChar;
            var fullTarget = Path.GetFullPath(targetPath).TrimEnd(separators) + Path.DirectorySeparatorChar;
            return fullTarget.StartsWith(fullBase, StringComparison.Ordinal);
        }
    }

    public class UnZipTask
    {
        public string filePath { set; get; }
        public string outputPath { set; get; }
        public string copyTargetPath { set; get; }
        /// <summary>
        /// Moves from None to Running when the worker claims the task and to Finish after a
        /// successful copy; the timer counts only Finish.
        /// </summary>
        public UnZipTaskState state;
    }
}
