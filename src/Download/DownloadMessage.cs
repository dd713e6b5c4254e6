/*
 * Message types passed between the download worker and the poll: an empty base, a progress record,
 * and an error record with event name, URL and actions.
 */
using System;

namespace Download
{
    public class DownloadMessage
    {
    }

    public class DownloadProgressMessage : DownloadMessage
    {
        public int finishCount;
        public int tasksCount;
        public string taskName;
    }

    public class DownloadErrorMessage : DownloadMessage
    {
        public string eventType;
        public string umengErrorType;
        public string downloadUrl;
        public string title;
        public string content;
        public Action okAction;
        public Action cancelAction;
    }
}
