/*
 * Describes one file copy for FileCopyManager: the source Url, the target FileName, a state the
 * manager reads and sets, and optional callbacks for success or error.
 */
using System;
using UnityEngine;
using XLua;

namespace Download
{
    public class FileCopyTask
    {
        public FileCopyTask()
        {
        }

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

        public Action FinishedAction { get; set; } //下载完成的回调
        public Action<string> ErrorAction { get; set; } //下载出错的回调
        /// <summary>
        /// Set to Running, Finish or Fail by FileCopyManager. Any other state makes the task
        /// eligible to start.
        /// </summary>
        public TaskState state;


        public void OnFinished()
        {
            if (FinishedAction != null)
            {
                FinishedAction();
            }
        }

        public void OnError(string error)
        {
            if (ErrorAction != null)
            {
                ErrorAction(error);
            }
        }
    }
}
