using ValroVo.IvyCore.Abstract;

namespace ValroVo.IvyCore.Devices
{
    /// <summary>
    /// Provides Home theater specific features, allow access to manager for making CIVIM transactions.
    /// </summary>
    public class DeviceHTS : BaseDevice
    {
        #region Constructor(s)

        /// <summary>
        /// Adds no behaviour of its own; all features come from BaseDevice.
        /// </summary>
        public DeviceHTS()
        {

        }
        #endregion
    }
}
