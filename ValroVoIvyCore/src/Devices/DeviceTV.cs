using IvyCoreBridge;
using log4net;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Managers;
using ValroVo.IvyCore.Models;
using System.Collections.Generic;
using System.Linq;

namespace ValroVo.IvyCore.Devices
{
    public class DeviceTV : BaseDevice
    {
        /// <summary>
        /// Rebuilt from scratch on each MBR change; the first entry is always the default device
        /// added before the reported ones.
        /// </summary>
        internal List<ICMBRControl.MBRDeviceList> mbrDevices;

        /// <summary>
        ///   현재 TV와 연결된 MBR device의 리스트를 가져옵니다.
        /// </summary>
        /// <returns>연결된 MBR list에 대한 enum </returns>
        /// <summary>
        /// Get the list of MBR devices connected with current TV
        /// </summary>
        /// <returns>Connected MBR device list</returns>
        public List<MBRDeviceListInfo> MBRDeviceList
        {
            get
            {
                // Throws when the device was built in a unit test or without IvyCore support,
                // because the list is never created then.
                return mbrDevices.ToManaged().ToList();
            }
        }

        // Event
        // MBR 이 연결/변경되면 UPDATE 시킴
        public event DeviceEvent MBRDeviceListUpdated;

        // HTS 에서 View 가 사라짐
        public event DeviceEvent ViewStoppedDisconnectSource;

        private readonly ILog logger = Logger.GetLogger;
        public DeviceTV(bool? isSupportedIvyCore = true)
        {
            // Unit tests and unsupported models skip all native setup, leaving managers and the
            // MBR list unset.
            if (UnitTestDetecter.IsInUnitTest)
                return;

            // Ivycore 를 지원하지 않는 모델이라면 처리하지 않음
            if (isSupportedIvyCore != true)
                return;

            mbrDevices = new List<ICMBRControl.MBRDeviceList>();

            ScheduleManager = new ScheduleManager(ICIvyManager.GetIvyFactory().GetScheduleList());
            ChannelManager = new ChannelManager(ICIvyManager.GetIvyFactory().GetChannelList(), ICIvyManager.GetIvyFactory().GetProgramList());
            SourceManager = new SourceManager(ICIvyManager.GetIvyFactory().GetSourceList());
            HtsManager = new HtsManager(ICIvyManager.GetIvyFactory().GetHTSControl(), this);         

            // Event register
            EventManager.MBRDeviceListChanged += UpdateMBRDeviceList;
            // Handlers are registered before the first loads, so a change arriving during
            // construction is still caught.
            EventManager.ChannelListUpdated += ChannelManager.UpdateChannelList;
            EventManager.RecordChannelChanged += ChannelManager.UpdateRecordChannels;
            EventManager.SourceListUpdated += SourceManager.UpdateSourceList;
            EventManager.ScheduleListUpdated += ScheduleManager.UpdateScheduleList;
            EventManager.ViewStoppedDisconnectSource += ViewStoppedSourceDisconnect;

            // sources
            SourceManager.UpdateSourceList();
            try
            {
                // Channel, schedule and view loads may fail silently; the channel list will retry
                // lazily on first read.
                ChannelManager.UpdateChannelList();
            }
            catch
            {
            }
            try
            {
                ScheduleManager.UpdateScheduleList();
            }
            catch
            {
            }

            // ViewManager 가 SourceManager 를 생성후에 생성시킬 필요가 있음!!!
            try
            {
                ViewManager.viewControl.UpdateMainConfig();
            }
            catch
            {
            }
            try
            {
                ViewManager.viewControl.UpdateSecondConfig();
            }
            catch
            {
            }

            // MBR
            UpdateMBRDeviceList();
        }

        ~DeviceTV()
        {
            if (UnitTestDetecter.IsInUnitTest)
                return;

            // Ivycore 를 지원하지 않는 모델이라면 처리하지 않음
            if (DeviceInfo.SupportedIvyCore != true)
                return;

            // The ViewStoppedDisconnectSource handler is not removed here.
            if (EventManager != null)
            {
                EventManager.ChannelListUpdated -= ChannelManager.UpdateChannelList;
                EventManager.ScheduleListUpdated -= ScheduleManager.UpdateScheduleList;
                EventManager.SourceListUpdated -= SourceManager.UpdateSourceList;
                EventManager.MBRDeviceListChanged -= UpdateMBRDeviceList;
                EventManager.RecordChannelChanged -= ChannelManager.UpdateRecordChannels;
            }
        }

        public void ForceUpdateMbrList()
        {
            // 이전 리스트 삭제
            mbrDevices.Clear();

            // CEC for Native  에서는 MBRList 가 초기화 값으로 DefaultDevice 를 반환하므로 그러한 케이스는 예외처리
            var control = ICIvyManager.GetIvyFactory().GetMBRControl();
            ICMBRControl.MBRDeviceList[] devices;
            if (!control.GetMBRDeviceList(out devices))
                return;

            // DefaultDeivce 를 1개 추가
            InitialConnectedDeviceToMBR();

            foreach (var device in devices)
            {
                mbrDevices.Add(device);
            }
        }

        /// <summary>
        ///   TV에 연결된 MBR가 변경 되었을 때 이벤트가 발생합니다.
        /// </summary>
        /// <summary>
        /// The event is occurred when the MBR connected with TV is changed.
        /// </summary>
        private void UpdateMBRDeviceList()
        {
            ForceUpdateMbrList();
            // event
            if (MBRDeviceListUpdated != null)
                MBRDeviceListUpdated();
        }

        private void InitialConnectedDeviceToMBR()
        {
            var deviceType = ICMBRControl.MBRDeviceType.HTS;
            var source = ICSource.SourceType.HDMI1_DVI;
            // A TV uses an entry for the TV itself on the TV source; any other device type
            // defaults to an HTS entry on HDMI1_DVI.
            if (DeviceInfo.DeviceType == 0) //TV
            {
                deviceType = ICMBRControl.MBRDeviceType.TV;
                source = ICSource.SourceType.TV;
            }

            mbrDevices.Add(new ICMBRControl.MBRDeviceList()
            {
                activityIndex = "",
                deviceType = deviceType,
                sourceType = source,
            });
        }

        private void ViewStoppedSourceDisconnect()
        {
            // event
            if (ViewStoppedDisconnectSource != null)
                ViewStoppedDisconnectSource();
        }
    }
}
