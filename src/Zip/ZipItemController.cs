/*
 * Queues zip requests and runs them one after another through pooled ZipItem instances. AddZipTask
 * appends a ZipTaskData to the waiting list and calls UpdateWaitList, which hands the first
 * waiting request to a ZipItem and calls GenerateZip. Because GenerateZip runs synchronously and
 * its result delegate calls UpdateWaitList again, one AddZipTask call can empty the queue before
 * returning. Init must precede AddZipTask, and be repeated after Release, since the lists and
 * pools start null.
 */
using System.Collections.Generic;
using Core;

namespace Zip
{
    public class ZipItemController : TSingleton<ZipItemController>
    {
        private List<ZipTaskData>        m_WaitZipList;
        private List<ZipItem>            m_RunZipList;
        private int                        m_RunCount = 1;

        private SimpleObjectPoll<ZipTaskData> m_ZipTaskDataPoll;
        private SimpleObjectPoll<ZipItem>     m_ZipItemPoll;

        /// <summary>
        /// Exposes the limit UpdateWaitList compares against; nothing here changes it from 1.
        /// </summary>
        public int runCount
        {
            get { return m_RunCount; }
        }

        public void Init()
        {
            if (m_WaitZipList == null) m_WaitZipList = new List<ZipTaskData>();
            if (m_RunZipList == null) m_RunZipList = new List<ZipItem>();

            if (m_ZipTaskDataPoll == null) m_ZipTaskDataPoll = new SimpleObjectPoll<ZipTaskData>();
            if (m_ZipItemPoll == null) m_ZipItemPoll = new SimpleObjectPoll<ZipItem>();
        }

        public void AddZipTask(string filePath, string outPutPath, OnZipComplete onZipComplete = null)
        {
            // Requests matching a waiting one on both paths are dropped without a callback;
            // running requests are not checked.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(outPutPath) || m_WaitZipList.Exists(x => x.filePath.Equals(filePath) && x.outPutPath.Equals(outPutPath))) return;

            var zipTaskData = m_ZipTaskDataPoll.GetNode();
            zipTaskData.filePath    = filePath;
            zipTaskData.outPutPath  = outPutPath;
            zipTaskData.onZipComplete = onZipComplete;
            m_WaitZipList.Add(zipTaskData);

            UpdateWaitList();
        }

        public void RemoveZipTask(string filePath, string outPutPath)
        {
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(outPutPath)) return;

            // Only requests still waiting can be removed; a started one runs to its end.
            var index = m_WaitZipList.FindIndex(x => x.filePath.Equals(filePath) && x.outPutPath.Equals(outPutPath));
            if (index > -1)
                m_WaitZipList.RemoveAt(index);
        }

        public void Release()
        {
            if (m_WaitZipList != null)
            {
                m_WaitZipList.Clear();
                m_WaitZipList = null;
            }

            if (m_RunZipList != null)
            {
                m_RunZipList.Clear();
                m_RunZipList = null;
            }

            if (m_ZipTaskDataPoll != null)
            {
                m_ZipTaskDataPoll.Release();
                m_ZipTaskDataPoll = null;
            }

            if (m_ZipItemPoll != null)
            {
                m_ZipItemPoll.Release();
                m_ZipItemPoll = null;
            }
        }

        private void UpdateWaitList()
        {
            // A request starts only while the running list holds at most m_RunCount items, counted
            // before the new one is added.
            if (m_WaitZipList.Count <= 0 || m_RunZipList.Count > m_RunCount) return;

            var zipTaskData = m_WaitZipList[0];
            m_WaitZipList.RemoveAt(0);
            m_ZipTaskDataPoll.RecoveryNode(zipTaskData);

            var zipItem = m_ZipItemPoll.GetNode();
            // Zip level and password keep SetData's defaults, 6 and null.
            zipItem.SetData(zipTaskData.filePath, zipTaskData.outPutPath);
            zipItem.onZipSuccess = OnZipSuccess;
            zipItem.onZipFail = OnZipFail;
            zipItem.onZipComplete = zipTaskData.onZipComplete;
            m_RunZipList.Add(zipItem);

            zipItem.GenerateZip();
        }

        private void OnZipSuccess(ZipItem zipItem)
        {
            // The caller's callback gets the result and both paths before Clear empties them and
            // the item goes back to its pool.
            if (zipItem.onZipComplete != null) zipItem.onZipComplete(true, zipItem.filePath, zipItem.outPutPath);
            m_RunZipList.Remove(zipItem);
            zipItem.Clear();
            m_ZipItemPoll.RecoveryNode(zipItem);

            UpdateWaitList();
        }

        private void OnZipFail(ZipItem zipItem)
        {
            if (zipItem.onZipComplete != null) zipItem.onZipComplete(false, zipItem.filePath, zipItem.outPutPath);
            m_RunZipList.Remove(zipItem);
            zipItem.Clear();
            m_ZipItemPoll.RecoveryNode(zipItem);

            UpdateWaitList();
        }
    }
}
