/*
 * Backs a channel action popup for one ChannelModel. It exposes flags that choose between starting
 * and stopping a recording, and a cancel command that notifies up to two optional callbacks. Only
 * the cancel command is created here; the other command properties hold whatever a caller assigns
 * through their setters. The record-time control is closed by reading its view model's selection
 * and handing the control to the main view model's popup closer.
 */
using log4net;
using ValroVo.App.Controls;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Controls.Simple;
using ValroVo.App.Helpers;
using ValroVo.App.Models;
using ValroVo.App.Properties;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Managers;
using System;
using System.Windows;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    public class ChannelManagerViewModel : BaseDeviceViewModel
    {
        #region Properties
        private RecTimeControl recTime;

        /// <summary>
        /// Both callbacks are optional. When set, OnCancel calls each of them with a null argument.
        /// </summary>
        public Action<Object> CancelCallback { get; set; }

        public Action<Object> PopUpCloseCallBack { get; set; }

        private ChannelModel channel;

        public ChannelModel Channel
        {
            get { return channel; }
        }

        /// <summary>
        /// This is set once at construction, and the class exposes it only through a getter.
        /// </summary>
        private bool isAnotherChannel;

        public bool IsAnotherChannel
        {
            get { return isAnotherChannel; }
        }

        /// <summary>
        /// This is true for a digital channel that is not recording. For example, a digital channel
        /// with IsRecorded false gives true here and false in IsStopRecorded, while a non-digital
        /// channel gives false in both.
        /// </summary>
        public bool IsRecorded
        {
            get
            {
                return Helpers.ChannelHelper.IsDigital(this.channel.ChannelInfo) && !this.channel.IsRecorded;
            }
        }

        public bool IsStopRecorded
        {
            get
            {
                return Helpers.ChannelHelper.IsDigital(this.channel.ChannelInfo) && this.channel.IsRecorded;
            }
        }
        #endregion

        #region Commands

        private ICommand watchCommand;

        public ICommand WatchCommand
        {
            get { return watchCommand; }
            set { watchCommand = value; }
        }

        private ICommand upcomingProgramCommand;

        public ICommand UpcomingProgramCommand
        {
            get { return upcomingProgramCommand; }
            set { upcomingProgramCommand = value; }
        }

        private ICommand recordingCommand;

        public ICommand RecordingCommand
        {
            get { return recordingCommand; }
            set { recordingCommand = value; }
        }

        private ICommand informationCommand;

        public ICommand InformationCommand
        {
            get { return informationCommand; }
            set { informationCommand = value; }
        }

        private ICommand cancelCommand;

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { cancelCommand = value; }
        }

        private ICommand stopRecordingCommand;

        public ICommand StopRecordingCommand
        {
            get { return stopRecordingCommand; }
            set { stopRecordingCommand = value; }
        }
        #endregion

        private readonly ILog logger = Logger.GetLogger;

        #region Constructor
        public ChannelManagerViewModel(ChannelModel channel, bool isAnotherChannel)
        {
            this.channel = channel;
            this.isAnotherChannel = isAnotherChannel;

            // Only cancel is wired here; the remaining commands stay null unless a caller sets
            // them.
            this.cancelCommand = new Command(OnCancel);
        }
        #endregion

        #region Methods
        #region ICommand Methods
        public void OnCancel(Object obj)
        {
            // PopUpCloseCallBack runs before CancelCallback, and each is skipped when null, so
            // neither is required.
            if (this.PopUpCloseCallBack != null)
            {
                PopUpCloseCallBack(null);
            }

            if (this.CancelCallback != null)
            {
                CancelCallback(null);
            }
        }

        private void OnCloseRecTimeControl(Object obj)
        {
            // The control's DataContext must be a RecTimeViewModel, or this cast throws.
            var repeatType = ((RecTimeViewModel)this.recTime.DataContext).SelectedRecTime;

            MainViewModel.Instance.ClosePopup(this.recTime);
        }
        #endregion

        public override void Clear()
        {
        }
        #endregion
    }
}
