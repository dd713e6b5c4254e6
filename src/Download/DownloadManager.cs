/*
 * Downloads a batch of files over HTTP into local paths, resuming partial files and checking each
 * result's size and SHA1. StartDownload stores the task list and callbacks, starts a worker thread
 * that claims tasks one at a time through GetCurDownloadTask, and registers __CheckDownloadFinish
 * on TimerHeap to poll. Workers write progress and state into the shared DownloadTask objects. On
 * exceptions they queue DownloadErrorMessage entries into msgList under locker. The poll drains
 * that queue, reports overall progress, raises the finish or fail callbacks, and can start a
 * redownload timer that restarts the current task on its own; clearing threadSwitch tells the
 * worker and its read loop to stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Core;
using UnityEngine;
using UnityEngine.Networking;
using Common;


namespace Download
{
    public class DownloadManager
    {
        /// <summary>
        /// Static, so every DownloadManager instance shares this lock; it guards msgList and the
        /// claiming of None tasks.
        /// </summary>
        private static readonly object locker = new object();
        /// <summary>
        /// Read by the worker thread and by the timer callback; StartDownload replaces the
        /// reference with the caller's list rather than copying it.
        /// </summary>
        private List<DownloadTask> tasks = new List<DownloadTask>();
        private DownloadTask curTask;
        private Action<int, long, long> tasksProgress;
        private Action tasksFinish;
        private Action tasksFail;
        /// <summary>
        /// Run flag, checked by the worker between tasks and by the read loop between chunks;
        /// StopDownload and every failure path clear it.
        /// </summary>
        private bool threadSwitch = false;
        private uint timerId = 0;
        /// <summary>
        /// Poll period handed to TimerHeap for __CheckDownloadFinish.
        /// </summary>
        private int timerInterval = 1500;
        /// <summary>
        /// Filled by the worker thread with error messages and drained by __CheckDownloadFinish on
        /// the timer side.
        /// </summary>
        private List<DownloadMessage> msgList = new List<DownloadMessage>();
        private List<Thread> m_downloadThread = new List<Thread>();
        /// <summary>
        /// Threads already told to stop but not yet joined; StartDownload joins them before reusing
        /// the shared buffer and task state.
        /// </summary>
        private List<Thread> m_stoppedThread = new List<Thread>();
        /// <summary>
        /// Upper bound for the thread count computed in StartDownload.
        /// </summary>
        private int MaxCount = System.Environment.ProcessorCount;
        /// <summary>
        /// Allocated on the first read and kept in this field, so later reads reuse it.
        /// </summary>
        private byte[] m_downloadBuff;
        private const int DownloadBuffSize = 2000000;
        /// <summary>
        /// Refuses to start when the current task's URL appears in the new list with state Running;
        /// otherwise stops any running worker, waits for stopped ones, installs the new list and
        /// callbacks, and starts polling. Example: five tasks with ProcessorCount 4 give
        /// threadCount 4.
        /// </summary>
        public void StartDownload(List<DownloadTask> tasksList, Action<int, long, long> progressCallback, Action finishCallback, Action failCallback)
        {
            // A pending retry would call StartDownload again for the old task, so it is cancelled
            // first.
            __RemoveRedownloadTimer();
            if (curTask != null)
            {
                DownloadTask downloadTask = tasksList.Find(x => x.Url == curTask.Url);
                if (curTask != null && downloadTask != null && downloadTask.state == TaskState.Running)
                {
                    Debug.LogError("下载任务已存在" + curTask.Url);
                    return;
                }
            }

            // StopDownload moves running workers into m_stoppedThread, so the join below waits for
            // them too.
            if (m_downloadThread.Count > 0)
            {
                StopDownload();
                m_downloadThread.Clear();
            }

            // Workers from an earlier batch must have exited before the shared buffer and files are reused.
            foreach (Thread stoppedThread in m_stoppedThread)
            {
                stoppedThread.Join();
            }
            m_stoppedThread.Clear();

            // Set before the worker starts, otherwise its while condition would exit at once.
            threadSwitch = true;
            // Cleared so GetCurDownloadTask claims a task from the new list instead of returning
            // one from the old list.
            curTask = null;
            tasks = tasksList;
            tasksProgress = progressCallback;
            tasksFinish = finishCallback;
            tasksFail = failCallback;
            int threadCount = tasksList.Count > MaxCount ? MaxCount : tasksList.Count;
            __InitDownloadThread(threadCount);
            // Polling starts at once and repeats every timerInterval; the id is kept so
            // StopDownload and the finish check can remove it.
            timerId = TimerHeap.AddTimer(0, timerInterval, __CheckDownloadFinish);
        }

        /// <summary>
        /// Id of the retry timer; 0 means none is registered.
        /// </summary>
        private uint redownloadTimerId = 0;
        private int redownloadTimerInterval = 10000;
        private const int MaxRedownloadCount = 3;
        /// <summary>
        /// After an initial delay of 1000 and then every redownloadTimerInterval, restarts curTask
        /// alone unless the device reports no network. Each restart goes through StartDownload,
        /// which removes this timer.
        /// </summary>
        private void __CreateRedownloadTimer()
        {
            __RemoveRedownloadTimer();
            redownloadTimerId = TimerHeap.AddTimer(1000, redownloadTimerInterval, () =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    return;
                }

                if (curTask != null)
                {
                    __ReDownload(curTask);
                }
            });
        }

        /// <summary>
        /// Leaves TimerHeap untouched when no timer is registered, and leaves the id at 0 either
        /// way.
        /// </summary>
        private void __RemoveRedownloadTimer()
        {
            if (redownloadTimerId != 0)
            {
                TimerHeap.DelTimer(redownloadTimerId);
            }

            redownloadTimerId = 0;
        }


        /// <summary>
        /// Resets the task to None so the worker can claim it again, then restarts with a
        /// one-element list and the existing callbacks; the previous task list is replaced.
        /// </summary>
        private void __ReDownload(DownloadTask task)
        {
            List<DownloadTask> theTask = new List<DownloadTask>();
            task.state = TaskState.None;
            theTask.Add(task);
            StartDownload(theTask, tasksProgress, tasksFinish, tasksFail);
        }

        /// <summary>
        /// Does not wait for the worker: it runs until it next checks threadSwitch and is joined at
        /// the next StartDownload. Queued messages are dropped.
        /// </summary>
        public void StopDownload()
        {
            threadSwitch = false;
            m_stoppedThread.AddRange(m_downloadThread);
            m_downloadThread.Clear();
            msgList.Clear();
            if (timerId != 0)
            {
                TimerHeap.DelTimer(timerId);
                timerId = 0;
            }
        }

        /// <summary>
        /// Linear search returning the first task with an equal URL, or null.
        /// </summary>
        public DownloadTask GetTask(string url)
        {
            for (int i = 0; i < tasks.Count; ++i)
            {
                if (tasks[i].Url == url)
                {
                    return tasks[i];
                }
            }
            return null;
        }

        public bool ContainTask(string url)
        {
            return tasks.Any(task => url == task.Url);
        }

        /// <summary>
        /// Keeps returning curTask until it reaches Finish or Fail, then claims the next None task,
        /// returning null once none remain. The worker thread calls this.
        /// </summary>
        public DownloadTask GetCurDownloadTask()
        {
            if (curTask != null && curTask.state != TaskState.Finish && curTask.state != TaskState.Fail)
            {
                return curTask;
            }
            else
            {
                curTask = __GetNoDownloadTask();
                return curTask;
            }
        }

        /// <summary>
        /// Finding and marking Running happen under one lock, so two callers cannot claim the same
        /// task.
        /// </summary>
        private DownloadTask __GetNoDownloadTask()
        {
            lock (locker)
            {
                var t = tasks.Find(task => task.state == TaskState.None);
                if (t != null)
                {
                    t.state = TaskState.Running;
                }
                return t;
            }
        }

        /// <summary>
        /// True when at least one task in the current list is Running.
        /// </summary>
        public bool IsTaskRunning()
        {
            bool _b = false;
            for (int i = 0; i < tasks.Count; i++)
            {
                if (tasks[i].state == TaskState.Running)
                {
                    _b = true;
                }
            }
            return _b;
        }

        #region Download
        private void __InitDownloadThread(int count)
        {
            // A count of zero or less becomes 1.
            count = count <= 0 ? 1 : count;
            for (int i = 0; i < 1; i++)
            {
                Thread downloadThread = new Thread(() =>
                {
                    // The worker keeps taking tasks while the run flag is set and some task is
                    // still None, so it ends when the list is used up or a failure clears
                    // threadSwitch.
                    while (threadSwitch && tasks.Exists(t => t.state == TaskState.None))
                    {
                        __DownloadThread();
                    }
                });
                downloadThread.Start();
                m_downloadThread.Add(downloadThread);
            }
        }

        /// <summary>
        /// Each call handles one task. If the local file already has the expected size and SHA1,
        /// the download is skipped.
        /// </summary>
        private void __DownloadThread()
        {
            // Null here means every task is already claimed or done.
            DownloadTask task = GetCurDownloadTask();
            if (task == null)
            {
                Debug.LogError("没有可以执行的任务");
                return;
            }
            try
            {
                string filePath = task.FileName;
                long breakpoint = 0;
                long len = 0;
                // An existing file decides where to resume. If it equals fileSize and its SHA1
                // matches, the task is done with no request. If it equals fileSize with the wrong
                // SHA1, or is larger than fileSize, it restarts from 0; if smaller, it resumes
                // from its length. Example: fileSize 1000 with 400 bytes on disk requests bytes
                // from 400 on.
                if (File.Exists(filePath))
                {
                    using (FileStream fStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        breakpoint = fStream.Length;
                    }
                    if (__CheckFileSize(task, breakpoint))
                    {
                        if (__CheckSHA1(task, breakpoint))
                        {
                            task.state = TaskState.Finish;
                            task.percent = 100;
                            task.receivedSize = task.fileSize;
                            return;
                        }
                        else
                        {
                            Debug.LogError("当前文件版本号不一致-->" + task.FileName);
                            // Restart from 0; __OnReadBytesFromResponse truncates the file to the
                            // breakpoint before writing.
                            breakpoint = 0;
                        }
                    }
                    else if (task.fileSize < breakpoint)
                    {
                        breakpoint = 0;
                    }
                }
                else
                {
                    // For a new file the directory must exist before the read opens a FileStream
                    // on the path.
                    string directoryPath = Path.GetDirectoryName(task.FileName);
                    if (directoryPath != null && !Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                }
                var uri = new Uri(task.Url);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
                // The Range header asks the server to start at the breakpoint, so ContentLength
                // below is the remaining byte count.
                req.AddRange((int)breakpoint);
                HttpWebResponse response = (HttpWebResponse)req.GetResponse();

                len = response.ContentLength;
                long totalSize = 0;

                bool b = false;
                // A response without a positive length leaves b false, which is handled as a
                // network failure below.
                if (len > 0)
                {
                    // Example: breakpoint 400 and len 600 give totalSize 1000, the whole-file size
                    // used for percent.
                    totalSize = breakpoint + len;
                    b = __OnReadBytesFromResponse(task, filePath, response, breakpoint, len, totalSize);
                }
                response.Close();
                req.Abort();

                // b is true only when the bytes read matched ContentLength; size and SHA1 are then
                // rechecked from the file on disk.
                if (b)
                {
                    if (__CheckFileSize(task, filePath))
                    {
                        if (__CheckSHA1(task, breakpoint))
                        {
                            task.state = TaskState.Finish;
                        }
                        else
                        {
                            Debug.LogError("当前文件版本号不一致-->" + task.FileName);
                            // The file is removed only when it has the full downloaded length, so
                            // the next attempt starts from 0.
                            if (File.Exists(task.FileName))
                            {
                                FileInfo localFile = new FileInfo(task.FileName);
                                if (totalSize == localFile.Length)
                                {
                                    File.Delete(task.FileName);
                                }

                            }
                            // Clearing the run flag ends the worker after this task; the poll then
                            // sees the Fail state.
                            threadSwitch = false;
                            task.state = TaskState.Fail;
                            task.downloadFailureCount++;
                        }
                    }
                    else
                    {
                        Debug.LogError("文件大小不一致,下载失败-->" + task.FileName);
                        threadSwitch = false;
                        task.state = TaskState.Fail;
                        task.downloadFailureCount++;
                    }
                }
                else
                {
                    Debug.LogError("网络异常,下载失败");
                    threadSwitch = false;
                    task.state = TaskState.Fail;
                    task.downloadFailureCount++;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the request, response or existence checks mark the task failed
                // and queue an error message through __OnHandlerNetworkError for the poll to
                // report.
                threadSwitch = false;
                task.state = TaskState.Fail;
                task.downloadFailureCount++;
                Debug.LogError("Download Error:" + task.Url + "-->" + e.Message);
                __OnHandlerNetworkError(e, task);
                GC.Collect();
            }
        }

        /// <summary>
        /// Compares a length already known against the expected fileSize.
        /// </summary>
        private bool __CheckFileSize(DownloadTask task, long curContentLen)
        {
            if (curContentLen != task.fileSize)
            {
                return false;
            }
            return true;
        }



        /// <summary>
        /// Reads the length from disk; a missing file counts as a mismatch.
        /// </summary>
        private bool __CheckFileSize(DownloadTask task, string filePath)
        {
            if (File.Exists(filePath))
            {
                using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    long filesize = fs.Length;
                    if (filesize == task.fileSize)
                    {
                        return true;
                    }
                }
            }


            return false;
        }


        /// <summary>
        /// Hashes the file at task.FileName through Utils.GetSHA1 and compares it to task.SHA1 with
        /// surrounding whitespace trimmed from both.
        /// </summary>
        private bool __CheckSHA1(DownloadTask task, long curContenLen)
        {
            string sha1 = Utils.GetSHA1(task.FileName);
            Debug.Log("配置文件中SHA1-->" + task.SHA1);
            Debug.Log("下载文件SHA1-->" + sha1);
            if (sha1.Trim() != task.SHA1.Trim())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on each timer tick. It first handles queued messages under locker. Then, outside
        /// the lock, it averages task percents for the progress callback and raises the fail path
        /// for failed tasks. Once every task is Finish, it fires the finish callback and removes
        /// the poll timer.
        /// </summary>
        private void __CheckDownloadFinish()
        {
            lock (locker)
            {
                if (msgList.Count > 0)
                {
                    for (int i = 0; i < msgList.Count; i++)
                    {
                        var msg = msgList[i];
                        if (msg is DownloadErrorMessage)
                        {
                            var errorMsg = (DownloadErrorMessage)msg;
                            //埋点上报error
                            YouMengManager.SetErrorData(errorMsg.umengErrorType, errorMsg.downloadUrl);
                            // The first error message stops the download, raises its eventType
                            // through EventDispatcher, may schedule a retry, and returns. The rest
                            // of the queue and this tick's progress report are skipped, and
                            // StopDownload has already cleared the queue.
                            StopDownload();
                            EventDispatcher.TriggerEvent(errorMsg.eventType, errorMsg);
                            // The retry decision reads curTask's downloadErrorNeedToRetry flag.
                            if (curTask.downloadErrorNeedToRetry)
                            {
                                __CreateRedownloadTimer();
                            }

                            return;
                        }
                        else
                        {
                            var progressMsg = (DownloadProgressMessage)msg;
                        }
                    }

                    msgList.Clear();
                }
            }

            // Counted before the progress loop; an empty list gives 0, which still meets the
            // finish test below.
            var finishCount = tasks.Count(t => t.state == TaskState.Finish);
            if (tasksProgress != null && tasks.Count > 0)
            {
                float percent = 0;
                long totalSize = 0;
                long receivedSize = 0;
                for (int i = 0; i < tasks.Count; ++i)
                {
                    // Every task's percent is summed, including None tasks at 0. Example: percents
                    // 100, 50 and 0 average to 50.
                    percent += tasks[i].percent;
                    if (tasks[i].state == TaskState.None)
                    {
                        continue;
                    }
                    // A failed task stops the download, starts the retry timer and calls
                    // tasksFail; this sits inside the tasksProgress null check, so it is skipped
                    // when no progress callback was given.
                    if (tasks[i].state == TaskState.Fail)
                    {
                        StopDownload();
                        __CreateRedownloadTimer();
                        if (tasksFail != null)
                        {
                            tasksFail();
                        }
                    }
                    else
                    {
                        // Only tasks past None that have not failed add to the byte totals.
                        totalSize += tasks[i].fileSize;
                        receivedSize += tasks[i].receivedSize;
                    }
                    
                }
                percent /= tasks.Count;
                // Progress is sent only on ticks whose frame count is a multiple of 3.
                if (Time.frameCount % 3 == 0) 
                    tasksProgress(Mathf.CeilToInt(percent), receivedSize, totalSize);
            }
            // With an empty task list this holds on the first tick, so tasksFinish runs at once.
            if (finishCount >= tasks.Count)
            {
                if (tasksFinish != null)
                {
                    tasksFinish();
                }
                if (timerId >= 0)
                {
                    TimerHeap.DelTimer(timerId);
                    timerId = 0;
                }
            }
        }

        /// <summary>
        /// Streams the response into the file starting at breakpoint and reports progress per
        /// chunk, until the stream ends or threadSwitch is cleared. It returns true only when the
        /// bytes read equal len; any exception is logged and gives false.
        /// </summary>
        private bool __OnReadBytesFromResponse(DownloadTask task, string filePath, System.Net.WebResponse response, long breakpoint, long len, long totalSize)
        {
            try
            {
                string url = task.Url;
                Debug.Log("get data->" + url);

                if (m_downloadBuff == null) m_downloadBuff = new byte[DownloadBuffSize];
                int receiveOffset = 0;
                using (var stream = response.GetResponseStream())
                {
                    using (var fStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        // Truncates the file to the breakpoint, dropping any tail beyond it, as
                        // when a mismatched or oversized file restarts from 0.
                        fStream.SetLength(breakpoint);
                        int curReceivedCount = 0;

                        do
                        {
                            var ret = len - receiveOffset;
                            curReceivedCount = stream.Read(m_downloadBuff, 0, DownloadBuffSize);

                            if (curReceivedCount > 0)
                            {
                                // Any received data resets the failure counter.
                                task.downloadFailureCount = 0;
                                fStream.Position = breakpoint;
                                fStream.Write(m_downloadBuff, 0, curReceivedCount);

                                breakpoint += curReceivedCount;
                                receiveOffset += curReceivedCount;
                                // Percent of the whole file, not of this request. Example:
                                // breakpoint 250 of totalSize 1000 gives 25.
                                int _percent = (int)(breakpoint * 100d / totalSize);
                                
                                __OnProgress(url, _percent, (int)totalSize, (int)breakpoint);
                            }
                            // Each pass sleeps 100 ms after a read, whether or not data arrived.
                            System.Threading.Thread.Sleep(100);
                        }
                        while (curReceivedCount != 0 && threadSwitch);
                        Debug.LogError("curReceivedCount:" + curReceivedCount + " receiveOffset:" + receiveOffset + " len:" + len + "-- threadSwitch:" + threadSwitch);
                        // A stop through threadSwitch or an early end of stream leaves
                        // receiveOffset short of len, so the result is false.
                        if (receiveOffset == len)
                        {
                            fStream.Close();
                            fStream.Dispose();
                            return true;
                        }
                        fStream.Close();
                        fStream.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Read Byte from response Error:" + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Runs on the worker thread. It stores the values on the first task with this URL and
        /// forwards them to that task's OnProgress.
        /// </summary>
        private void __OnProgress(string url, int percent, int totalSize, int receivedSize)
        {
            if (ContainTask(url))
            {
                var task = GetTask(url);
                if (task != null)
                {
                    var fileName = task.FileName.Substring(task.FileName.LastIndexOf("/") + 1);
                    task.percent = percent;
                    task.totalSize = totalSize;
                    task.receivedSize = receivedSize;
                    task.OnProgress(percent, totalSize, receivedSize);
                }
            }
        }
        #endregion

        #region OnHandlerNetworkError


        /// <summary>
        /// Logs a category chosen from substrings of the exception message; it queues no message
        /// and leaves task state alone.
        /// </summary>
        private void __OnHandlerNetworkError(Exception ex, Action againAction, Action finishedAction = null)
        {
            Debug.LogError("__OnHandlerNetworkError:" + ex.Message);
            if (ex.Message.Contains("ConnectFailure")
                || ex.Message.Contains("NameResolutionFailure")
                || ex.Message.Contains("No route to host")
                )
            {
                Debug.LogError("----------------- ConnectFailure-------------" + ex.Message);

            }
            if (ex.Message.Contains("(404) Not Found") || ex.Message.Contains("403"))
            {
                Debug.LogError("----------------- NotFount-------------" + ex.Message);

            }
            if (ex.Message.Contains("Disk full"))
            {
                Debug.LogError("----------------- Disk full-------------" + ex.Message);

            }
            if (ex.Message.Contains("timed out") || ex.Message.Contains("Error getting response stream"))
            {
                Debug.LogError("----------------- timed out-------------" + ex.Message);
            }
            if (ex.Message.Contains("Sharing violation on path"))
            {
                Debug.LogError("----------------- Sharing violation on path-------------" + ex.Message);
            }
            else
            {
                Debug.LogError("-----------------DownloadManager未知错误-------------" + ex.Message);
            }
        }

        /// <summary>
        /// Picks the first matching category from substrings of the exception message. Under
        /// locker, it queues one DownloadErrorMessage with that eventType, a reporting type and the
        /// task URL. Each okAction resets the failure count and restarts this task alone. Example:
        /// "timed out" queues DownloadError_TimeOut; a message matching nothing queues
        /// DownloadError_UnkownError.
        /// </summary>
        private void __OnHandlerNetworkError(Exception ex, DownloadTask task)
        {
            string taskName = task.Url;
            Debug.LogError("__OnHandlerNetworkError:" + ex.Message);
            if (ex.Message.Contains("ConnectFailure")
                || ex.Message.Contains("NameResolutionFailure")
                || ex.Message.Contains("No route to host")
                )
            {
                Debug.LogError("----------------- ConnectFailure-------------" + ex.Message);

                lock (locker)
                {
                    var errorMsg = new DownloadErrorMessage();
                    errorMsg.eventType = "DownloadError_ConnectFailure";
                    errorMsg.umengErrorType = "ConnectFailure";
                    errorMsg.downloadUrl = taskName;
                    errorMsg.okAction = () =>
                    {
                        task.downloadFailureCount = 0;
                        __ReDownload(task);
                    };
                    msgList.Add(errorMsg);
                }
            }
            else if (ex.Message.Contains("(404) Not Found") || ex.Message.Contains("403"))
            {
                Debug.LogError("----------------- NotFount-------------" + ex.Message);

                lock (locker)
                {
                    var errorMsg = new DownloadErrorMessage();
                    errorMsg.eventType = "DownloadError_NotFound404";
                    errorMsg.umengErrorType = "NotFound404";
                    errorMsg.downloadUrl = taskName;
                    errorMsg.okAction = () =>
                    {
                        task.downloadFailureCount = 0;
                        __ReDownload(task);
                    };
                    msgList.Add(errorMsg);
                }
            }
            else if (ex.Message.Contains("Disk full"))
            {
                Debug.LogError("----------------- Disk full-------------" + ex.Message);

                lock (locker)
                {
                    var errorMsg = new DownloadErrorMessage();
                    errorMsg.eventType = "DownloadError_DiskFull";
                    errorMsg.umengErrorType = "DiskFull";
                    errorMsg.downloadUrl = taskName;
                    errorMsg.okAction = () =>
                    {
                        task.downloadFailureCount = 0;
                        __ReDownload(task);
                    };
                    msgList.Add(errorMsg);
                }
            }
            else if (ex.Message.Contains("timed out") || ex.Message.Contains("Error getting response stream"))
            {
                Debug.LogError("----------------- timed out-------------" + ex.Message);

                lock (locker)
                {
                    var errorMsg = new DownloadErrorMessage();
                    errorMsg.eventType = "DownloadError_TimeOut";
                    errorMsg.umengErrorType = "TimeOut";
                    errorMsg.downloadUrl = taskName;
                    errorMsg.okAction = () =>
                    {
                        task.downloadFailureCount = 0;
                        __ReDownload(task);
                    };
                    msgList.Add(errorMsg);
                }
            }
            else if (ex.Message.Contains("Sharing violation on path"))
            {
                Debug.LogError("----------------- Sharing violation on path-------------" + ex.Message);

                lock (locker)
                {
                    var errorMsg = new DownloadErrorMessage();
                    errorMsg.eventType = "DownloadError_SharingViolation";
                    errorMsg.umengErrorType = "SharingViolation";
                    errorMsg.downloadUrl = taskName;
                    errorMsg.okAction = () =>
                    {
                        task.downloadFailureCount = 0;
                        __ReDownload(task);
                    };
                    msgList.Add(errorMsg);
                }

            }
            else
            {
                Debug.LogError("-----------------DownloadManager未知错误-------------" + ex.Message);

                lock (locker)
                {
                    var errorMsg = new DownloadErrorMessage();
                    errorMsg.eventType = "DownloadError_UnkownError";
                    errorMsg.umengErrorType = "UnkownError";
                    errorMsg.downloadUrl = taskName;
                    errorMsg.okAction = () =>
                    {
                        task.downloadFailureCount = 0;
                        __ReDownload(task);
                    };
                    msgList.Add(errorMsg);
                }
            }

        }
        #endregion
    }
}
