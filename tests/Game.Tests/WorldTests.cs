/*
 * Tests grid pathfinding, movement along a path under a stepped clock, a fish's rest-and-swim
 * cycle, and a fish school following a route. The PlayerLoop tests share a static clock. Each
 * resets it at the start and end, builds its objects, then alternates Advance and RunFrame.
 * Positions are checked against speed times elapsed seconds.
 */
using System.Collections.Generic;
using PathCreation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PathFinderTests
    {
        // A wall at x = 2 from y = 0 to 3; only (2, 4) lets a walker through.
        static bool[,] WalledMap(bool leaveGap)
        {
            // A true cell is walkable, which the path test asserts for every step. With leaveGap
            // false, column 2 is entirely blocked.
            var map = new bool[5, 5];
            for (int x = 0; x < 5; x++)
                for (int y = 0; y < 5; y++)
                    map[x, y] = x != 2 || (leaveGap && y == 4);
            return map;
        }

        [Fact]
        public void PathGoesAroundTheWallThroughTheGap()
        {
            var map = WalledMap(true);
            // Start (0,0) and goal (4,0) lie on opposite sides of the wall, so any valid route
            // must detour up to row 4.
            List<Vector2> path = new AStarPathFinder().FindPath(map, new Vector2(0, 0), new Vector2(4, 0));

            Assert.NotEmpty(path);
            Assert.Equal(new Vector2(4, 0), path[path.Count - 1]);
            Assert.Contains(new Vector2(2, 4), path);
            // prev begins at the start cell, so the first step must be adjacent to it. This holds
            // whether or not the path lists the start itself.
            Vector2 prev = new Vector2(0, 0);
            foreach (Vector2 step in path)
            {
                // Steps are cast straight to indices, so the path must contain whole-number cell
                // coordinates.
                Assert.True(map[(int)step.x, (int)step.y], "stepped on the wall at " + step);
                // Each coordinate may change by at most 1, so diagonal moves pass. For example,
                // (1,3) to (2,4) is allowed.
                Assert.True(Mathf.Abs(step.x - prev.x) <= 1 && Mathf.Abs(step.y - prev.y) <= 1, "jumped from " + prev + " to " + step);
                prev = step;
            }
        }

        [Fact]
        public void NoPathWhenTheWallIsClosed()
        {
            // With no gap the goal is unreachable, and the finder must return an empty list.
            List<Vector2> path = new AStarPathFinder().FindPath(WalledMap(false), new Vector2(0, 0), new Vector2(4, 0));
            Assert.Empty(path);
        }
    }

    public class PathFollowerTests
    {
        [Fact]
        public void FollowerWithStopReachesTheEndOfThePathAndStaysThere()
        {
            PlayerLoop.Reset();
            var pathGo = new GameObject("path");
            var creator = pathGo.AddComponent<PathCreator>();
            new GameObject("a").transform.SetParent(pathGo.transform);
            new GameObject("b").transform.SetParent(pathGo.transform);
            pathGo.transform.GetChild(0).localPosition = new Vector3(0, 0, 0);
            pathGo.transform.GetChild(1).localPosition = new Vector3(0, 0, 8);
            // The length is read here for the final check, before any frame has run.
            float length = creator.path.length;

            var follower = new GameObject("follower").AddComponent<PlayerFollower>();
            follower.pathCreator = creator;
            follower.endOfPathInstruction = EndOfPathInstruction.Stop;
            follower.speed = 4;
            var finder = new GameObject("finder").AddComponent<PathCreation.Examples.PathFinder>();
            finder.pathCreator = creator;
            finder.speed = 2;
            // This first frame runs with no time advanced, so both movers start from the path's
            // beginning.
            PlayerLoop.RunFrame();

            // After 1 second, the follower at speed 4 should be near z=4 and the finder at speed 2
            // near z=2. Each range allows 0.5 either side.
            PlayerLoop.Advance(1);
            PlayerLoop.RunFrame();
            Assert.InRange(follower.transform.position.z, 3.5f, 4.5f);
            Assert.InRange(finder.transform.position.z, 1.5f, 2.5f);

            // After 4 seconds in total at speed 4, the follower has covered 16 units, far past an
            // end placed 8 away. Stop must pin it at (0,0,8). The second frame checks that it
            // stays there.
            PlayerLoop.Advance(3);
            PlayerLoop.RunFrame();
            PlayerLoop.RunFrame();
            Assert.True(follower.distanceTravelled >= length);
            Assert.True(Vector3.Distance(new Vector3(0, 0, 8), follower.transform.position) < 0.01f, "ended at " + follower.transform.position);
            // Resetting again keeps the clock clean for whichever test runs next.
            PlayerLoop.Reset();
        }
    }

    public class FishStateTests
    {
        /// <summary>
        /// Exposes the flock's protected point list, so the test can choose the spots a fish may
        /// swim to.
        /// </summary>
        class PointFlock : FishFlockEntity
        {
            public void AddPoint(Vector3 p) { m_localPointList.Add(p); }
        }

        static void SwimUntilIdle(FishElementEntity fish)
        {
            // The loop is capped at 100 steps of 0.05 s, about 5 s, so a fish that never rests
            // cannot hang the test.
            for (int i = 0; i < 100 && fish.CurrentMotionState != "IDLE"; i++)
            {
                PlayerLoop.Advance(0.05f);
                PlayerLoop.RunFrame();
                fish.OnUpdate(Time.deltaTime);
            }
        }

        [Fact]
        public void FishRestsThenSwimsToANewSpotInItsSchoolThenRestsThere()
        {
            PlayerLoop.Reset();
            var flock = new PointFlock();
            // Equal min and max values make the rest exactly 0.5 s and the swim speed exactly 2.
            flock.fishSchoolConfig = new FishSchoolBean
            {
                LocalIdleMinTime = 0.5f, LocalIdleMaxTime = 0.5f, LocalMoveSpeedMin = 2, LocalMoveSpeedMax = 2
            };
            flock.AddPoint(new Vector3(1, 0, 0));
            flock.AddPoint(new Vector3(0, 1, 0));
            var fish = new FishElementEntity();
            fish.Init(new GameObject("fish").transform, flock);

            // Init starts the fish either resting or already swimming to its first spot.
            if (fish.CurrentMotionState == "LOCALMOVE")
            {
                SwimUntilIdle(fish);
                Assert.Equal("IDLE", fish.CurrentMotionState);
            }
            Assert.Equal("IDLE", fish.CurrentMotionState);

            // After 0.1 s the fish is still inside its 0.5 s rest. Adding 1 s takes the total past
            // 0.5, so it must start moving.
            fish.OnUpdate(0.1f);
            Assert.Equal("IDLE", fish.CurrentMotionState);
            fish.OnUpdate(1f);
            Assert.Equal("LOCALMOVE", fish.CurrentMotionState);

            SwimUntilIdle(fish);
            Assert.Equal("IDLE", fish.CurrentMotionState);
            Vector3 pos = fish.Transform.localPosition;
            // The fish should end within 0.2 of one of its two configured spots.
            Assert.True(Vector3.Distance(pos, new Vector3(1, 0, 0)) < 0.2f || Vector3.Distance(pos, new Vector3(0, 1, 0)) < 0.2f, "rests at " + pos);
            PlayerLoop.Reset();
        }
    }

    public class FishSchoolPathTests
    {
        [Fact]
        public void FishSchoolSwimsAlongItsRouteAtItsSpeed()
        {
            PlayerLoop.Reset();
            var pathGo = new GameObject("Path1");
            var creator = pathGo.AddComponent<PathCreator>();
            new GameObject("a").transform.SetParent(pathGo.transform);
            new GameObject("b").transform.SetParent(pathGo.transform);
            // Child 0 stays at the origin, making the route 20 units along z.
            pathGo.transform.GetChild(1).localPosition = new Vector3(0, 0, 20);

            var flock = new FishFlockEntity();
            flock.config = new OceanCreatureBean { ID = 1001, PlayMode = 0 };
            // The tiny around-move settings keep sideways wobble under the 0.05 allowed below.
            flock.fishSchoolConfig = new FishSchoolBean { Speed = 2, AroundMoveSpeed = 0.01f, AroundMoveRadius = 0.01f };
            flock.Path = creator.path;
            var go = new GameObject("school");
            flock.Transform = go.transform;
            flock.GameObject = go;
            var actor = go.AddComponent<ActorFishFlock>();
            actor.theEntity = flock;
            actor.Init(0, Vector3.zero);
            PlayerLoop.RunFrame();

            // Five 1-second steps at speed 2 give about 10 units, so the school should be near
            // z=10.
            for (int i = 0; i < 5; i++)
            {
                PlayerLoop.Advance(1);
                PlayerLoop.RunFrame();
            }
            Vector3 pos = go.transform.position;
            Assert.InRange(pos.z, 9.8f, 10.5f);
            Assert.True(Mathf.Abs(pos.x) < 0.05f && Mathf.Abs(pos.y) < 0.05f, "left the route at " + pos);
            PlayerLoop.Reset();
        }
    }
}
