using System.Reflection;
using System.Runtime.CompilerServices;
using Core;
using Xunit.Sdk;

[assembly: Game.Tests.FreshStart]

namespace Game.Tests
{
    /// <summary>
    /// What the game keeps for a whole process, the tests start alike whatever ran before them.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    public sealed class FreshStartAttribute : BeforeAfterTestAttribute
    {
        /// <summary>
        /// AppConst keeps the paths it first sees: it takes the default ones before any test
        /// points Application's elsewhere.
        /// </summary>
        [ModuleInitializer]
        internal static void TakeDefaultPaths()
        {
            _ = AppConst.streamingAssetsPath;
        }

        /// <summary>
        /// The timers a test's game left (e.g. the trial's, 500 ms after a role login) end with
        /// the test, as with the Player's process, and fire into no later test.
        /// </summary>
        public override void After(MethodInfo methodUnderTest)
        {
            uint last = TimerHeap.AddTimer(0, 0, () => { });
            for (uint id = 1; id <= last; id++)
            {
                TimerHeap.DelTimer(id);
            }
        }
    }
}
