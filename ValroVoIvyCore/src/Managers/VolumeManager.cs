using System;
using System.Runtime.InteropServices;
using System.Media;
using ValroVo.IvyCore.Abstract;
using log4net;

namespace ValroVo.IvyCore.Managers
{
    /// <summary>
    /// The level bounds are declared here but not used by the WaveOutSetVolume import.
    /// </summary>
    public class VolumeManager 
    {
        #region Fields (3) 

        private readonly ILog logger = Logger.GetLogger;
        const int MaxLevel = 100;
        const int MinLevel = 0;

        #endregion Fields 
        #region Methods (1) 

        // Public Methods (1) 

        [DllImport("winmm.dll", EntryPoint = "waveOutSetVolume")]
        public static extern int WaveOutSetVolume(IntPtr hwo, uint dwVolume);

        #endregion Methods 
    }
}
