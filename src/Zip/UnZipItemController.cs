/*
 * Queues unzip requests and runs them one after another through pooled UnZipItem instances.
 * AddUnZipTask records a request in the waiting list and calls UpdateWaitList, which moves the
 * first waiting request into a configured UnZipItem and runs it. Because UnZipFile runs
 * synchronously and its result delegate calls UpdateWaitList again, one AddUnZipTask call can
 * drain the whole queue through nested calls before it returns. Init must run before AddUnZipTask,
 * and again after Release, since the lists and pools start null.
 */
using System.Collections.Generic;
using Core;

namespace Zip
{
    public class UnZipItemController : TSingleton<UnZipItemController>
    {
        private List<UnZipTaskData>        m_WaitUnZipList;
        private List<UnZipItem>            m_RunUnZipList;
        /// <summary>
        /// Limit checked in UpdateWaitList; a new item starts only while the running list holds no
        /// more than this many items.
        /// </summary>
        private int                        m_RunCount = 1;

        private SimpleObjectPoll<UnZipTaskData> m_UnZipTaskDataPoll;
        private SimpleObjectPoll<UnZipItem>     m_UnZipItemPoll;

        public void Init()
        {
            if (m_WaitUnZipList == null) m_WaitUnZipList = new List<UnZipTaskData>();
            if (m_RunUnZipList == null) m_RunUnZipList = new List<UnZipItem>();

            if (m_UnZipTaskDataPoll == null) m_UnZipTaskDataPoll = new SimpleObjectPoll<UnZipTaskData>();
            if (m_UnZipItemPoll == null) m_UnZipItemPoll = new SimpleObjectPoll<UnZipItem>();
        }

        public void AddUnZipTask(string filePath, string outPutPath, OnUnZipComplete onUnZipComplete = null)
        {
            // The duplicate check looks only at requests still waiting, matched on both paths; a
            // repeat is dropped without invoking its callback.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(outPutPath) || m_WaitUnZipList.Exists(x => x.filePath.Equals(filePath) && x.outPutPath.Equals(outPutPath))) return;

            var unZipTaskData = m_UnZipTaskDataPoll.GetNode();
            unZipTaskData.filePath = filePath;
            unZipTaskData.outPutPath = outPutPath;
            unZipTaskData.onUnZipComplete = onUnZipComplete;
            m_WaitUnZipList.Add(unZipTaskData);

            UpdateWaitList();
        }

        public void RemoveUnZipTask(string filePath, string outPutPath)
        {
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(outPutPath)) return;

            // Only waiting requests can be removed; one already started keeps running.
            var index = m_WaitUnZipList.FindIndex(x => x.filePath.Equals(filePath) && x.outPutPath.Equals(outPutPath));
            if (index > -1)
                m_WaitUnZipList.RemoveAt(index);
        }

        public void Release()
        {
            if (m_WaitUnZipList != null)
            {
                m_WaitUnZipList.Clear();
                m_WaitUnZipList = null;
            }

            if (m_RunUnZipList != null)
            {
                m_RunUnZipList.Clear();
                m_RunUnZipList = null;
            }

            if (m_UnZipTaskDataPoll != null)
            {
                m_UnZipTaskDataPoll.Release();
                m_UnZipTaskDataPoll = null;
            }

            if (m_UnZipItemPoll != null)
            {
                m_UnZipItemPoll.Release();
                m_UnZipItemPoll = null;
            }
        }

        private void UpdateWaitList()
        {
            if (m_WaitUnZipList.Count <= 0 || m_RunUnZipList.Count > m_RunCount) return;

            var unZipTaskData = m_WaitUnZipList[0];
            m_WaitUnZipList.RemoveAt(0);
            m_UnZipTaskDataPoll.RecoveryNode(unZipTaskData);

            var unZipItem = m_UnZipItemPoll.GetNode();
            // No password is passed, so pooled items extract without one.
            unZipItem.SetData(unZipTaskData.filePath, unZipTaskData.outPutPath);
            unZipItem.onUnZipSuccess = OnUnZipSuccess;
            unZipItem.onUnZipFail = OnUnZipFail;
            // The caller's callback travels on the item so the result handlers can invoke it with
            // the item's paths.
            unZipItem.onUnZipComplete = unZipTaskData.onUnZipComplete;
            m_RunUnZipList.Add(unZipItem);

            unZipItem.UnZipFile();
        }

        private void OnUnZipSuccess(UnZipItem unZipItem)
        {
            // The caller hears the result while filePath and outPutPath still hold this task's
            // values, before Clear empties them and the item goes back through RecoveryNode.
            if (unZipItem.onUnZipComplete != null) unZipItem.onUnZipComplete(true, unZipItem.filePath, unZipItem.outPutPath);
            m_RunUnZipList.Remove(unZipItem);
            unZipItem.Clear();
            m_UnZipItemPoll.RecoveryNode(unZipItem);

            UpdateWaitList();
        }

        private void OnUnZipFail(UnZipItem unZipItem)
        {
            if (unZipItem.onUnZipComplete != null) unZipItem.onUnZipComplete(false, unZipItem.filePath, unZipItem.outPutPath);
            m_RunUnZipList.Remove(unZipItem);
            unZipItem.Clear();
            m_UnZipItemPoll.RecoveryNode(unZipItem);

            UpdateWaitList();
        }
    }
}
