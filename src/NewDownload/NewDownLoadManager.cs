/*
 * Queues download tasks keyed by URL and runs them one at a time from a repeating TimerHeap timer.
 * Each __CheckTask tick drops finished tasks and waits while a task is Running. Otherwise it
 * starts the first task in state None. If that task's file already exists, it resumes with an HTTP
 * range request on a new thread; if not, it hands the URL to a shared FileDownloader queue with
 * completion and progress callbacks. Both paths report progress through __OnProgress and end in
 * __OnFinish, which removes the task and fires its callback. Every access to the task list takes
 * the static lock, because the timer, the worker thread and downloader callbacks all touch it.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Net;
using System.Threading;
using Common;
using ICSharpCode.SharpZipLib.Zip;
using Core;
using Download;

using System.Security.Cryptography;
using LargeFileDownloader;
using UnityEngine;

namespace NewDownload
{
    public class NewDownLoadManager
    {
        /// <summary>
        /// Set true just before the resume thread starts; Stop clears it, and the read loop in
        /// __ReadBytesFromResponse then exits after its current chunk.
        /// </summary>
        private bool threadSwitch = false; //控制线程
        /// <summary>
        /// Stop only drops this reference and clears threadSwitch; it does not join the thread.
        /// </summary>
        private Thread m_downloadThread;

        /// <summary>
        /// Created on the first task whose file is absent and reused for later ones; Stop cancels,
        /// disposes and nulls it.
        /// </summary>
        private FileDownloader m_fileDownloader;

        /// <summary>
        /// Set by __CheckTask just before a download starts; the resume thread and
        /// __ReadBytesFromResponse read the task from here rather than from a parameter.
        /// </summary>
        private DownloadTask m_curTask;

        /// <summary>
        /// Holds queued and running tasks; __OnFinish removes a task when it ends.
        /// </summary>
        private List<DownloadTask> tasks = new List<DownloadTask>();

        /// <summary>
        /// Zero means no timer is registered, so StartDownload registers one only once and Stop
        /// resets it.
        /// </summary>
        private uint m_timer;

        /// <summary>
        /// Static, so every instance of the manager shares this one lock.
        /// </summary>
        private static readonly object locker = new object();

        public NewDownLoadManager()
        {

        }

        /// <summary>
        /// Adds tasks in list order; a task with a duplicate URL is logged and skipped without
        /// stopping the rest.
        /// </summary>
        public void StartDownload(List<DownloadTask> tasksList)
        {
            foreach (DownloadTask task in tasksList)
            {
                StartDownload(task);
            }
        }

        /// <summary>
        /// 下载任务列表和定时器
        /// </summary>
        /// <param name="task"></param>
        public void StartDownload(DownloadTask task)
        {
            lock (locker)
            {
                // The URL is the task's identity: the progress and completion callbacks find tasks
                // again by URL, so a second task with the same URL would be indistinguishable.
                if (tasks.Find(t => t.Url == task.Url) != null)
                {
                    Debug.LogError("当前下载任务中已经存在-->" + task.Url);
                    return;
                }
                tasks.Add(task);
                // One repeating timer serves the whole queue; tasks added later are picked up by
                // the same __CheckTask ticks.
                if (m_timer == 0)
                    m_timer = TimerHeap.AddTimer(1000, 3000, __CheckTask);
            }
        }

        /// <summary>
        /// Ends the resume loop after its current chunk, cancels and disposes the queued
        /// downloader, and removes the timer so no further task is started; the task list itself is
        /// left as it is.
        /// </summary>
        public void Stop()
        {
            Debug.LogError("NewDownLoadManager释放");
            if (m_downloadThread != null)
            {
                threadSwitch = false;
                m_downloadThread = null;
                Debug.LogError("停止下载线程-->");
            }
            if (m_fileDownloader != null)
            {
                m_fileDownloader.CancelAll();

                m_fileDownloader.Dispose();
            }
            m_fileDownloader = null;
            if (m_timer != 0)
            {
                TimerHeap.DelTimer(m_timer);
                m_timer = 0;
            }
        }

        public void HandleNetworkError(Exception e, Action mycontinue, Action again, Action finished = null)
        {
            Action action = () =>
            {
                if (e.Message.Contains("ConnectFailure") ||
                    e.Message.Contains("NameResolutionFailure") ||
                    e.Message.Contains("No route to host"))
                {
                    Debug.LogError("-----------------Webclient ConnectFailure-------------");
                }
                else if (e.Message.Contains("(404) Not Found") ||
                         e.Message.Contains("403"))
                {
                    Debug.LogError("-----------------WebClient NotFount-------------");
                }
                else if (e.Message.Contains("Disk full"))
                {
                    Debug.LogError("-----------------WebClient Disk full-------------");
                }
                else if (e.Message.Contains("timed out") || e.Message.Contains("Error getting response stream"))
                {
                    Debug.LogError("-----------------WebClient timed out-------------");
                }
                else if (e.Message.Contains("Sharing violation on path"))
                {
                    Debug.LogError("-----------------WebClient Sharing violation on path-------------");
                    again();
                }
            };
        }


        /// <summary>
        /// 使用文件队列下载
        /// </summary>
        private void __CheckTask()
        {
            lock (locker)
            {
                //先移除已完成的
                tasks.RemoveAll(t => t.state == TaskState.Finish);
                if (tasks == null || tasks.Count <= 0) return;
                var runningTask = tasks.Find(t => t.state == TaskState.Running);
                // Only one download runs at a time; while one is Running, the tick does nothing
                // and the next tick checks again.
                if (runningTask != null)
                    return;
                int finishCount = tasks.FindAll(t => t.state == TaskState.Finish).Count;
                if (finishCount >= tasks.Count)
                {
                    Debug.LogError("下载完成，没有下载任务");
                    return;
                }
                // Picks the earliest task in list order that has not started.
                var newTask = tasks.Find(t => t.state == TaskState.None);
                newTask.state = TaskState.Running;
                m_curTask = newTask;
                var path = newTask.FileName;
                string dir = Path.GetDirectoryName(path);
                // Creates the parent folder so that both the resume FileStream and the
                // FileDownloader can write the target path.
                if (dir != null && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                var fileExist = File.Exists(path);
                // An existing file is treated as a partial download, and its current length
                // becomes the resume offset.
                if (fileExist) //存在则断点续传
                {
                    //线程下载
                    m_downloadThread = new Thread(__DownloadFileByBreakPoint);
                    threadSwitch = true;
                    m_downloadThread.Start();
                }
                else //按照下载队列来
                {
                    if (m_fileDownloader == null)
                    {
                        m_fileDownloader = new FileDownloader();
                    }
                    // May run after this tick has returned, so it finds the task again by URL
                    // under the lock instead of using newTask. It then maps the reported status to
                    // a task state and hands the task to __OnFinish, which removes it and lets a
                    // later tick start the next one.
                    FileDownloader.OnComplete complete = (DownloadEvent e) =>
                    {
                        Debug.LogError("下载完成回调-->" + e.fileURL);
                        lock (locker)
                        {
                            var curTask = tasks.Find(v => v.Url == e.fileURL);
                            if (curTask == null)
                            {
                                Core.LoggerHelper.Error("下载文件信息不存在-->" + e.fileURL);
                                return;
                            }
                            if (e.status == DownloadStatus.FAILED)
                            {
                                curTask.state = TaskState.Fail;

                                curTask.OnError(e.error);
                            }
                            else if (e.status == DownloadStatus.COMPLETED)
                            {
                                curTask.state = TaskState.Finish;
                            }
                            else if (e.status == DownloadStatus.CANCELLED)
                            {
                                curTask.state = TaskState.Cancel;
                            }
                            __OnFinish(curTask);
                        }
                    };
                    //进度方法回调
                    FileDownloader.OnProgress progress = (DownloadEvent e) =>
                    {
                        Debug.Log(string.Format("下载进度{0}-> {1}/{2}", e.fileURL, e.progress, e.downloadedBytes));
                        __OnProgress(e.fileURL, e.progress, (int) e.totalBytes, (int) e.downloadedBytes);
                    };
                    // The downloader is shared between tasks, so the handlers from the previous
                    // task are cleared before this task's are attached.
                    m_fileDownloader.onComplete = null;
                    m_fileDownloader.onProgress = null;
                    m_fileDownloader.onComplete += complete;
                    m_fileDownloader.onProgress += progress;
                    m_fileDownloader.DownloadInQueue(newTask.Url, newTask.FileName);
                }
            }
        }


        /// <summary>
        /// Runs on the worker thread. It opens the file only to read its length, and fetches the
        /// size from the server when the task has none. The remaining byte count is fileSize minus
        /// the file length. For example, fileSize 20000 with 4000 bytes on disk gives startPos 4000
        /// and len 16000, and the request asks for bytes from 4000 onward. Any exception marks the
        /// task Fail after calling its OnError.
        /// </summary>
        private void __DownloadFileByBreakPoint()
        {
            DownloadTask task = m_curTask;

            long startPos = 0; //已传输的位置
            long len = 0;
            string path = task.FileName;
            //断点续传
            try
            {
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                //压缩文件以开始前是没有FileSize的
                if (task.fileSize <= 0)
                {
                    // Only the response headers are used here, for ContentLength; the response is
                    // closed without reading the body.
                    HttpWebRequest req = (HttpWebRequest) WebRequest.Create(task.Url);
                    HttpWebResponse resp = (HttpWebResponse) req.GetResponse();
                    task.fileSize = resp.ContentLength;
                    resp.Close();
                    req.Abort();
                }
                len = task.fileSize - fs.Length;
                startPos = fs.Length;
            }
            if (len > 0)
            {
                Uri url = new Uri(task.Url);
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
                // Sets a Range header that starts at startPos with an open end, so the server
                // sends only the missing tail.
                request.AddRange((int) startPos);
                HttpWebResponse response = (HttpWebResponse) request.GetResponse();
                long totalSize = task.fileSize;
                __ReadBytesFromResponse(task.Url, path, response, startPos, len, totalSize);
                response.Close();
                request.Abort();
            }
            else
            {
                // The file already has at least the expected size, so the task counts as finished
                // without another request.
                task.state = TaskState.Finish;
            }
            }
            catch (Exception e)
            {
                Debug.LogError("DownloadFileByBreakPoint Error-->" + e.Message);
                task.OnError(e.Message);
                task.state = TaskState.Fail;
            }
            __OnFinish(task);
        }

        /// <summary>
        /// Reads at most len bytes in chunks of up to 8192, writing each chunk at the advancing
        /// breakpoint and reporting percent of totalSize. With breakpoint 4000, len 16000 and
        /// totalSize 20000, the first full read moves breakpoint to 12192 and reports (int)60.96 =
        /// 60.
        /// </summary>
        private void __ReadBytesFromResponse(string requestURL, string filePath, WebResponse response, long breakpoint,
            long len, long totalSize)
        {
            try
            {
                byte[] buffer = new byte[8192];
                long writtPos = 0;
                using (Stream responseStream = response.GetResponseStream())
                using (FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite,
                    FileShare.ReadWrite))
                {
                    int read;
                    do
                    {
                        // Caps each read at the bytes still owed. Once writtPos reaches len, count
                        // becomes 0, so no further Read is issued and the loop ends.
                        int count = (int) Math.Min(buffer.Length, len - writtPos);
                        read = count > 0 ? responseStream.Read(buffer, 0, count) : 0;
                        writtPos += read;
                        if (read > 0)
                        {
                            //写入
                            fileStream.Position = breakpoint;
                            fileStream.Write(buffer, 0, read);
                            breakpoint += read;
                            double p = 100.0 * breakpoint / totalSize;
                            __OnProgress(requestURL, (int) p, (int) totalSize, (int) breakpoint);
                        }
                    } while (read != 0 && threadSwitch == true);
                    // Only an exact byte count counts as finished. A short read, whether the
                    // stream ended early or Stop interrupted it, becomes ServerCancel, which
                    // __OnFinish turns into OnServerCannel.
                    if (writtPos == len)
                    {
                        m_curTask.state = TaskState.Finish;
                    }
                    else
                    {
                        m_curTask.state = TaskState.ServerCancel;
                    }
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
            catch (Exception e)
            {
                Debug.LogError("ReadBytesFromResponse Error-->" + e.Message);
                m_curTask.OnError(e.Message);
                m_curTask.state = TaskState.Fail;
                __OnFinish(m_curTask);
            }
        }

        /// <summary>
        /// Looks up the task by URL and ignores URLs no longer in the list, for example a task that
        /// __OnFinish has already removed. For resumed downloads this runs on the worker thread, so
        /// the task's OnProgress callback does too.
        /// </summary>
        private void __OnProgress(string url, int percent, int totalSize, int receivedSize)
        {
            lock (locker)
            {
                var task = tasks.Find(t => t.Url == url);
                if (task != null)
                {
                    task.percent = percent;
                    task.totalSize = totalSize;
                    task.receivedSize = receivedSize;
                    task.OnProgress(percent, totalSize, receivedSize);
                }
            }
        }

        /// <summary>
        /// Removing the task lets a later __CheckTask tick start the next one. Only ServerCancel
        /// and Finish get a callback here; for Fail, OnError has already been called where the
        /// failure was caught.
        /// </summary>
        private void __OnFinish(DownloadTask task)
        {
            lock (locker)
            {
                tasks.Remove(task);

                if (task.state == TaskState.ServerCancel)
                {
                    task.OnServerCannel();
                }
                if (task.state == TaskState.Finish)
                {
                    task.OnFinished();
                }
                Debug.LogError(String.Format("剩余任务-->{0}", tasks.Count));
            }
        }

        /// <summary>
        /// 效验文件SHA1是否通过
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool __CheckSHA1(DownloadTask task)
        {
            string sha1 = Common.Utils.GetSHA1(task.FileName);
            Debug.Log("配置中的SHA1-->" + task.SHA1);
            Debug.Log("下载文件的SHA1-->" + sha1);
            if (sha1.Trim() != task.SHA1.Trim())
            {
                return false;
            }
            return true;
        }
    }
}
