/*
 * Tracks the daily task group from the game server: task ids in server order, plus a state and a
 * progress count per id. The all-tasks message replaces all three collections. The one-task
 * message updates only ids already known, and a successful reward response marks its task as
 * claimed. Each change raises a task event for the UI. The current task is the first whose reward
 * has not been taken; once every reward is taken it is the last task.
 */
using System;
using System.Collections.Generic;
using CLIENT;
using Core;
using Core.Network;
using ExcelParser;
using TASK;
using UI;

namespace proxy
{
    /// <summary>
    /// Today's task group (310 all, 309 one), in server order; the current task is the first
    /// whose reward is not yet taken. Rewards are claimed with 311/312.
    /// </summary>
    public class TaskProxy : ProxyBase
    {
        /// <summary>
        /// Keyed by the same ids as m_taskIdList; OnAllTasks fills both together.
        /// </summary>
        public Dictionary<int, TaskState> TaskStateDic1 = new Dictionary<int, TaskState>();
        public bool showTaskGuide;
        /// <summary>
        /// Server order; every index-based lookup uses this list.
        /// </summary>
        private List<int> m_taskIdList = new List<int>();
        /// <summary>
        /// Progress count per task id.
        /// </summary>
        private Dictionary<int, int> m_taskNumDic = new Dictionary<int, int>();

        public int CurTaskId
        {
            // Is 0 when there are no tasks.
            get { return m_taskIdList.Count > 0 ? m_taskIdList[GetCurTaskIndex()] : 0; }
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyEveryDayAllTasks).ToString(), OnAllTasks);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyEveryDayOneTask).ToString(), OnOneTask);
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetEveryDayReward).ToString(), OnRewardResponse);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyEveryDayAllTasks).ToString(), OnAllTasks);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifyEveryDayOneTask).ToString(), OnOneTask);
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.ResGetEveryDayReward).ToString(), OnRewardResponse);
        }

        public bool IsAllComplete()
        {
            // An empty group counts as all complete.
            foreach (TaskState state in TaskStateDic1.Values)
            {
                if (state != TaskState.ReceivedAward)
                {
                    return false;
                }
            }
            return true;
        }

        public int GetCurTaskIndex()
        {
            for (int i = 0; i < m_taskIdList.Count; i++)
            {
                // Each id in the list has a state, because OnAllTasks adds both at once.
                if (TaskStateDic1[m_taskIdList[i]] != TaskState.ReceivedAward)
                {
                    return i;
                }
            }
            // When all rewards are claimed this is the last index, e.g. 2 for three tasks; with no
            // tasks it is 0.
            return Math.Max(m_taskIdList.Count - 1, 0);
        }

        public int GetCurTaskState()
        {
            // With no tasks, index 0 maps to id 0, which has no entry, so the default TaskState is
            // returned.
            return (int)GetTaskStateByIndex(GetCurTaskIndex());
        }

        public int GetCurTaskConditionId()
        {
            return GetTaskConditionIdByTaskId(CurTaskId);
        }

        public int GetTaskConditionIdByTaskId(int taskId)
        {
            TaskBean bean = DataMgrBase<TaskMgr>.instance.GetDataById(taskId);
            // Is 0 when the task table has no row for the id.
            return bean != null ? bean.Taskcondition : 0;
        }

        public int GetTaskTotalNumBuyId(int taskId)
        {
            TaskBean bean = DataMgrBase<TaskMgr>.instance.GetDataById(taskId);
            return bean != null ? bean.FinishNum : 0;
        }

        public int GetTaskCompleteNumByTaskId(int taskId)
        {
            int num;
            m_taskNumDic.TryGetValue(taskId, out num);
            // Unknown ids give 0.
            return num;
        }

        public int GetTaskGroupNum()
        {
            return m_taskIdList.Count;
        }

        public int GetTaskGroupCompleteNum()
        {
            int count = 0;
            foreach (TaskState state in TaskStateDic1.Values)
            {
                // Every state except Underway counts as complete, including ReceivedAward.
                if (state != TaskState.Underway)
                {
                    count++;
                }
            }
            return count;
        }

        public bool GetTaskIsCompleteByIndex(int index)
        {
            return GetTaskStateByIndex(index) == TaskState.Complete;
        }

        public int GetTaskIdByIndex(int index)
        {
            // Out-of-range indexes map to id 0.
            return index >= 0 && index < m_taskIdList.Count ? m_taskIdList[index] : 0;
        }

        public int GetTaskIndexByTaskId(int taskId)
        {
            // Is -1 when the id is not in the group.
            return m_taskIdList.IndexOf(taskId);
        }

        public TaskState GetTaskStateByIndex(int index)
        {
            TaskState state;
            TaskStateDic1.TryGetValue(GetTaskIdByIndex(index), out state);
            // Ids with no entry give the default TaskState.
            return state;
        }

        public void ReqGetEveryDayReward(int taskId)
        {
            ReqTaskReward msg = new ReqTaskReward();
            msg.TaskId = taskId;
            __SendGame(GAME_MSG_ID.ReqGetEveryDayReward, msg);
        }

        public void ReqVisitBiology()
        {
            __SendGame(GAME_MSG_ID.ReqVisitBiology, null);
        }

        public void ReqWatchVideo()
        {
            __SendGame(GAME_MSG_ID.ReqWatchVideo, null);
        }

        private void OnAllTasks(MessagePackage mp)
        {
            AllTasks msg = AllTasks.Parser.ParseFrom(mp.body);
            // All three collections are cleared, so tasks missing from the new list drop out.
            m_taskIdList.Clear();
            TaskStateDic1.Clear();
            m_taskNumDic.Clear();
            foreach (TaskInfo info in msg.Task)
            {
                // A repeated id would be listed twice but keep only its last state and count.
                m_taskIdList.Add(info.TaskId);
                TaskStateDic1[info.TaskId] = (TaskState)info.State;
                m_taskNumDic[info.TaskId] = info.Num;
            }
            EventDispatcher.TriggerEvent(TaskEventType.TaskAllUpdate);
        }

        private void OnOneTask(MessagePackage mp)
        {
            TaskInfo info = TaskInfo.Parser.ParseFrom(mp.body);
            // Ids outside the last full list are ignored, with no event.
            if (!TaskStateDic1.ContainsKey(info.TaskId))
            {
                return;
            }
            TaskStateDic1[info.TaskId] = (TaskState)info.State;
            m_taskNumDic[info.TaskId] = info.Num;
            EventDispatcher.TriggerEvent<int>(TaskEventType.TaskOneUpdate, info.TaskId);
        }

        private void OnRewardResponse(MessagePackage mp)
        {
            ResTaskReward msg = ResTaskReward.Parser.ParseFrom(mp.body);
            // A nonzero Ret or an unknown id leaves everything unchanged and raises no event.
            if (msg.Ret != 0 || !TaskStateDic1.ContainsKey(msg.TaskId))
            {
                return;
            }
            // The task is marked as claimed locally on success, without waiting for a one-task
            // message.
            TaskStateDic1[msg.TaskId] = TaskState.ReceivedAward;
            EventDispatcher.TriggerEvent<int>(TaskEventType.TaskReward, msg.TaskId);
        }

        private void __SendGame(GAME_MSG_ID id, Google.Protobuf.IMessage message)
        {
            MessagePackage mp = GetMessagePackage((ushort)id, message);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mp);
        }
    }
}
