// Stand-in for the game server's knowledge bottles, daily tasks and guide steps: each role's read cards, bottle progress, the day's tasks and the guide steps it has done.
using System.Collections.Generic;
using System.IO;
using CLIENT;
using ROLE;
using TASK;
using UnityEngine;

namespace ServerStandIn
{
    public class StandInTask
    {
        public int TaskId;
        public int Num;
        public int State;
    }

    public partial class StandInRole
    {
        public List<int> Bottles = new List<int>();
        public Dictionary<int, int> BottleProgress = new Dictionary<int, int>();
        public string BottleDay;
        public int BottleDayNum;
        public string TaskDay;
        public List<StandInTask> Tasks = new List<StandInTask>();
    }

    public partial class GameServer
    {
        /// <summary>ROLE.SaveBottle award types the client knows: stars; anything else is no award.</summary>
        public const int AwardStars = 0;
        public const int AwardNone = 2;
        public const int BottleStars = 1;
        public const int ErrTaskNotDone = 10010;

        /// <summary>Task states as the client reads them (UI.TaskState).</summary>
        public const int TaskUnderway = 0;
        public const int TaskComplete = 1;
        public const int TaskRewarded = 2;

        /// <summary>Task conditions the server sees happen: a topic's video watched, a bottle read, a creature visited.</summary>
        public const int ConditionTopic = 1;
        public const int ConditionCreature = 3;
        public const int ConditionBottle = 6;

        /// <summary>
        /// What the role has done that the client keeps only from the server: read cards, bottle
        /// progress and today's count, and the guide steps.
        /// </summary>
        private void SendRoleProgress(FrameConnection connection, StandInRole role)
        {
            AllBottle bottles = new AllBottle();
            foreach (int id in role.Bottles)
            {
                bottles.Id.Add((uint)id);
            }
            connection.Send((ushort)GAME_MSG_ID.NotifyUpdateBottle, bottles);
            AllBottleProgress progress = new AllBottleProgress();
            foreach (KeyValuePair<int, int> pair in role.BottleProgress)
            {
                progress.Progress.Add(new BottleProgress { Type = pair.Key, Index = pair.Value });
            }
            progress.DayNum = role.BottleDay == World.Today() ? role.BottleDayNum : 0;
            connection.Send((ushort)GAME_MSG_ID.NotifyBottleProgress, progress);
            NewGuidData guide = new NewGuidData();
            guide.Step.AddRange(role.GuideSteps);
            connection.Send((ushort)GAME_MSG_ID.NotifyNewGuidInfo, guide);
        }

        /// <summary>
        /// A card read for the first time gives stars; a card read before gives nothing again.
        /// </summary>
        private void SaveBottleCard(FrameConnection connection, StandInRole role, SaveBottle req)
        {
            SaveBottle res = new SaveBottle();
            res.BottleId = req.BottleId;
            res.RoleId = role.Surface.RoleId;
            res.AwardType = AwardNone;
            if (!role.Bottles.Contains((int)req.BottleId))
            {
                role.Bottles.Add((int)req.BottleId);
                if (role.BottleDay != World.Today())
                {
                    role.BottleDay = World.Today();
                    role.BottleDayNum = 0;
                }
                role.BottleDayNum++;
                role.Star += BottleStars;
                res.AwardType = AwardStars;
                res.AwardNum = BottleStars;
            }
            connection.Send((ushort)GAME_MSG_ID.ResSaveBottle, res);
            if (res.AwardType == AwardStars)
            {
                SendStar(connection, role);
                AddTaskProgress(connection, role, ConditionBottle);
            }
        }

        private void SaveBottleProgress(FrameConnection connection, StandInRole role, BottleProgress req)
        {
            role.BottleProgress[req.Type] = req.Index;
            connection.Send((ushort)GAME_MSG_ID.ResSaveBottleProgress, req);
        }

        /// <summary>
        /// Every step the role has done is kept; the reply names the steps saved.
        /// </summary>
        private void SaveGuide(FrameConnection connection, StandInRole role, NewGuidData req)
        {
            foreach (int step in req.Step)
            {
                if (!role.GuideSteps.Contains(step))
                {
                    role.GuideSteps.Add(step);
                }
            }
            connection.Send((ushort)GAME_MSG_ID.ResSaveNewGuid, req);
        }

        /// <summary>
        /// The game's Task table, in its own order (loaded on first use).
        /// </summary>
        private static List<TaskBean> TaskRows()
        {
            lock (TaskMgr.instance)
            {
                if (TaskMgr.instance.idDataDic.Count == 0)
                {
                    TaskMgr.instance.LoadDataFile(Path.Combine(Application.streamingAssetsPath, "OceanGame", "CopyFiles", "DataConfig") + "/", null);
                }
                List<TaskBean> rows = new List<TaskBean>();
                foreach (object row in TaskMgr.instance.idDataDic.Values)
                {
                    rows.Add((TaskBean)row);
                }
                return rows;
            }
        }

        private static TaskBean TaskRow(int taskId)
        {
            return TaskRows().Find(row => row.TaskId == taskId);
        }

        /// <summary>
        /// The role's tasks of today, the table's tasks in id order; a new day starts them again.
        /// </summary>
        private static List<StandInTask> DayTasks(StandInRole role)
        {
            if (role.TaskDay != World.Today())
            {
                role.TaskDay = World.Today();
                role.Tasks = new List<StandInTask>();
                foreach (TaskBean row in TaskRows())
                {
                    role.Tasks.Add(new StandInTask { TaskId = row.TaskId, State = TaskUnderway });
                }
            }
            return role.Tasks;
        }

        private static TaskInfo Info(StandInTask task)
        {
            return new TaskInfo { TaskId = task.TaskId, Num = task.Num, State = task.State };
        }

        /// <summary>
        /// The ocean maps are 10001-10005: entering one brings the day's tasks.
        /// </summary>
        private void EnterOcean(FrameConnection connection, StandInRole role, int sceneId)
        {
            if (sceneId / 10000 != 1)
            {
                return;
            }
            AllTasks all = new AllTasks();
            foreach (StandInTask task in DayTasks(role))
            {
                all.Task.Add(Info(task));
            }
            connection.Send((ushort)GAME_MSG_ID.NotifyEveryDayAllTasks, all);
        }

        private void AddTaskProgress(FrameConnection connection, StandInRole role, int condition)
        {
            foreach (StandInTask task in DayTasks(role))
            {
                TaskBean row = TaskRow(task.TaskId);
                if (row.Taskcondition != condition || task.State != TaskUnderway)
                {
                    continue;
                }
                task.Num++;
                if (task.Num >= row.FinishNum)
                {
                    task.State = TaskComplete;
                }
                connection.Send((ushort)GAME_MSG_ID.NotifyEveryDayOneTask, Info(task));
            }
        }

        /// <summary>
        /// A complete task's stars go to the role once; the new total comes before the reply.
        /// </summary>
        private void TaskReward(FrameConnection connection, StandInRole role, int taskId)
        {
            ResTaskReward res = new ResTaskReward();
            res.TaskId = taskId;
            StandInTask task = DayTasks(role).Find(t => t.TaskId == taskId);
            if (task == null || task.State != TaskComplete)
            {
                res.Ret = ErrTaskNotDone;
            }
            else
            {
                task.State = TaskRewarded;
                role.Star += TaskRow(taskId).RewardNum;
                SendStar(connection, role);
            }
            connection.Send((ushort)GAME_MSG_ID.ResGetEveryDayReward, res);
        }
    }
}
