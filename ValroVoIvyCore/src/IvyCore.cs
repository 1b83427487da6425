/*
 * Starts the native Ivy core and the event manager's app core when constructed, then exposes the
 * shared ConnectionManager instance. The finalizer disconnects and tears both down again.
 */
using ValroVo.IvyCore.Managers;

namespace ValroVo.IvyCore
{
    public class IvyCore
    {
        public readonly ConnectionManager ConnectionManager;
        /// <summary>
        /// Static, so constructing another IvyCore overwrites the culture for every instance.
        /// </summary>
        internal static string Culture;

        public IvyCore(string culture)
        {
            Culture = culture;
            Initialize();
            ConnectionManager = ConnectionManager.Instance;
        }

        /// <summary>
        /// Runs on the finalizer thread at no fixed time; any exception from teardown is swallowed.
        /// </summary>
        ~IvyCore()
        {
            try
            {
                DeInitialize();
            }
            catch
            {
            }
        }

        #region methods
        private void Initialize()
        {
            IvyCoreBridge.ICIvyManager.InitializeIvyCore();
            EventManager.Instance.AppCore.Initialize();
        }

        private void DeInitialize()
        {
            ConnectionManager.Instance.Disconnect();
            IvyCoreBridge.ICIvyManager.DeInitializeIvyCore();
            EventManager.Instance.AppCore.DeInitialize();
        }
        #endregion methods
    }
}
