/*
 * Unity test component that sets up ZipManager when it wakes and releases it when destroyed. In
 * between, its public Zip and UnZip methods can start a compress or extract and pass callbacks
 * that log the result flag and both paths.
 */
using UnityEngine;
using UnityEngine.UI;
using Zip;

public class TestZip :MonoBehaviour
{
    void Awake()
    {
        // Init runs in Awake so ZipManager is ready before any Zip or UnZip call, and OnDestroy
        // pairs it with Release.
        ZipManager.Init ();
    }
    public void Zip()
    {
         // Streaming-assets folder passed to ZipManager.Zip as the source to compress.
         string path = Application.streamingAssetsPath + "/XLua/res/Audio_AB";
        string zipPath = string.Empty;
        ZipManager.Zip(path, zipPath, OnZipComplete);
    }

    public void UnZip(){
         string content = string.Empty;
        string savePath = string.Empty;
        ZipManager.UnZip(content, savePath, OnUnZipComplete);
    }
    
    /// <summary>
    /// 压缩完成后的回调
    /// </summary>
    public void OnZipComplete(bool value, string filePath, string outPutPath)
    {
		// Callback signature expected by ZipManager: a success flag, the input path and the output
		// path.
		Debug.Log(string.Format("OnZipComplete value = {0};filePath = {1};outPutPath = {2};", value, filePath, outPutPath));
    }
    /// <summary>
    /// 解压完成后的回调
    /// </summary>
    public void OnUnZipComplete(bool value, string filePath, string outPutPath)
    {
		Debug.Log(string.Format("OnUnZipComplete value = {0};filePath = {1};outPutPath = {2};", value, filePath, outPutPath));
    }
    void OnDestroy()
    {
        ZipManager.Release();
    }
}
