/*
 * A test screen that starts and stops downloads through NewDownLoadManager. The progress callback
 * copies total size, received size and percent into fields that OnGUI shows as labels. TimerHeap
 * is ticked every frame, and the download is stopped when the object is destroyed.
 */
using Download;
using NewDownload;
using System;
using System.IO;
using UnityEngine;

public class TestNewDownload : MonoBehaviour
{

    string fileToDownload = "http://files.example:8000/UU/t/1.exe";
    private NewDownLoadManager downloadMgr = new NewDownLoadManager();
    private long downloadedBytes;
    private long totalBytes;
    private int progress;

    private void Start()
    {
        Debug.LogError("dddddd");
    }
    private void Update()
    {
        Core.TimerHeap.Tick();
    }

    void OnGUI()
    {
        fileToDownload = GUILayout.TextField(fileToDownload);
        if (GUILayout.Button("Download"))
        {
            // The save name is the last segment of the entered URL, joined to a fixed folder.
            string savePath = Path.Combine("F:/workspace/OceanClient_Android/y/0/y/", Path.GetFileName(fileToDownload));
            DownloadTask task = InitDownloadTask(savePath, fileToDownload);
            downloadMgr.StartDownload(task);
        }
        if (GUILayout.Button("Stop"))
        {
            downloadMgr.Stop();
        }
        GUILayout.Label("Total Bytes : " + totalBytes);
        GUILayout.Label("Downloaded Bytes : " + downloadedBytes);
        GUILayout.Label("Downloading Progress (%): " + progress);
    }
    void OnDestroy()
    {
        downloadMgr.Stop();
    }
    DownloadTask InitDownloadTask(string savePath, string url)
    {
        System.Action ba = () =>
        {
            Debug.LogError("ONGUI下载完成");
        };
        // The lambda's progress parameter hides the field of the same name, so the fields are
        // written through this. The order is percent, then total size, then received size.
        System.Action<int, long, long> ab = (progress, totalSize, receivedSize) =>
        {
            this.downloadedBytes = receivedSize;
            this.totalBytes = totalSize;
            this.progress = progress;
        };
        System.Action<Download.DownloadTask> serverCannelAction = (t) =>
        {
            Debug.LogError("服务器或网络中断" + t.Url);
        };
        System.Action<string> ErrorAction = (msg) =>
        {
            Debug.LogError("OnGUI 下载错误-->" + msg);
        };
        return new DownloadTask()
        {
            Url = url,
            FileName = savePath,
            ProgressAction = ab,
            FinishedAction = ba,
            ServerCannelAction = serverCannelAction,
            ErrorAction = ErrorAction
        };
    }

}
