/*
 * Declares control of a main and a second TV view, each with a current channel and source. It can
 * start, stop and restart the view, step channels, switch to external sources and read the device
 * time. StartView, channel stepping and the second and external setters return a StartViewState,
 * while StopView and SetMainChannel report success as bool. Events cover configuration, low video
 * priority, view status and AV-off results.
 */
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.IvyCore.Models;
using System;

namespace ValroVo.IvyCore.Abstract
{
    public interface IViewControl
    {
        ViewControlMode ViewSupport { get; }
        bool IsVideoAccess { get; }

        ChannelInfo CurrentMainChannel { get; }
        SourceInfo CurrentMainSource { get; }

        StartViewState ViewStatus { get; set; }

        // SECONDTV Mode
        ChannelInfo CurrentSecondChannel { get; }
        SourceInfo CurrentSecondSource { get; }

        void Restart();

        ViewConfigInfo CurrentConfig { get; }

        bool StopView();

        StartViewState StartView();

        StartViewState ChannelUp();

        StartViewState ChannelDown();

        bool SetMainChannel(ChannelInfo newChammel);

        void SetMainSource(SourceInfo newSource);

        SourceInfo GetMainSource();

        bool IsExternalView { get; set; }

        StartViewState SetSecondSource(SourceInfo newSource);

        StartViewState SetSecondChannel(ChannelInfo newChannel);

        StartViewState StartExternalSource(SourceInfo sourceInfo);

        DateTime GetCurrentTimeInfo();

        event DeviceEvent MainConfigUpdated;

        event DeviceEvent ConfigUpdated;

        event DeviceEvent VideoLowPriority;

        event DeviceEvent ViewStatusChanged;

        event DeviceEvent AVOffSuccess;

        /// <summary>
        /// Failure carries an ExceptionCategory, while AVOffSuccess carries nothing.
        /// </summary>
        event DeviceEventWithParam AVOffFailed;


    }
}
