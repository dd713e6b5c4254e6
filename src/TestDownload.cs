/*
 * A Unity test screen that edits a download URL and, on the Download button, builds one
 * DownloadTask with a fixed hash, target path and size, then passes it to a single shared
 * DownloadManager with progress, completion and error callbacks. Update ticks Core.TimerHeap every
 * frame, and both the Stop button and OnDestroy stop the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TestDownload : MonoBehaviour
{
    Download.DownloadManager downloadMgr = new Download.DownloadManager();
    
    string fileToDownload = "http://testcdn.example:8000/Test_CDN/TV_video101.mp4";

    // Use this for initialization
    void Start()
    {
    }

    void OnGUI()
    {
        // OnGUI runs on each GUI pass, so the returned text is stored back to keep edits.
        fileToDownload = GUILayout.TextField(fileToDownload);

        if (GUILayout.Button("Download"))
        {
            int pos = Application.dataPath.LastIndexOf('/');
            // Drops the last path segment of dataPath: "/proj/Assets" gives "/proj/" and then
            // "/proj/testDownload/".
            string mediaDir = Application.dataPath.Substring(0, pos + 1) + "testDownload/";
            if (!System.IO.Directory.Exists(mediaDir))
            {
                System.IO.Directory.CreateDirectory(mediaDir);
            }
            List<Download.DownloadTask> downloadUrlList = new List<Download.DownloadTask>();
            Debug.Log("开始下载");

            Download.DownloadTask t = new Download.DownloadTask();
            t.Url = fileToDownload;
            t.SHA1 = "D9EFFFC928D1CB1B1A5BFFE1DA1A3CAAD0B9585C";
            t.FileName = mediaDir + "TV_video101.mp4";
            t.fileSize = 32178750;
            t.downloadErrorNeedToRetry = false;
            downloadUrlList.Add(t);

            Action<int, long, long> onUpdate = (arg1, arg2, arg3) =>
            {
                Debug.Log("下载中.." + arg1 + ", " + arg2 + "/" + arg3);
            };
            Action onComplete = () =>
            {
                Debug.Log("下载完成" + Time.frameCount);

                // The manager is stopped from inside its own completion callback.
                downloadMgr.StopDownload();
            };

            Action onError = () =>
                {
                    Debug.LogError("下载失败");
                };
            Debug.Log("start download:" + Time.frameCount);
            downloadMgr.StartDownload(downloadUrlList, onUpdate, onComplete, onError);


        }


        if (GUILayout.Button("Stop"))
        {
            Debug.Log("停止下载");
            downloadMgr.StopDownload();
        }
    }

    void Update()
    {
        Core.TimerHeap.Tick();
    }

    void OnDestroy()
    {
        downloadMgr.StopDownload();
    }
}
