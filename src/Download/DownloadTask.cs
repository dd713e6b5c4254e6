/*
 * Holds one download's address, target, checksum, progress figures and retry bookkeeping, together
 * with optional callbacks for the download's events. Each On method forwards its arguments to the
 * matching callback and does nothing when that callback is unset, so callers can raise events
 * without checking for subscribers.
 */
using System;
using UnityEngine;
using XLua;

namespace Download
{
    public class DownloadTask
    {
        /// <summary>
        /// Arguments arrive in the order percent, total size, bytes received, the same order
        /// OnProgress passes them on.
        /// </summary>
        public Action<int, long, long> ProgressAction { get; set; } // progress, totalsize, bytesReceived
        public Action<long> TotalBytesToReceiveAction { get; set; }
        public Action<long> BytesReceivedAction { get; set; }

        public Action FinishedAction { get; set; } //下载完成的回调
        public Action<string> ErrorAction { get; set; } //下载出错的回调
        /// <summary>
        /// Unlike the other callbacks, this one receives the task itself, so one handler can serve
        /// many tasks and still tell which was cancelled.
        /// </summary>
        public Action<DownloadTask> ServerCannelAction { get; set; }  //主动取消下载的回调
        //显示进度相关
        public int percent { get; set; }
        public long totalSize { get; set; }
        public long receivedSize { get; set; }

        public TaskState state;
        /// <summary>
        /// Starts at zero for a new task; the code here never changes it.
        /// </summary>
        public int downloadFailureCount=0;
        /// <summary>
        /// Defaults to true, so a new task counts as retryable unless a caller clears the flag.
        /// </summary>
        public bool downloadErrorNeedToRetry=true;
        public string Url
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public string RelativePath { get; set; }
        public string SHA1 { get; set; }

        public long fileSize;


        public void OnTotalBytesToReceive(long size)
        {
            if (TotalBytesToReceiveAction != null)
            {
                TotalBytesToReceiveAction(size);
            }
        }

        public void OnBytesReceived(long size)
        {
            if (BytesReceivedAction != null)
            {
                BytesReceivedAction(size);
            }
        }

        public void OnProgress(int progress, long totalSize, long receivedSize)
        {
            if (ProgressAction != null)
            {
                ProgressAction(progress, totalSize, receivedSize);
            }
        }

        public void OnFinished()
        {
            if (FinishedAction != null)
            {
                FinishedAction();
            }
        }

        public void OnError(string ex)
        {
            if (ErrorAction != null)
            {
                ErrorAction(ex);
            }
        }

        /// <summary>
        /// Passes this task, not a message, to the cancel callback.
        /// </summary>
        public void OnServerCannel()
        {
            if (ServerCannelAction != null)
            {
                ServerCannelAction(this);
            }
        }
    }

}
