using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Core;
using UnityEngine;
using Xunit;

// The game keeps its events, timers and singletons in statics, so tests must not run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class TimerHeapTests
    {
        /// <summary>
        /// Four one-shot timers (interval 0) due after 60, 20, 40 and 40 ms; the expected order a,
        /// b1, b2, c shows sorting by due time, with the two 40 ms timers kept in the order they
        /// were added.
        /// </summary>
        [Fact]
        public void DueTimersRunInOrderOfDueTimeThenOfAdding()
        {
            var order = new List<string>();
            TimerHeap.AddTimer(60, 0, () => order.Add("c"));
            TimerHeap.AddTimer(20, 0, () => order.Add("a"));
            TimerHeap.AddTimer(40, 0, () => order.Add("b1"));
            TimerHeap.AddTimer(40, 0, () => order.Add("b2"));
            // Ticking at once runs nothing because no timer is due yet.
            TimerHeap.Tick();
            Assert.Empty(order);
            Thread.Sleep(100);
            TimerHeap.Tick();
            Assert.Equal(new[] { "a", "b1", "b2", "c" }, order);
            // A third tick after everything is due adds nothing, so one-shot timers run only once.
            Thread.Sleep(100);
            TimerHeap.Tick();
            Assert.Equal(4, order.Count);
        }

        [Fact]
        public void DeletedTimerNeverRuns()
        {
            int kept = 0, deleted = 0;
            uint id = TimerHeap.AddTimer(10, 0, () => deleted++);
            TimerHeap.AddTimer(10, 0, () => kept++);
            // The deleted timer is due at the same moment as the kept one; only the kept one may
            // run.
            TimerHeap.DelTimer(id);
            Thread.Sleep(40);
            TimerHeap.Tick();
            Assert.Equal(1, kept);
            Assert.Equal(0, deleted);
        }

        [Fact]
        public void IntervalTimerRepeatsUntilDeletedFromItsOwnHandler()
        {
            int runs = 0;
            uint id = 0;
            // Start 0 and interval 10: the timer would fire on nearly every one of the ten 15 ms
            // ticks. The handler deletes itself on its third run, so runs stays at 3. The handler
            // can read id because it first runs inside Tick, after AddTimer has returned.
            id = TimerHeap.AddTimer(0, 10, () =>
            {
                runs++;
                if (runs == 3) TimerHeap.DelTimer(id);
            });
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(15);
                TimerHeap.Tick();
            }
            Assert.Equal(3, runs);
        }

        [Fact]
        public void PausedTimeDoesNotCount()
        {
            int runs = 0;
            TimerHeap.AddTimer(80, 0, () => runs++);
            // The 120 ms spent paused exceeds the timer's 80 ms. The tick right after unpausing
            // still runs nothing, which shows paused time was not counted. Only after another 120
            // ms of running time does the timer fire.
            TimerHeap.isPause = true;
            Thread.Sleep(120);
            TimerHeap.Tick();
            TimerHeap.isPause = false;
            TimerHeap.Tick();
            Assert.Equal(0, runs);
            Thread.Sleep(120);
            TimerHeap.Tick();
            Assert.Equal(1, runs);
        }
    }

    public class EventDispatcherTests
    {
        [Fact]
        public void ListenersGetTheTriggeredArgumentsInOrder()
        {
            var got = new List<string>();
            Action<int, string> first = (n, s) => got.Add("1:" + n + s);
            Action<int, string> second = (n, s) => got.Add("2:" + n + s);
            EventDispatcher.AddEventListener("Test.Two", first);
            EventDispatcher.AddEventListener("Test.Two", second);
            // Listeners are called in the order they were added, each with the same arguments.
            EventDispatcher.TriggerEvent("Test.Two", 7, "x");
            Assert.Equal(new[] { "1:7x", "2:7x" }, got);

            // Removing one listener leaves the other subscribed, and removing the last one leaves
            // the event silent.
            EventDispatcher.RemoveEventListener("Test.Two", first);
            EventDispatcher.TriggerEvent("Test.Two", 8, "y");
            Assert.Equal(new[] { "1:7x", "2:7x", "2:8y" }, got);
            EventDispatcher.RemoveEventListener("Test.Two", second);
            EventDispatcher.TriggerEvent("Test.Two", 9, "z");
            Assert.Equal(3, got.Count);
        }

        [Fact]
        public void NoArgumentAndThreeArgumentEventsAreSeparateByName()
        {
            int plain = 0;
            string three = null;
            Action onPlain = () => plain++;
            Action<string, bool, float> onThree = (a, b, c) => three = a + b + c;
            EventDispatcher.AddEventListener("Test.Plain", onPlain);
            EventDispatcher.AddEventListener("Test.Three", onThree);
            EventDispatcher.TriggerEvent("Test.Plain");
            EventDispatcher.TriggerEvent("Test.Three", "a", true, 1.5f);
            // Triggering a name with no listeners must simply do nothing.
            EventDispatcher.TriggerEvent("Test.Unknown", 1);
            Assert.Equal(1, plain);
            Assert.Equal("aTrue1.5", three);
            EventDispatcher.RemoveEventListener("Test.Plain", onPlain);
            EventDispatcher.RemoveEventListener("Test.Three", onThree);
        }

        [Fact]
        public void ListenerOfOtherArgumentTypesIsNotCalled()
        {
            int calls = 0;
            Action<int> onInt = n => calls++;
            EventDispatcher.AddEventListener("Test.Typed", onInt);
            // A string argument does not match the Action<int> listener, so only the int trigger
            // counts.
            EventDispatcher.TriggerEvent("Test.Typed", "not an int");
            EventDispatcher.TriggerEvent("Test.Typed", 3);
            Assert.Equal(1, calls);
            EventDispatcher.RemoveEventListener("Test.Typed", onInt);
        }

        [Fact]
        public void ListenerRemovingItselfDuringDispatchLetsTheOthersRun()
        {
            var got = new List<int>();
            Action<int> self = null;
            // The listener removes itself while the event is being dispatched. Expected 1, 10, 20:
            // on the first trigger both listeners still run, and on the second only the other one
            // does.
            self = n => { got.Add(n); EventDispatcher.RemoveEventListener("Test.Self", self); };
            Action<int> other = n => got.Add(n * 10);
            EventDispatcher.AddEventListener("Test.Self", self);
            EventDispatcher.AddEventListener("Test.Self", other);
            EventDispatcher.TriggerEvent("Test.Self", 1);
            EventDispatcher.TriggerEvent("Test.Self", 2);
            Assert.Equal(new[] { 1, 10, 20 }, got);
            EventDispatcher.RemoveEventListener("Test.Self", other);
        }
    }

    public class ToolTests
    {
        /// <summary>
        /// The TV remote's pause key (3) pauses on its first press and resumes on the next, with
        /// its key-up in between arriving while paused.
        /// </summary>
        [Fact]
        public void TvPauseKeyPressedAgainResumes()
        {
            var go = new GameObject("TvInputManager");
            var tv = go.AddComponent<TvInputManager>();
            try
            {
                // The key-up arrives while the game is paused; the second key-down must then
                // resume it and set timeScale back to 1.
                go.SendMessage("onKeyDown", "3");
                go.SendMessage("onKeyUp", "3");
                Assert.True(tv._IsPause);
                go.SendMessage("onKeyDown", "3");
                Assert.False(tv._IsPause);
                Assert.Equal(1f, Time.timeScale);
            }
            finally
            {
                // Restores the global time scale even when an assert fails, so later tests start
                // unpaused.
                Time.timeScale = 1f;
                UnityEngine.Object.DestroyImmediate(go);
            }
        }

        [Fact]
        public void UnZipCallsBackWhenTheArchiveIsOut()
        {
            string dir = Path.Combine(Path.GetTempPath(), "unzip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "in"));
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "sea");
            // The archive holds one file, a.txt, containing "sea".
            System.IO.Compression.ZipFile.CreateFromDirectory(Path.Combine(dir, "in"), Path.Combine(dir, "a.zip"));
            var done = new List<string>();
            try
            {
                Zip.ZipManager.Init();
                Zip.ZipManager.UnZip(Path.Combine(dir, "a.zip"), Path.Combine(dir, "out"), (ok, file, output) => done.Add(ok + ":" + output));
                // Checked right after UnZip returns: the callback has already run once, reporting
                // success and the output folder.
                Assert.Equal(new[] { "True:" + Path.Combine(dir, "out") }, done);
                Assert.Equal("sea", File.ReadAllText(Path.Combine(dir, "out", "a.txt")));
            }
            finally
            {
                Zip.ZipManager.Release();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The iOS project patch replaces the method's old body once; a second run leaves the
        /// patched file as it is.
        /// </summary>
        [Fact]
        public void HomeIndicatorPatchRunTwiceChangesTheFileOnce()
        {
            string root = Path.Combine(Path.GetTempPath(), "replace-" + Guid.NewGuid().ToString("N"));
            string dir = Path.Combine(root, "Tools/Packager/Editor/XCode/HomeIndicator");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "UnityViewControllerBase+iOS.mm");
            var lines = new List<string> { "#import <UIKit/UIKit.h>", "- (UIRectEdge)preferredScreenEdgesDeferringSystemGestures" };
            for (int i = 0; i < 30; i++) lines.Add("line " + i);
            File.WriteAllText(file, string.Join("\n", lines));
            string streaming = Application.streamingAssetsPath;
            // Points streamingAssetsPath into the temp root beside the Tools folder, so the patch
            // edits this copy.
            Application.streamingAssetsPath = Path.Combine(root, "StreamingAssets");
            try
            {
                // Clears work left queued on the player loop by earlier tests before the component
                // runs on the next frame.
                PlayerLoop.Reset();
                new GameObject("replace").AddComponent<TestReplace>();
                PlayerLoop.RunFrame();
                string once = File.ReadAllText(file);
                Assert.Contains("return UIRectEdgeAll;", once);
                Assert.DoesNotContain("line 16", once);
                Assert.Contains("line 17", once);
                new GameObject("replace").AddComponent<TestReplace>();
                PlayerLoop.RunFrame();
                // A second run over the patched file must leave it byte for byte unchanged.
                Assert.Equal(once, File.ReadAllText(file));
            }
            finally
            {
                Application.streamingAssetsPath = streaming;
                PlayerLoop.Reset();
                Directory.Delete(root, true);
            }
        }
    }
}
