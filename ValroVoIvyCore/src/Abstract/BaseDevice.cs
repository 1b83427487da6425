/*
 * Builds the common device object for a connected TV. Construction takes the shared event and
 * touch pad singletons, reads the connected device's info and collects the features the device
 * reports. From the model year and those features it picks a view mode, then wires a player
 * manager and a view manager that each hold a reference to the other. After that, the methods only
 * forward remote-control keys to the app core and pointer input to the touch pad manager. Key-send
 * failures are wrapped in IvyCoreException.
 */
using ValroVo.IvyCore;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Extentions = ValroVo.IvyCore.Helpers.Extentions;

namespace ValroVo.IvyCore.Abstract
{
    public abstract class BaseDevice : IAppCoreKeys
    {
        #region variables

        /// <summary>
        /// Chosen once in the constructor from model year and features, then handed to ViewManager
        /// and not recomputed.
        /// </summary>
        internal ViewControlMode viewSupport;

        public DeviceInfo DeviceInfo { get; set; }

        private readonly log4net.ILog logger = ValroVo.IvyCore.Managers.Logger.GetLogger;

        /// <summary>
        /// Filled by GetFeatures with each reported action name that parses to AvailableFeatures.
        /// It stays empty if the device reports nothing usable or the query fails.
        /// </summary>
        public List<AvailableFeatures> Features { get; set; }
        

        #region Manager

        private TouchPadManager touchPadManager;
        internal EventManager EventManager;
        /// <summary>
        /// The schedule, channel, source and HTS managers are not assigned by this constructor and
        /// stay null until set elsewhere.
        /// </summary>
        public ScheduleManager ScheduleManager;

        public ChannelManager ChannelManager;
        public SourceManager SourceManager;

        public HtsManager HtsManager;
        public VolumeManager VolumeManager;
        public KeyboardManager KeyboardManager;
        internal ViewManager ViewManager;
        public PlayerManager PlayerManager;

        #endregion Manager

        #endregion variables

        public BaseDevice()
        {
            // Under a unit test the constructor stops here, so every manager, DeviceInfo and
            // Features stay null.
            if (UnitTestDetecter.IsInUnitTest) return;

            EventManager = ValroVo.IvyCore.Managers.EventManager.Instance;
            VolumeManager = new VolumeManager();

            // Features must exist before GetFeatures adds to it, and GetFeatures must run before
            // the view mode check below reads it.
            Features = new List<AvailableFeatures>();
            DeviceInfo = ConnectionManager.Instance.connectedDeviceAppCore.ToManaged();

          
            touchPadManager = TouchPadManager.Instance;

            GetFeatures();

            // Example: model year 3 reporting StartSecondTVView gives DualView. Model year 2
            // reporting both StartSecondTVView and StartCloneView falls through to CloneView.
            // Neither feature gives None.
            if (DeviceInfo.ModelYear >= 3 && Features.Contains(AvailableFeatures.StartSecondTVView))
                viewSupport = ViewControlMode.DualView;
            else if (Features.Contains(AvailableFeatures.StartCloneView))
                viewSupport = ViewControlMode.CloneView;
            else viewSupport = ViewControlMode.None;

            KeyboardManager = new KeyboardManager(EventManager.AppCore);

            // PlayerManager is built first because ViewManager takes it as an argument. The
            // connected device's DRM type goes to both, cast to the bridge enum for ViewControl.
            PlayerManager = new PlayerManager(IvyCoreBridge.IPlayer.GetInstance(), EventManager, IvyCoreBridge.IVolume.GetInstance(), ConnectionManager.Instance.connectedDeviceIvy.SupportDRMType);
            ViewManager =
                new ViewManager(
                    new ViewControl(IvyCoreBridge.ICIvyManager.GetIvyFactory().GetViewControl(),
                        IvyCoreBridge.ICIvyManager.GetIvyFactory().GetDeviceCommonControl(),
                        IvyCoreBridge.ICIvyManager.GetIvyFactory().GetChannelList(),
                        (IvyCoreBridge.DRMType)ConnectionManager.Instance.connectedDeviceIvy.SupportDRMType), viewSupport,
                    this, PlayerManager, Features.Contains(AvailableFeatures.StartExtSourceView));
            // Closes the two-way link: ViewManager already holds PlayerManager, and this gives the
            // player its view manager.
            PlayerManager.viewManager = ViewManager;
        }


        private void GetFeatures()
        {
            logger.Debug("Start GetAvailableActions");
            string[] actions;
            if (IvyCoreBridge.ICIvyManager.GetIvyFactory().GetDeviceList().GetAvailableActions(out actions))
            {
                logger.Debug("GetAvailableActions return true. This is wunderfull");
                var newFeatures = new List<string>();

                foreach (var action in actions)
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here, so an action whose text does not
                        // match a member name exactly throws and is set aside instead of stopping
                        // the loop.
                        Features.Add((AvailableFeatures)Enum.Parse(typeof(AvailableFeatures), action));
                    }
                    catch
                    {
                        newFeatures.Add(action);
                    }
                }

                // Unrecognised actions are only logged, each as "Feature: index --//-- name", and
                // never reach Features.
                if (newFeatures.Count > 0)
                {
                    logger.Debug("New features is avaliable. Count: " + newFeatures.Count);

                    for (int c = 0; c < newFeatures.Count; c++)
                        logger.Debug(String.Format("Feature: {0} --//-- {1}", c, newFeatures[c]));
                }
            }
            else
            {
                logger.Debug("GetAvailableActions return false");
            }
        }

        public void SendKey(RemoconKey key)
        {
            try
            {
                // Any failure, from the key conversion or the native send, is replaced by an
                // IvyCoreException with a fixed message and the default InvalidArgs_Error
                // category.
                EventManager.Instance.AppCore.SendRemoteKey(key.ToNative());
            }
            catch { throw new ValroVo.IvyCore.Helpers.Exceptions.IvyCoreException("Bad Remocon key"); }
        }

        // key down
        public void PressKey(RemoconKey key)
        {
            try
            {
                // Sends only the press; the release must be sent separately through
                // SendReleasedKey for the same key.
                EventManager.Instance.AppCore.SendLongPressedKey(key.ToNative());
            }
            catch { throw new ValroVo.IvyCore.Helpers.Exceptions.IvyCoreException("Bad Remocon key"); }
        }

        // key up
        public void SendReleasedKey(RemoconKey key)
        {
            try
            {
                EventManager.Instance.AppCore.SendReleasedKey(key.ToNative());
            }
            catch { throw new ValroVo.IvyCore.Helpers.Exceptions.IvyCoreException("Bad Remocon key"); }

        }

        public IViewControl GetViewControl()
        {
            // The internal ViewManager reaches callers only through the IViewControl interface.
            return ViewManager;
        }

        /// <summary>
        /// Clicks take integer coordinates while touch down, move and up take floats; all go to the
        /// shared touch pad manager.
        /// </summary>
        public void MouseClick(int x, int y)
        {
            touchPadManager.MouseClick(x, y);
        }

        public void MouseDown(float x, float y)
        {
            touchPadManager.TouchDown(x, y);
        }

        public void MouseMove(float x, float y)
        {
            touchPadManager.TouchMove(x, y);
        }

        public void MouseUp(float x, float y)
        {
            touchPadManager.TouchUp(x, y);
        }
    }
}
