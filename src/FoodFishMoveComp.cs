/*
 * Makes an object wander. Start seeds a random generator from a new Guid and builds five waypoints
 * ahead of the spawn point. Update swims forward at one unit per second while turning toward the
 * current waypoint, and picks another once within 0.2 units.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Core;

public class FoodFishMoveComp : MonoBehaviour
{
    float x = 10f;
    float y;
    float z;
    float totalTime;
    System.Random random;
    List<Vector3> plist;
    Vector3 targetPos;
    private void Start()
    {
        var guid = System.Guid.NewGuid();
        random = new System.Random(guid.GetHashCode());
        plist = CreatBounds(5);
        // Next's upper bound is exclusive, so with five points only indices 0 to 3 are picked.
        targetPos = plist[random.Next(0, plist.Count - 1)];
    }
    private void Update()
    {
        transform.Translate(Vector3.forward * 1 * Time.deltaTime);
        // The turn blend grows by a hundredth of elapsed time, e.g. 0.01 after one second, and
        // restarts at 0 for each waypoint.
        totalTime += Time.deltaTime / 100;
        Quaternion rotation = Quaternion.LookRotation(targetPos - transform.position);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, totalTime);
        float distance = Vector3.Distance(transform.position, targetPos);
        if (distance < 0.2f)
        {
            targetPos = plist[random.Next(0, plist.Count - 1)];
            totalTime = 0;
        }
    }

    private List<Vector3> CreatBounds(int pointNum)
    {
        List<Vector3> list = new List<Vector3>();
        for (int i = 0; i < pointNum; i++)
        {
            // y and z are never assigned and stay 0, so every point has the spawn's y and z and an
            // x between spawn x and spawn x + 10.
            Vector3 pos = CreatePoints(x, y, z, transform.position);
            list.Add(pos);
        }
        return list;
    }

    Vector3 CreatePoints(float x, float y, float z, Vector3 startPos)
    {
        float minx = startPos.x;
        float maxx = startPos.x + x;
        float miny = startPos.y - y / 2;
        float maxy = startPos.y + y / 2;
        float minz = startPos.z;
        float maxz = startPos.z + z;

        double ix = random.NextDouble() * (maxx - minx) + minx;
        double iy = random.NextDouble() * (maxy - miny) + miny;
        double iz = random.NextDouble() * (maxz - minz) + minz;
        return new Vector3((float)ix, (float)iy, (float)iz);
    }
}
