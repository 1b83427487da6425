/*
 * Native side of the static Ivy manager. It starts and stops the native core, hands out the native
 * factory, and turns the core's last error code into an ICIvyError with a category. Several
 * lifecycle entry points map onto the same native call.
 */
using System;

namespace IvyCoreBridge
{
    public partial class ICIvyManager
    {
        /// <summary>
        /// Initializes the native core; the factory's objects work from then on.
        /// </summary>
        public static bool InitializeIvyCore()
        {
            // The flag is set before Init runs and stays set even when Init returns false.
            isCSPInitialized = true;
            return IvyNativeManager.Init();
        }

        /// <summary>
        /// The last error of the native core, with its category.
        /// </summary>
        public static ICIvyError GetLastErrorMessage()
        {
            // The category is derived from the same code that is stored in the error.
            return new ICIvyError(NativeCore.LastError, NativeCore.LastErrorText, GetErrorCategory((IVY_ERROR_CODES)NativeCore.LastError));
        }

        internal static IvyErrorCateogry GetErrorCategory(IVY_ERROR_CODES code)
        {
            // Specific codes get their own category; for example, CHANNEL_LIST_EMPTY_ERROR gives
            // CHANNEL_ERROR_CATEGORY.
            switch (code)
            {
                case IVY_ERROR_CODES.UPNP_ACTION_EXECUTION_ERROR:
                case IVY_ERROR_CODES.UPNP_CP_ERROR:
                    return IvyErrorCateogry.UPNP_ERROR_CATEGORY;
                case IVY_ERROR_CODES.CHANNEL_LIST_URL_ERROR:
                case IVY_ERROR_CODES.CHANNEL_LIST_EMPTY_ERROR:
                    return IvyErrorCateogry.CHANNEL_ERROR_CATEGORY;
                case IVY_ERROR_CODES.INVALID_INPUT_ARGUMENTS:
                    return IvyErrorCateogry.APPLICATION_INPUT_ARGS_ERROR_CATEGORY;
                case IVY_ERROR_CODES.RA_CONNECTION_Failed:
                case IVY_ERROR_CODES.RA_CONNECTION_Occupied:
                    return IvyErrorCateogry.RA_ERROR_CATEGORY;
            }
            // Any other code below IVY_ERROR_CODES_MAX is a common error; a code at or above it is
            // unknown.
            return code < IVY_ERROR_CODES.IVY_ERROR_CODES_MAX ? IvyErrorCateogry.COMMON_ERROR_CATEGORY : IvyErrorCateogry.UNKNOWN_ERROR_CATEGORY;
        }

        #region << native ICIvyManager members >>
        private static bool IvyManager_DeInitIvyCore()
        {
            return IvyNativeManager.DeInit();
        }

        /// <summary>
        /// Shuts down exactly like IvyManager_DeInitIvyCore.
        /// </summary>
        private static bool IvyManager_DeInitIvyCoreWithUPnP()
        {
            return IvyNativeManager.DeInit();
        }

        private static bool IvyManager_FactoryReset()
        {
            return IvyNativeManager.FactoryReset();
        }

        /// <summary>
        /// Sleep and Wakeup change nothing and only report whether the native core is initialised.
        /// </summary>
        private static bool IvyManager_Sleep()
        {
            return IvyNativeManager.Initialized;
        }

        private static bool IvyManager_Wakeup()
        {
            return IvyNativeManager.Initialized;
        }

        private static unsafe global::ICIvyObjectFactory* IvyManager_GetIvyFactory()
        {
            return IvyNativeManager.GetFactory();
        }

        private static void DualTVDeInit()
        {
            IvyNativeManager.DeInit();
        }

        private static void CSP_Finalize()
        {
        }
        #endregion
    }
}
