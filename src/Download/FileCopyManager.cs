/*
 * Copies a batch of files by reading each task's Url with UnityWebRequest and writing the bytes to
 * the task's FileName. It runs at most as many requests at once as there are processor cores, and
 * each runs as a coroutine on the Main instance. When a request finishes, its slot is freed and
 * __CheckCopy is called again to start the next pending task. A progress callback gets the
 * finished count, the total and the short file name. The finish callback runs once the tasks have
 * all settled as finished or failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using XLua;

namespace Download
{
    public class FileCopyManager:Core.TSingleton<FileCopyManager>
    {
        /// <summary>
        /// Replaced as a whole by StartCopy. Task state inside it decides which entries __CheckCopy
        /// still has to start.
        /// </summary>
        private List<FileCopyTask> tasks = new List<FileCopyTask>();

        /// <summary>
        /// Receives the finished count, the total task count and the name after the last slash.
        /// </summary>
        private Action<int, int, string> tasksProgress;//进度变化

        private Action tasksFinish;

        /// <summary>
        /// Number of coroutines now in flight. It is raised when a copy starts and lowered on
        /// success or failure.
        /// </summary>
        private int curCopyCount = 0;

        /// <summary>
        /// Concurrency cap; on an 8-core machine up to 8 copies run at once.
        /// </summary>
        int MAX_COPY_COUNT = Environment.ProcessorCount;
        /// <summary>
        /// Stores the list and callbacks, then starts as many copies as the cap allows. An empty
        /// list reaches the finish check at once, so the finish callback runs immediately.
        /// </summary>
        public void StartCopy(List<FileCopyTask> tasksList, Action<int, int,string> progressCallback, Action finishCallback )
        {
            tasks = tasksList;
            tasksProgress = progressCallback;
            tasksFinish = finishCallback;
            __CheckCopy();
        }

        private void __CheckCopy()
        {
            // Walks the whole list each time and stops early once every slot is taken.
            foreach (var subTask in tasks)
            {
                if (curCopyCount >= MAX_COPY_COUNT)
                {
                    return;
                }
                // Tasks already running, finished or failed are skipped, so a repeated call never starts
                // the same file twice.
                if (subTask.state == TaskState.Finish ||
                    subTask.state == TaskState.Running ||
                    subTask.state == TaskState.Fail)
                {
                    continue;
                }
                else
                {
                    curCopyCount += 1;
                    subTask.state = TaskState.Running;

                    string dir = Path.GetDirectoryName(subTask.FileName);
                    if (dir != null && !Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    Debug.Log(Time.frameCount+"开始拷贝--" + subTask.FileName);
                    Main.GetInstance().StartCoroutine(__LoadFile(subTask));
                }
            }

            // Failed tasks count as done here, so a batch with failures still reaches the finish
            // callback.
            int finishCount = tasks.Count(t => t.state == TaskState.Finish || t.state == TaskState.Fail);
            if(finishCount >= tasks.Count){
                if (tasksFinish != null)
                {
                    tasksFinish();
                }
            }
        }

        /// <summary>
        /// On failure it marks the task Fail, reports the error, frees the slot and rechecks the
        /// queue. The write happens only after the request returns.
        /// </summary>
        public IEnumerator __LoadFile(FileCopyTask task)
        {
            UnityWebRequest req = UnityWebRequest.Get(task.Url);
            yield return req.SendWebRequest();
            if (req.isHttpError || req.isNetworkError)
            {
                Debug.LogError(req.error + " URL->" + task.Url);
                task.state = TaskState.Fail;
                task.OnError(req.error);
                curCopyCount -= 1;
                __CheckCopy();
                yield break;
            }
            // Only a request that completed without an HTTP or network error reaches the write.
            if (req.isDone)
            {

                var dir = Path.GetDirectoryName(task.FileName);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllBytes(task.FileName, req.downloadHandler.data);
                task.state = TaskState.Finish;
                task.OnFinished();
                // Only successes count here, so the progress callback reports files actually
                // written.
                int finishCount = tasks.Count(t => t.state == TaskState.Finish);
                if (tasksProgress != null){
                    // For "a/b/c.ab" this gives "c.ab". With no slash, LastIndexOf returns -1 and
                    // the whole name is kept.
                    var fileName = task.FileName.Substring(task.FileName.LastIndexOf("/") + 1);
                    tasksProgress(finishCount, tasks.Count, fileName);
                }

                curCopyCount -= 1;
                if (finishCount >= tasks.Count)
                {
                    if (tasksFinish != null)
                    {
                        tasksFinish();
                    }
                }
                else
                {
                    // The slot is freed first; when more work remains the next waiting task starts,
                    // and on the last file the finish callback runs instead.
                    __CheckCopy();
                }



            }
        }
    }
}
