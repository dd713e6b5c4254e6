using System;
using System.Threading;
using Core;
using proxy;

namespace Game.Tests
{
    /// <summary>
    /// What the tests that drive the game's proxies share: a proxy, the frame work, the repository.
    /// </summary>
    static class GameWork
    {
        public static T Proxy<T>() where T : ProxyBase
        {
            return TSingleton<ProxyManager>.GetInstance().GetProxyByType<T>();
        }

        /// <summary>
        /// Runs the game's frame work (timers and proxies) until done or the time is up.
        /// </summary>
        public static bool Pump(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                TimerHeap.Tick();
                TSingleton<ProxyManager>.GetInstance().OnUpdate(0.02f);
                if (done())
                {
                    return true;
                }
                Thread.Sleep(10);
            }
            return false;
        }

        public static string FindRepo()
        {
            return OceanPlayer.Player.FindRepoRoot();
        }
    }
}
