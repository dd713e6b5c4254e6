/*
 * Info and Error write each message to the Unity console and also append it, with a timestamp and
 * a level, to a file opened on first use. AutoFlush writes every line at once, so the file stays
 * current even if the game stops without calling Release.
 */
using System;
using System.IO;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Game log: each line goes to the console and to log.txt under the persistent data path,
    /// which Release closes when the game ends.
    /// </summary>
    public static class LoggerHelper
    {
        private static StreamWriter m_writer;

        private static void __Write(string level, string message)
        {
            // The file opens in append mode, so lines from earlier runs are kept. After Release,
            // the next log call opens the file again.
            if (m_writer == null)
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                m_writer = new StreamWriter(Path.Combine(Application.persistentDataPath, "log.txt"), true);
                m_writer.AutoFlush = true;
            }
            m_writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message);
        }

        public static void Info(string message)
        {
            Debug.Log(message);
            __Write("INFO", message);
        }

        public static void Error(string message, bool isShowStack = false)
        {
            if (isShowStack)
            {
                // Environment.StackTrace is captured here, so the trace includes this Error call.
                message += "\n" + Environment.StackTrace;
            }
            Debug.LogError(message);
            __Write("ERROR", message);
        }

        public static void Release()
        {
            if (m_writer != null)
            {
                m_writer.Dispose();
                m_writer = null;
            }
        }
    }
}
