/*
 * Collects the PathCreator children of fishMovePath and starts the task worker manager. Each
 * frame, every fish entity, keyed by UUID, copies its position and rotation from the task with the
 * same UUID. Entities without a task keep their last pose. The manager is released on destroy.
 */
using PathCreation;
using System.Collections.Generic;
using UnityEngine;

public class TestOceanFish : MonoBehaviour
{
    public Transform fishMovePath;

    private TaskWorkerManager taskWorkerManager = new TaskWorkerManager();

    private List<PathCreator> pathList = new List<PathCreator>();

    private Dictionary<uint, FishEntity> fishEntityList = new Dictionary<uint, FishEntity>();

    private void Start()
    {
        foreach (Transform trans in fishMovePath)
        {
            var path = trans.GetComponent<PathCreator>();
            if (path != null)
            {
                pathList.Add(path);
            }
        }

        taskWorkerManager.OnInit();
    }

    private void OnGUI()
    {

    }

    private void Update()
    {
        foreach (var item in fishEntityList)
        {
            // Task lookup is by the same uint key the entity is stored under.
            var task = taskWorkerManager.GetFishTaskByUUID(item.Key);
            if (task != null)
            {
                Transform fishTrans = item.Value.Transform;
                fishTrans.position = task.position;
                fishTrans.rotation = task.rotation;
            }
        }
    }

    private void OnDestroy()
    {
        taskWorkerManager.OnDestroy();
    }
}
