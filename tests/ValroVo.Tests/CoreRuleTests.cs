using System.Threading;
using IvyCoreBridge;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using Xunit;

namespace ValroVo.Tests
{
    /// <summary>
    /// The core's named asynchronous work and its error categories.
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
            Assert.NotEqual(0, pool.AddAsyncWork(() => { culture = Thread.CurrentThread.CurrentCulture.Name; started.Set(); Thread.Sleep(10000); finished.Set(); }, "work"));

            pool.RunByName("work");
            Assert.True(started.Wait(5000));
            Assert.Equal(AsyncWorkState.Running, pool.GetStatusByName("work"));
            Assert.Equal(0, pool.AddAsyncWork(() => { }, "work"));
            pool.StopByName("work");

            Assert.Equal(AsyncWorkState.Stoped, pool.GetStatusByName("work"));
            Assert.False(finished.Wait(300));
            Assert.Equal("de-DE", culture);
            Assert.Equal(AsyncWorkState.Undefined, pool.GetStatusByName("unknown"));
        }

        [Theory]
        [InlineData(IVY_ERROR_CODES.NOTOK_InvalidStartTime, ExceptionCategory.Start_Time_Error)]
        [InlineData(IVY_ERROR_CODES.NOTOK_InvalidEndTime, ExceptionCategory.End_Time_Error)]
        [InlineData(IVY_ERROR_CODES.NOTOK_ConflictRemindInfo, ExceptionCategory.Conflict_Schedule_Error)]
        [InlineData(IVY_ERROR_CODES.NOTOK_NotSupport, ExceptionCategory.Not_Support_Error)]
        [InlineData(IVY_ERROR_CODES.UPNP_CP_ERROR, ExceptionCategory.Uknown_Error)]
        public void DeviceErrorCodesMapToTheirExceptionCategory(IVY_ERROR_CODES code, ExceptionCategory category)
        {
            Assert.Equal(category, new IvyCoreException(code).Category);
        }
    }
}
