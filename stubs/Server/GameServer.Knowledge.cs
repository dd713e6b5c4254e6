// Stand-in for the game server's knowledge bottles, daily tasks and guide steps: each role's read cards, bottle progress, the day's tasks and the guide steps it has done.
using System;
using System.Collections.Generic;
using CLIENT;
using ROLE;
using TASK;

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

        /// <summary>The day's task group: task id, condition, times needed, stars (as in Task.txt).</summary>
        private static readonly int[][] s_dayTasks =
        {
            new[] { 1, ConditionTopic, 1, 5 },
            new[] { 2, ConditionBottle, 1, 10 },
            new[] { 3, ConditionCreature, 1, 5 },
        };

        private static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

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
            progress.DayNum = role.BottleDay == Today() ? role.BottleDayNum : 0;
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
                if (role.BottleDay != Today())
                {
                    role.BottleDay = Today();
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
                connection.Send((ushort)GAME_MSG_ID.NotifyRaceStar, new RaceStar { Star = (ulong)role.Star });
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
        /// The role's tasks of today; a new day starts the group again.
        /// </summary>
        private static List<StandInTask> DayTasks(StandInRole role)
        {
            if (role.TaskDay != Today())
            {
                role.TaskDay = Today();
                role.Tasks = new List<StandInTask>();
                foreach (int[] task in s_dayTasks)
                {
                    role.Tasks.Add(new StandInTask { TaskId = task[0], State = TaskUnderway });
                }
            }
            return role.Tasks;
        }

        private static int[] TaskDef(int taskId)
        {
            return Array.Find(s_dayTasks, task => task[0] == taskId);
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
                int[] def = TaskDef(task.TaskId);
                if (def[1] != condition || task.State != TaskUnderway)
                {
                    continue;
                }
                task.Num++;
                if (task.Num >= def[2])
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
                role.Star += TaskDef(taskId)[3];
                connection.Send((ushort)GAME_MSG_ID.NotifyRaceStar, new RaceStar { Star = (ulong)role.Star });
            }
            connection.Send((ushort)GAME_MSG_ID.ResGetEveryDayReward, res);
        }
    }
}
