/*
 * Downloads files one after another through a single WebClient, keeping pending URL and save-path
 * pairs in a queue whose head is the active download. DownloadInQueue starts a download only when
 * the client is idle and the queue holds one entry. OnDownloadComplete reports the result, drops
 * the head and starts the next entry, which is what moves the queue forward. One DownloadEvent is
 * reused for every file and passed to both onProgress and onComplete. Once Dispose runs, the
 * public methods that first check for a null client return early.
 */
using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace LargeFileDownloader
{
    public class FileDownloader
    {
        private WebClient webClient;
        private DownloadEvent evt;
        /// <summary>
        /// Entry 0 is the download in progress. Other entries wait in arrival order.
        /// </summary>
        private List<FileAndSaveURL> downloadQueue;
        private struct FileAndSaveURL
        {
            public string fileURL;
            public string savePath;
        }
        public delegate void OnComplete(DownloadEvent evt);
        public OnComplete onComplete;

        public delegate void OnProgress(DownloadEvent evt);
        public OnProgress onProgress;

        /// <summary>
        /// Guards queue changes, which come both from callers and from the WebClient completion
        /// handler.
        /// </summary>
        private object obj = new object();

        public bool IsBusy
        {
            get
            {
                if (webClient != null)
                {
                    return webClient.IsBusy;
                }
                else
                {
                    return false;
                }
            }
        }
        public int ItemsInQueue
        {
            get
            {
                if (downloadQueue != null)
                {
                    return downloadQueue.Count;
                }
                else
                {
                    return 0;
                }
            }
        }
        public bool IsInQueue(string fileURL)
        {
            if (downloadQueue == null)
            {
                return false;
            }
            foreach (FileAndSaveURL item in downloadQueue)
            {
                if (fileURL.Trim() == item.fileURL.Trim())
                {
                    return true;
                }
            }
            return false;
        }
        public FileDownloader()
        {
            Init();
        }
        public void DownloadInQueue(string fileURL, string savePath)
        {
            if (webClient == null)
            {
                return;
            }
            lock (obj)
            {
                downloadQueue.Add(new FileAndSaveURL
                {
                    fileURL = fileURL,
                    savePath = savePath
                });
                // Starts entry 0 only when the client is idle and the new entry is the only one
                // queued. Otherwise the new entry waits until OnDownloadComplete moves the queue forward.
                if (!IsBusy && downloadQueue.Count == 1)
                {
                    // Resets the shared event so progress from an earlier file is not reported for
                    // this one.
                    evt.fileURL = fileURL;
                    evt.savePath = savePath;
                    evt.error = null;
                    evt.downloadedBytes = 0;
                    evt.progress = 0;
                    evt.totalBytes = 0;
                    var item =downloadQueue[0];
                    try
                    {
                        // Percent escapes are decoded before the Uri is built, so "%20" in the
                        // stored URL becomes a space first.
                        var encodeURL = new Uri(Uri.UnescapeDataString(item.fileURL));
                        webClient.DownloadFileAsync(encodeURL, downloadQueue[0].savePath);
                    }
                    catch
                    {
                        // Drops the entry that failed to start so it does not block the queue,
                        // then rethrows to the caller.
                        downloadQueue.RemoveAt(0);
                        throw;
                    }
                }

            }
        }
        /// <summary>
        /// While busy, it only requests cancellation, and OnDownloadComplete later removes the head
        /// and starts the next entry. While idle, it removes the head directly.
        /// </summary>
        public void Cancel()
        {
            if (webClient == null)
            {
                return;
            }
            if (webClient.IsBusy)
            {
                webClient.CancelAsync();
            }
            else
            {
                lock (obj)
                {
                    if (downloadQueue.Count > 0)
                    {
                        downloadQueue.RemoveAt(0);
                        downloadQueue.TrimExcess();
                    }
                }
            }
        }
        public void CancelInQueue(string fileURL)
        {
            if (webClient == null)
            {
                return;
            }
            // Finds the first exact match. It does not trim the way IsInQueue does.
            int index = -1;
            for (int i = 0; i < downloadQueue.Count; i++)
            {
                if (downloadQueue[i].fileURL == fileURL)
                {
                    index = i;
                    break;
                }
            }
            if (index == 0)
            {
                if (webClient.IsBusy)
                {
                    webClient.CancelAsync();
                }
            }
            else if (index > 0)
            {
                lock (obj)
                {
                    downloadQueue.RemoveAt(index);
                    downloadQueue.TrimExcess();
                }
            }//注意:不能取消正在下载的列表外的任务,否则会引起 OnDownloadComplete 回调引用无效索引 0 
        }
        /// <summary>
        /// The queue is cleared before cancelling, so the completion handler finds it empty and
        /// starts nothing further.
        /// </summary>
        public void CancelAll()
        {
            if (webClient == null)
            {
                return;
            }
            lock (obj)
            {
                downloadQueue.Clear();
                downloadQueue.TrimExcess();
            }
            if (webClient.IsBusy) { webClient.CancelAsync(); }
        }
        /// <summary>
        /// Builds a fresh event, queue and client and wires the completion and progress handlers.
        /// The certificate callback is set on ServicePointManager, which applies process-wide, not
        /// just to this client.
        /// </summary>
        public void Init()
        {
            evt = new DownloadEvent();
            lock (obj)
            {
                downloadQueue = new List<FileAndSaveURL>();
            }
            webClient = new WebClient();
            webClient.DownloadFileCompleted += OnDownloadComplete;
            webClient.DownloadProgressChanged += OnDownloadProgress;
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(TrustCertificate);
        }
        /// <summary>
        /// Accepts a server certificate only when validation reported no SSL policy errors.
        /// </summary>
        static bool TrustCertificate(object sender, X509Certificate x509Certificate, X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Clears and releases the queue and client under the lock. Later calls to the
        /// null-checking methods then return without doing anything.
        /// </summary>
        public void Dispose()
        {
            if (webClient == null)
            {
                return;
            }
            lock (obj)
            {
                downloadQueue.Clear();
                downloadQueue = null;
                webClient.Dispose();
                webClient = null;
            }
        }
        /// <summary>
        /// Sets the status and error on the shared event and calls onComplete while fileURL still
        /// names the file that just ended. After that it removes the head and starts the next
        /// entry.
        /// </summary>
        private void OnDownloadComplete(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                evt.error = "Cancelled";
                evt.status = DownloadStatus.CANCELLED;
                if (onComplete != null) onComplete(evt);
            }
            else if (e.Error != null)
            {
                evt.error = e.Error.Message;
                evt.status = DownloadStatus.FAILED;
                if (onComplete != null) onComplete(evt);
            }
            else
            {
                evt.error = null;
                evt.status = DownloadStatus.COMPLETED;
                if (onComplete != null) onComplete(evt);
            }
            lock (obj)
            {
                // The null check covers a Dispose that ran before this handler fired.
                if (downloadQueue != null && downloadQueue.Count > 0)
                {
                    downloadQueue.RemoveAt(0);
                    downloadQueue.TrimExcess();
                    if (downloadQueue.Count > 0)
                    {
                        evt.fileURL = downloadQueue[0].fileURL;
                        evt.savePath = downloadQueue[0].savePath;
                        evt.error = null;
                        evt.downloadedBytes = 0;
                        evt.progress = 0;
                        evt.totalBytes = 0;

                        var encodeURL = new Uri(Uri.UnescapeDataString(downloadQueue[0].fileURL));
                        webClient.DownloadFileAsync(encodeURL , downloadQueue[0].savePath);
                    }
                }
            }
        }
        /// <summary>
        /// Updates the same event instance in place, so a subscriber that keeps the reference sees
        /// later values overwrite it.
        /// </summary>
        private void OnDownloadProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            evt.downloadedBytes = e.BytesReceived;
            evt.totalBytes = e.TotalBytesToReceive;
            evt.progress = e.ProgressPercentage;
            evt.status = DownloadStatus.PROGRESS;

            if (onProgress != null) onProgress(evt);
        }
    }
}
