/*
 * Base for MBR-controlled devices. Construction fetches the MBR control from the bridge factory
 * for derived classes to use, and each derived class must implement SendKey for MBR IR keys.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using IvyCoreBridge;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Abstract
{
    public abstract class BaseMBRDevice
    {
        #region variables

        protected internal ICMBRControl mbrControl;
        public MBRDeviceListInfo mbrDeviceList;

        #endregion variables

        public BaseMBRDevice()
        {
            mbrControl = ICIvyManager.GetIvyFactory().GetMBRControl();

            
        }
        
        public abstract void SendKey(MBRIRKey key);
    }
}
