using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public partial class ICIvyManager
    {
        /// <summary>
        /// This flag guards finalizeCSP so that DualTVDeInit and CSP_Finalize run at most once per
        /// initialisation.
        /// </summary>
        private static bool isCSPInitialized = false;

        /// <summary>
        /// Deprecated Interface
        /// Please use Unloading and Finalizing program
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DeInitializeIvyCore()
        {
            return (IvyManager_DeInitIvyCore());
        }

        /// <summary>
        /// Deprecated Interface
        /// Please use Unloading and Finalizing program
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DeInitializeIvyCoreWithUPnP()
        {
            return (IvyManager_DeInitIvyCoreWithUPnP());
        }

        /// <summary>
        /// for resetting all settings on TVCore except factory data.
        /// This function is used when users want to clear all settings like scheduling, favorite channel group, CEC paired devie and so on.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FactoryReset()
        {
            return (IvyManager_FactoryReset());
        }

        /// <summary>
        /// Suspend all TVIvy functions for energy saving.
        /// This function is used mainly by the application which use ControlPanel.
        /// </summary>
        /// <returns>true or false</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Sleep()
        {
            return (IvyManager_Sleep());
        }

        /// <summary>
        /// It resume executing functions and return the specific power status after finalize sleep wakeup.
        /// By calling wakeup function, device will be able to work as it is in a wakeup status
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool WakeUp()
        {
            return (IvyManager_Wakeup());
        }

        /// <summary>
        /// Gets the IvyObject factory interface.
        /// </summary>
        /// <returns>The IvyObject factory interface.</returns>
        public static unsafe ICIvyObjectFactory GetIvyFactory()
        {
            // Each call wraps the native factory in a new wrapper; the cached controls are static,
            // so they are still shared across calls.
            return new ICIvyObjectFactoryImpl(IvyManager_GetIvyFactory());
        }

        #region << static  ICIvyManager members >>
        private static void finalizeCSP()
        {
            // The flag is checked and reset without a lock, so two threads calling at once could
            // both run the teardown.
            if (isCSPInitialized)
            {
                // DualTVDeInit runs before CSP_Finalize.
                DualTVDeInit();
                CSP_Finalize();

                // The flag is cleared only after both teardown calls return; if either throws, it
                // stays set and a later call repeats the teardown.
                isCSPInitialized = false;
            }
        }
        #endregion
    }
}
