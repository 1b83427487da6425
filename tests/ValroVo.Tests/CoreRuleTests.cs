/*
 * Tests the core's ThreadPoolManager as a pool of named work items that run in the culture given
 * to its constructor. One item is added under a name and run by that name. Its status is read
 * while it sleeps, a second add under the same name is refused, and the item is stopped before it
 * can finish.
 */
using System.Threading;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The core's named asynchronous work.
    /// </summary>
    public class CoreRuleTests
    {
        [Fact]
        public void NamedWorkRunsInTheGivenCultureOnceAndStopsByName()
        {
            var pool = new ThreadPoolManager("de-DE", true);
            string culture = null;
            var started = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();
            // A nonzero result means the work was accepted. The delegate records its own thread's
            // culture and signals started before a ten-second sleep, so it is still running when
            // its status is read and it is stopped.
            Assert.NotEqual(0, pool.AddAsyncWork(() => { culture = Thread.CurrentThread.CurrentCulture.Name; started.Set(); Thread.Sleep(10000); finished.Set(); }, "work"));

            pool.RunByName("work");
            Assert.True(started.Wait(5000));
            Assert.Equal(AsyncWorkState.Running, pool.GetStatusByName("work"));
            Assert.Equal(0, pool.AddAsyncWork(() => { }, "work"));
            pool.StopByName("work");

            Assert.Equal(AsyncWorkState.Stoped, pool.GetStatusByName("work"));
            Assert.False(finished.Wait(300));
            // The culture was read inside the work, so it is the de-DE given to the pool, not the
            // test thread's culture.
            Assert.Equal("de-DE", culture);
            // A name that was never added reports Undefined.
            Assert.Equal(AsyncWorkState.Undefined, pool.GetStatusByName("unknown"));
        }
    }
}
