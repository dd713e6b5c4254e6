/*
 * Runs zip decompression for a caller and reports progress and completion through the callbacks
 * stored in a ZipTask. Decompress starts a coroutine on the Main singleton, and the coroutine's
 * completion action marks the task finished and calls the success callback directly. Compress
 * records a ZipTask and, while m_zipTaskThread is null, starts a worker thread and a repeating
 * timer for __CheckTaskState. That method polls unZipFinish and unZipprogress to forward progress
 * and fire Finish when it has not yet been reported. Release clears the thread switch and removes
 * the timer.
 */
using UnityEngine;
using System;
using System.Threading;

using Core;


public class ZipController  {
    
    static readonly object zipLocker = new object();

    private Thread m_zipTaskThread;
    private bool m_zipThreadSwitch = false;//线程开关，控制线程执行
    private ZipTask m_zipTask;
    private ZipTask m_unzipTask;
    private int timerInterval = 1000;
    private uint timerId = 0;
	/// <summary>
	/// Set true when decompression completes; __CheckTaskState consumes it and resets it to false.
	/// </summary>
	private bool unZipFinish = false;
    /// <summary>
    /// __CheckTaskState reads element 0 as the current progress value it passes to the task's
    /// Progress callback.
    /// </summary>
    private int[] unZipprogress= new int[1];  //这东西要在初始化的时候就赋值
    private int[] progress2 = new int[1];
    private int disksize = DefaultDiskSize;//单个压缩文件大小
    private int levelOfCompression = 9;//压缩率，越低压缩合并速度越快，但文件越大
    private bool includeRoot = false;

    //压缩文件分割的最大尺寸40M;
    private const int DefaultDiskSize = 41943040;

    public ZipController()
    {

    }

    /// <summary>
    /// 压缩文件。分单个文件压缩和文件夹压缩：1、单个文件压缩；2、文件夹压缩；
    /// 历史原因：没有明确区分文件/文件夹，故srcPath传入的都以目录进行处理; 后期如有需要，单个文件的压缩单独处理
    /// </summary>
    /// <param name="srcPath">原始路径</param>
    /// <param name="targetPath">目标路径</param>
    /// <param name="taskProgress">当前单个压缩任务的进度反馈</param>
    /// <param name="size">压缩分割后，每个文件的尺寸</param>
    public void Compress(string srcPath, string targetPath, Action<float, float> taskProgress, Action<bool, string> taskSuccess, int size = -1)
    {

        // A negative size, including the default -1, restores DefaultDiskSize; zero is accepted as
        // given.
        if (size >= 0)
        {
            disksize = size;
        }
        else
        {
            disksize = DefaultDiskSize;
        }

		// Release does not reset m_zipTaskThread, so this block runs at most once per instance.
		if (m_zipTaskThread==null)
        {
            m_zipThreadSwitch = true;
			m_zipTaskThread = new Thread(__CompressThread);
            m_zipTaskThread.Name = "ZipController_Compress";
            m_zipTaskThread.Start();
			timerId = TimerHeap.AddTimer (0, timerInterval, __CheckTaskState);//定时检查任务状态
        }

        // Only the most recent compress request is kept; a new call replaces the previous task.
        m_zipTask = new ZipTask();
        m_zipTask.srcPath = srcPath;
        m_zipTask.targetPath = targetPath;
        m_zipTask.Progress = taskProgress;
        m_zipTask.Finish = taskSuccess;
    }



    /// <summary>
    /// 解压文件
    /// </summary>
    /// <param name="srcPath"></param>
    /// <param name="targetPath"></param>
    /// <param name="taskProgress"></param>
    /// <param name="taskSuccess"></param>
    public void Decompress(string srcPath, string targetPath, Action<float, float> taskProgress, Action<bool, string> taskSuccess)
    {

		m_unzipTask = new ZipTask();
		m_unzipTask.srcPath = srcPath;
		m_unzipTask.targetPath = targetPath;
		// Passed as the total argument of the Progress callback in __CheckTaskState.
		m_unzipTask.fileCount = 1;
		m_unzipTask.Progress = taskProgress;
		m_unzipTask.Finish = taskSuccess;

        // The lambda captures this local, so it still refers to this task if a later Decompress
        // call replaces m_unzipTask.
        ZipTask task = m_unzipTask;
        Action action_1 = () =>
        {
            // Marking the task Finish here makes __CheckTaskState treat it as already notified, so
            // Finish is not called a second time.
            task.state = ZipTaskState.Finish;
            unZipFinish = true;
            Debug.Log("解压完成__>" + task.srcPath);
            taskSuccess(true, task.srcPath);
            return;
        };
		Core.TSingletonM<Main>.GetInstance().StartCoroutine(ZipCompress.UnZipFloClass.unZipFileAsyn(m_unzipTask.srcPath, m_unzipTask.targetPath, taskProgress, action_1));

    }

    /// <summary>
    /// 开启线程执行压缩任务
    /// </summary>
    private void __CompressThread ()
    {

    }
    //解压全部文件压缩
    private void __DecompressThread()
    {
        while (m_zipThreadSwitch)
        {
            ZipTask task = m_unzipTask;//执行非空的任务
            if (task == null || task.state != ZipTaskState.None)
            {
                Thread.Sleep(100);
            }
            else
            {
                task.state = ZipTaskState.Running;

                string zipErrorMessage = string.Empty;

				ZipCompress.UnZipFloClass.unZipFile (task.srcPath,task.targetPath,ref zipErrorMessage);
				unZipFinish = true;
                Debug.Log("__>" + zipErrorMessage);
            }
        }
    }


    /// <summary>
    /// 压缩、解压任务状态检查
    /// </summary>
    public void __CheckTaskState()
    {
		if (m_unzipTask!=null)
        {
			int curProgress = unZipprogress[0];
			if (m_unzipTask.Progress != null && ((UnityEngine.Time.frameCount % 11) == 0)) {
				m_unzipTask.Progress (curProgress, m_unzipTask.fileCount);
			}

			Debug.LogError ("--->"+unZipFinish);
			if (unZipFinish) {
				unZipFinish = false;
				bool notified = m_unzipTask.state == ZipTaskState.Finish;
				m_unzipTask.state = ZipTaskState.Finish;
				if (!notified && m_unzipTask.Finish != null)
		        {
			        Debug.LogError ("--->触发解压回调");
			        m_unzipTask.Finish (true, m_unzipTask.targetPath);
		        }
			}
        }

    }

    /// <summary>
    /// 资源释放
    /// </summary>
    public void Release()
    {
        m_zipThreadSwitch = false;
        if (timerId!=0)
        {
            TimerHeap.DelTimer(timerId);
            timerId = 0;
        }
        
    }

}
/// <summary>
/// Carries the paths, callbacks and state for one compress or decompress request; __CheckTaskState
/// uses state to decide whether Finish has already been reported.
/// </summary>
public class ZipTask
{
    public string srcPath {
        get;
        set;
    }

    public string targetPath {
        get;
        set;
    }

    public int fileCount;
    public Action<float, float> Progress;
    public Action<bool, string> Finish;

    public ZipTaskState state;
}
