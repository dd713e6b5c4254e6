/*
 * Runs fish movement on a background thread. AddFishEntity builds one FishMoveTask per UUID, posed
 * at the start of its path. The worker loop steps every task whose needMoving flag is set, holding
 * a shared static lock. RunFishTask and StopFishTask toggle that flag, and the getters return
 * tasks or filtered lists. OnDestroy clears and nulls the list, then aborts the thread.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class TaskWorkerManager
{
    /// <summary>
    /// Static, so OnInit starts a worker only while no thread is stored, even across instances.
    /// </summary>
    static Thread m_threadCalc;
    private readonly static object m_locker = new object();
    private const int SleepTime = 20;
    private List<FishMoveTask> fishTasks = new List<FishMoveTask>();
    /// <summary>
    /// Matches the 20 ms pause, so speed is roughly path units per second; the loop's own work time
    /// adds to each pause.
    /// </summary>
    private float moveDeltaTime = 0.02f;

    public void OnInit()
    {
        if (m_threadCalc == null)
        {
            m_threadCalc = new Thread(__CalculationLoop);
            m_threadCalc.Start();
        }
    }

    public void AddFishEntity(FishEntity en)
    {
        // A repeated UUID is ignored and the first task is kept.
        FishMoveTask task = fishTasks.Find(e => e.uuid == en.UUID);
        if (task != null)
        {
            return;
        }
        FishMoveTask fMoveTask = new FishMoveTask();
        fMoveTask.uuid = en.UUID;
        fMoveTask.speed = en.Speed;
        fMoveTask.path = en.Path;
        // Posed at distance 0 so the task has a valid position and rotation before its first step.
        fMoveTask.position = fMoveTask.path.GetPointAtDistance(0, PathCreation.EndOfPathInstruction.Loop);
        fMoveTask.rotation = fMoveTask.path.GetRotationAtDistance(0, PathCreation.EndOfPathInstruction.Loop);
        lock (m_locker)
        {
            fishTasks.Add(fMoveTask);
        }
    }

    public FishMoveTask GetFishTaskByUUID(uint uuid)
    {
        FishMoveTask task = fishTasks.Find(e => e.uuid == uuid);
        return task;
    }

    public List<FishMoveTask> GetAllMovingFishTask()
    {
        return fishTasks.FindAll(x => x.needMoving == true);
    }

    public List<FishMoveTask> GetAllStopMovingFishTask()
    {
        return fishTasks.FindAll(x => x.needMoving == false);
    }

    public void RunFishTask(uint uuid)
    {
        FishMoveTask task = GetFishTaskByUUID(uuid);
        if (task != null)
        {
            task.needMoving = true;
        }
    }

    public void StopFishTask(uint uuid)
    {
        FishMoveTask task = GetFishTaskByUUID(uuid);
        if (task != null)
        {
            task.needMoving = false;
        }
    }

    public void OnDestroy()
    {
        lock (m_locker)
        {
            fishTasks.Clear();
            fishTasks = null;
        }
        if(m_threadCalc != null)
        {
            m_threadCalc.Abort();
            m_threadCalc = null;
        }
        
    }

    private void __CalculationLoop()
    {
        while(true)
        {
            // Read into a local once per pass; once OnDestroy has nulled the field, the loop waits
            // 100 ms and checks again.
            List<FishMoveTask> tasks = fishTasks;
            if (tasks == null)
            {
                Thread.Sleep(100);
                continue;
            }
            lock (m_locker)
            {
                for (int i = 0; i < tasks.Count; i++)
                {
                    FishMoveTask task = tasks[i];
                    if (task.needMoving)
                    {
                        task.OnMove(moveDeltaTime);
                    }
                }
            }
            
            Thread.Sleep(SleepTime);
        }
    }
}
