namespace LargeFileDownloader
{
    public enum DownloadStatus
    {
        PROGRESS,
        COMPLETED,
        FAILED,
        CANCELLED,
    }

    /// <summary>
    /// State of the file FileDownloader is working on, handed to its progress and complete
    /// callbacks.
    /// </summary>
    public class DownloadEvent
    {
        public string fileURL;
        public string savePath;
        public string error;
        public long downloadedBytes;
        public long totalBytes;
        public int progress;
        public DownloadStatus status;
    }
}
