using IvyCoreBridge;
using log4net;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValroVo.IvyCore.Managers
{
    /// <summary>
    /// Wraps the native channel and programme list controls, turning each boolean failure into an
    /// IvyCoreException built from the last native error, and exposes managed copies of the
    /// results.
    /// </summary>
    public class ChannelManager : IChannelBehavior
    {
        private ICChannelList channelListControl;
        private ICProgramList programListControl;
        private readonly ILog logger = Logger.GetLogger;

        /// <summary>
        /// Filled by UpdateChannelList through the native GetList out parameter; it stays null
        /// until the first successful fetch.
        /// </summary>
        private ICChannel[] channelList;

        /// <summary>
        /// Set only after a successful fetch, so a failed first load is retried on the next read of
        /// ChannelList.
        /// </summary>
        private bool isInitialize = false;

        public List<ChannelInfo> ChannelList
        {
            get
            {
                // The first read fetches the list lazily and can therefore throw IvyCoreException
                // if the device refuses.
                if (!isInitialize)
                {
                    UpdateChannelList();
                }

                // Builds a new managed list on every read, so callers never hold the cached native
                // array.
                return channelList.ToManaged().ToList();
            }
        }

        // Channel List change event
        public event DeviceEvent ChannelListUpdated;

        // Record Channel change event
        public event DeviceEvent RecordChannelChanged;

        /// <summary>
        /// Both controls are stored as given; no null check is made here, so a null control fails
        /// only on first use.
        /// </summary>
        internal ChannelManager(ICChannelList channelListControl, ICProgramList programListControl)
        {
            this.channelListControl = channelListControl;
            this.programListControl = programListControl;
        }

        /// <summary>
        /// Also wired to the device's channel-list-changed event, so it runs both on demand and on
        /// notification.
        /// </summary>
        internal void UpdateChannelList()
        {
            // An empty property array asks for the list with no filters.
            IvyProperty[] input = new IvyProperty[0];
            if (!channelListControl.GetList(input, out channelList))
            {
                var errorMessage = ICIvyManager.GetLastErrorMessage().GetDescription();
                throw new IvyCoreException("Can't get channel list " + errorMessage);
            }
            // The initialized flag is set before listeners are raised, so a handler that reads
            // ChannelList gets this list and does not fetch it again.
            isInitialize = true;
            if (ChannelListUpdated != null)
                ChannelListUpdated();
        }

        #region ------------ Common Get Functions ------------

        /// <summary>
        ///   RecordChannel을 curRecordChannel1과 curRecordChannel2 인자에 담은 결과를 return합니다.
        /// </summary>
        /// <param name="channel1"> Record Channel 1의 정보 (null이면 Record Channel 1은 Record하지 않음) </param>
        /// <param name="channel2"> Record Channel 2의 정보 (null이면 Record Channel 2는 Record하지 않음) </param>
        /// <summary>
        ///   Get current Record channel 1 and Record channel 2.
        /// </summary>
        /// <param name="channel1"> Receive Record Channel 1 information (Not recoding Record Channel 1 if it is null)</param>
        /// <param name="channel2"> Receive Record Channel 2 information(Not recoding Record Channel 2 if it is null)</param>
        private void GetRecordChannel(out ICChannel channel1, out ICChannel channel2)
        {
            logger.Debug("Start GetRecordChannel");
            // Both out values may be left null when the device reports that nothing is recording.
            if (!channelListControl.GetRecordChannel(out channel1, out channel2))  // Valid : SE and TE
            {
                // The error code is read once and reused, so the check and the thrown exception
                // agree on the same code.
                var errorCode = (IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode();

                // record 중이 아닐 때는 exception 처리하지 않음
                if (errorCode == IVY_ERROR_CODES.NOTOK_NotRecording)
                {
                    logger.Debug("Can't get record channel, NOTOK_NotRecording");
                    // Not recording is a normal state, not a failure; the caller gets null
                    // channels instead of an exception.
                    return;
                }

                var errorMessage = "Can't get record channel " + ICIvyManager.GetLastErrorMessage().GetDescription();
                logger.Error(errorMessage);
                throw new IvyCoreException(errorCode, errorMessage);
            }
            logger.Debug("End GetRecordChannel");
        }

        /// <summary>
        ///   해당 채널에 대한 instant Recording을 시작합니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널의 정보 </param>
        /// <summary>
        /// start recording channel
        /// </summary>
        /// <param name="channel">target channel</param>
        private void StartInstantRecording(ICChannel channel)
        {
            logger.Debug("Start StartInstantRecording");
            if (!channelListControl.StartInstantRecording(channel))
            {
                var error = ICIvyManager.GetLastErrorMessage();
                // The error object is captured once so its description and code come from the same
                // native error.
                var errorMessage = "Can't start recording " + error.GetDescription();
                logger.Error(errorMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)error.GetErrorCode(), errorMessage);
            }
            logger.Debug("End StartInstantRecording");
        }

        /// <summary>
        ///   해당 채널의 기록물에 대한 duration을 설정합니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널의 정보 </param>
        /// <param name="duration"> 타겟 채널에 대한 Instant Recording 길이설정 (분 단위) </param>
        /// <summary>
        /// Set durations of the record of target channel.
        /// </summary>
        /// <param name="channel">target channel</param>
        /// <param name="duration">Set durations of the record of target channel(Unit is minute)</param>
        private void SetRecordDuration(ICChannel channel, string duration)
        {
            logger.Debug("Start SetRecordDuration");
            // The duration string is passed through unchanged; the public overload has already
            // checked that it parses as 0 to 360.
            if (!channelListControl.SetRecordDuration(channel, duration))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var errorMessage = "Can't set record duration " + error;
                logger.Error(errorMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errorMessage);
            }
            logger.Debug("End SetRecordDuration");
        }

        /// <summary>
        ///   해당 채널에 대한 Recording을 종료합니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널 </param>
        /// <summary>
        /// Stop recording channel.
        /// </summary>
        /// <param name="channel">target channel</param>
        private void StopRecord(ICChannel channel)
        {
            logger.Debug("Start StopRecord");
            if (!channelListControl.StopRecord(channel))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var errorMessage = "Can't stop record " + error;
                logger.Error(errorMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errorMessage);
            }
            logger.Debug("End StopRecord");
        }

        /// <summary>
        ///   현재 지원 가능한 ChannelListType을 가져옵니다.
        /// </summary>
        /// <param name="supportTypes"> 지원 가능한 ChannelListType에 대한 정보 </param>
        /// <summary>
        /// Get all supported Channel List Type.
        /// </summary>
        /// <param name="supportTypes">Receive Information about supported Channel List Type</param>
        private ICChannelList.ChannelListType[] GetSupportChannelListType()
        {
            logger.Debug("Start GetSupportChannelListType");
            ICChannelList.ChannelListType[] supportTypes;
            if (!channelListControl.GetSupportChannelListType(out supportTypes))
            {
                var errorMessage = ICIvyManager.GetLastErrorMessage().GetDescription();
                var exceptionMessage = "Can't stop record " + errorMessage;
                logger.Error(exceptionMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), exceptionMessage);
            }
            logger.Debug("End GetSupportChannelListType");
            return supportTypes;
        }

        /// <summary>
        ///   현재 Main TV의 ChannelListType을 가져옵니다.
        /// </summary>
        /// <param name="currentTvListTyp"> Main TV의 ChannelListType</param>
        /// <summary>
        /// Get ChannelListType of current Main TV.
        /// </summary>
        /// <param name="currentTvListTyp">Channel List Type of current Main TV</param>
        private ICChannelList.ChannelListType GetCurrentMainTVChannelListType()
        {
            logger.Debug("Start GetCurrentMainTVChannelListType");
            ICChannelList.ChannelListType currentTvListType;

            if (!channelListControl.GetCurrentMainTVChannelListType(out currentTvListType))
            {
                var errorMessage = ICIvyManager.GetLastErrorMessage().GetDescription();
                var exceptionMessage = "Can't stop record " + errorMessage;
                logger.Error(exceptionMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), exceptionMessage);
            }
            logger.Debug("End GetCurrentMainTVChannelListType");
            return currentTvListType;
        }

        /// <summary>
        ///   현재 Main TV의 AntennaMode를 설정합니다.
        /// </summary>
        /// <param name="newAntennaMode"> 설정 할 타겟 Antenna mode </param>
        /// <summary>
        /// Set AntennaMode of current Main TV.
        /// </summary>
        /// <param name="newAntennaMode">Target Antenna Mode</param>
        private void SetAntennaMode(ICChannel.AntennaMode newAntennaMode)
        {
            logger.Debug("Start SetAntennaMode");
            if (!channelListControl.SetAntennaMode(newAntennaMode))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var errorMessage = "Can't set antenna mode " + error;
                logger.Error(errorMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errorMessage);
            }
            logger.Debug("End SetAntennaMode");
        }

        /// <summary>
        ///   현재 Main TV의 AntennaMode를 가져옵니다.
        /// </summary>
        /// <param name="currentAntennaMode"> 현재 Antenna mode </param>
        /// <summary>
        /// Get AntennaMode of current Main TV
        /// </summary>
        /// <param name="currentAntennaMode">current Antenna mode</param>
        private void GetAntennaMode(out ICChannel.AntennaMode currentAntennaMode)
        {
            logger.Debug("Start GetAntennaMode");
            // Initialized first because the native call takes it by ref and reads the incoming
            // value.
            currentAntennaMode = default(ICChannel.AntennaMode);
            if (!channelListControl.GetAntennaMode(ref currentAntennaMode))
            {
                var error = ICIvyManager.GetLastErrorMessage().GetDescription();
                var errorMessage = "Can't get antenna mode " + error;
                logger.Error(errorMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), errorMessage);
            }
            logger.Debug("End GetAntennaMode");
        }

        /// <summary>
        ///   해당 채널의 현재 프로그램을 가져옵니다.
        ///   시간에 반응하도록 Polling을 사용해서 지속적으로 현재 프로그램 기준에 대한 정보를 갱신해야 합니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널 </param>
        /// <returns> 해당 채널에 대한 현재 프로그램 정보 </returns>
        /// <summary>
        /// Get current program of target channel.
        /// It should refresh the information continuously using polling based on the current program to respond in time.
        /// </summary>
        /// <param name="channel">target channel</param>
        /// <returns>Information about current program of target channel</returns>
        private ICProgram GetCurrentProgram(ICChannel channel)
        {
            logger.Debug("Start GetCurrentProgram");
            ICProgram currentProgram;
            // Gives only the programme airing at the moment of the call, so callers must poll to
            // keep it current.
            if (!channel.GetCurrentProgram(out currentProgram))
            {
                var errorMessage = ICIvyManager.GetLastErrorMessage().GetDescription();
                var exceptionMessage = "Can't get current program " + errorMessage;
                logger.Error(exceptionMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), exceptionMessage);
            }
            logger.Debug("End GetCurrentProgram");
            return currentProgram;
        }

        /// <summary>
        ///   모든 채널에 대한 프로그램리스트를 가져옵니다. 
        /// </summary>
        /// <param name="programs"> 모든 프로그램의 리스트</param>
        /// <summary>
        /// Get all programs of all channels.
        /// </summary>
        /// <param name="programs">All program list</param>
        private void GetProgramList(out ICProgram[] programs)
        {
            logger.Debug("Start GetProgramList");
            IvyProperty[] input = new IvyProperty[0];
            // Returns programmes for every channel in one call, which can be large compared with
            // the per-channel query.
            if (!programListControl.GetList(input, out programs))
            {
                var errorMessage = ICIvyManager.GetLastErrorMessage().GetDescription();
                var exceptionMessage = "Can't get program list " + errorMessage;
                logger.Error(exceptionMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), exceptionMessage);
            }
            logger.Debug("End GetProgramList");
        }

        /// <summary>
        ///   해당 채널의 모든 프로그램 정보를 가져옵니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널 </param>
        /// <param name="programs"> 타겟 채널의 모든 프로그램 리스트</param>
        /// <summary>
        /// Get program information of target channel.
        /// </summary>
        /// <param name="channel">target channel</param>
        /// <param name="programs">Program list of target channel</param>
        private ICProgram[] GetProgramsFromChannel(ICChannel channel)
        {
            logger.Debug("Start GetProgramsFromChannel");
            ICProgram[] programs;
            IvyProperty[] input = new IvyProperty[0];
            if (!channel.GetAllPrograms(input, out programs))
            {
                var errorMessage = ICIvyManager.GetLastErrorMessage().GetDescription();
                var exceptionMessage = "Can't get program list " + errorMessage;
                logger.Error(exceptionMessage);
                throw new IvyCoreException((IVY_ERROR_CODES)ICIvyManager.GetLastErrorMessage().GetErrorCode(), exceptionMessage);
            }
            logger.Debug("End GetProgramsFromChannel");
            return programs;
        }
        #endregion

        #region ------------ Common Get Functions for IvyCoreBridge Proxy ------------
        /// <summary>
        ///   모든 채널에 대한 프로그램리스트를 가져옵니다. 
        /// </summary>
        /// <returns> 모든 프로그램의 리스트</returns>
        /// <summary>
        /// Get all programs of all channels.
        /// </summary>
        /// <returns>All program list</returns>
        public List<ProgramInfo> GetProgramList()
        {
            ICProgram[] programs;
            GetProgramList(out programs);
            return programs.ToManaged().ToList();
        }


        /// <summary>
        ///   해당 채널의 모든 프로그램 정보를 가져옵니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널 </param>
        /// <returns> 타겟 채널의 모든 프로그램 리스트</returns>
        /// <summary>
        /// Get program information of target channel.
        /// </summary>
        /// <param name="channel">target channel</param>
        /// <returns>Program list of target channel</returns>
        public List<ProgramInfo> GetProgramsFromChannel(ChannelInfo channel)
        {
            CheckChannelInfo(channel);
            // The null check must run first because the native handle is dereferenced here.
            return GetProgramsFromChannel(channel.currentChannel).ToManaged().ToList();
        }

        /// <summary>
        ///   RecordChannel을 curRecordChannel1과 curRecordChannel2 인자에 담은 결과를 return합니다.
        /// </summary>
        /// <param name="channel1"> Record Channel 1의 정보 (null이면 Record Channel 1은 Record하지 않음) </param>
        /// <param name="channel2"> Record Channel 2의 정보 (null이면 Record Channel 2는 Record하지 않음) </param>
        /// <summary>
        ///   Get current Record channel 1 and Record channel 2.
        /// </summary>
        /// <param name="channel1"> Receive Record Channel 1 information (Not recoding Record Channel 1 if it is null)</param>
        /// <param name="channel2"> Receive Record Channel 2 information(Not recoding Record Channel 2 if it is null)</param>
        public void GetRecordChannel(out ChannelInfo channel1, out ChannelInfo channel2)
        {
            ICChannel ch1, ch2;
            GetRecordChannel(out ch1, out ch2);
            // A null native channel must map to null, because null here means that slot is not
            // recording.
            channel1 = ch1.ToManaged();
            channel2 = ch2.ToManaged();
        }



        /// <summary>
        ///   해당 채널에 대한 instant Recording을 시작합니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널의 정보 </param>
        /// <summary>
        /// start recording channel
        /// </summary>
        /// <param name="channel">target channel</param>
        public void StartInstantRecording(ChannelInfo channel)
        {
            CheckChannelInfo(channel);
            StartInstantRecording(channel.currentChannel);
        }

        /// <summary>
        ///   해당 채널의 기록물에 대한 duration을 설정합니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널의 정보 </param>
        /// <param name="duration"> 타겟 채널에 대한 Instant Recording 길이설정 (분 단위) </param>
        /// <summary>
        /// Set durations of the record of target channel.
        /// </summary>
        /// <param name="channel">target channel</param>
        /// <param name="duration">Set durations of the record of target channel(Unit is minute)</param>
        public void SetRecordDuration(ChannelInfo channel, string duration)
        {
            CheckChannelInfo(channel);
            // Checked in order: present, integer, then range, so each failure gets its own
            // message.
            if (string.IsNullOrEmpty(duration))
                throw new IvyCoreException("duration is empty or null");

            int durationValue;
            if (!int.TryParse(duration, out durationValue))
                throw new IvyCoreException("duration is not int value");

            // Minutes, 0 to 360 inclusive; for example "90" passes and "361" or "-1" is rejected
            // before reaching the device.
            if (durationValue < 0 || durationValue > 360)
                throw new IvyCoreException("invalid value of duration for recording");

            // Sends the original string, not the parsed value, so a value like "+90" reaches the
            // native call as typed.
            SetRecordDuration(channel.currentChannel, duration);
        }

        /// <summary>
        ///   해당 채널에 대한 Recording을 종료합니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널 </param>
        /// <summary>
        /// Stop recording channel.
        /// </summary>
        /// <param name="channel">target channel</param>
        public void StopRecord(ChannelInfo channel)
        {
            CheckChannelInfo(channel);
            StopRecord(channel.currentChannel);
        }

        /// <summary>
        ///   현재 지원 가능한 ChannelListType을 가져옵니다.
        /// </summary>
        /// <returns> 지원 가능한 ChannelListType에 대한 정보 </returns>
        /// <summary>
        /// Get all supported Channel List Type.
        /// </summary>
        /// <returns>Information about supported Channel List Type</returns>
        List<ChannelListTypeInfo> IChannelBehavior.GetSupportChannelListType()
        {
            // Explicit interface implementation because a private method of the same name and
            // signature already exists.
            return GetSupportChannelListType().ToManaged().ToList();
        }

        /// <summary>
        ///   현재 Main TV의 ChannelListType을 가져옵니다.
        /// </summary>
        /// <returns> Main TV의 ChannelListType</returns>
        /// <summary>
        /// Get ChannelListType of current Main TV.
        /// </summary>
        /// <returns>Channel List Type of current Main TV</returns>
        ChannelListTypeInfo IChannelBehavior.GetCurrentMainTVChannelListType()
        {
            return GetCurrentMainTVChannelListType().ToManaged();
        }

        /// <summary>
        ///   현재 Main TV의 AntennaMode를 설정합니다.
        /// </summary>
        /// <param name="newAntennaMode"> 설정 할 타겟 Antenna mode </param>
        /// <summary>
        /// Set AntennaMode of current Main TV.
        /// </summary>
        /// <param name="newAntennaMode">Target Antenna Mode</param>
        public void SetAntennaMode(AntennaMode antenaMode)
        {
            // Converts the managed enum to the native antenna mode before the call.
            SetAntennaMode(antenaMode.ToNative());
        }

        /// <summary>
        ///   해당 채널의 현재 프로그램을 가져옵니다.
        /// </summary>
        /// <param name="channel"> 타겟 채널 </param>
        /// <returns> 해당 채널에 대한 현재 프로그램 정보 </returns>
        /// <summary>
        /// Get current program of target channel.
        /// </summary>
        /// <param name="channel">target channel</param>
        /// <returns>Information about current program of target channel</returns>
        public ProgramInfo GetCurrentProgram(ChannelInfo channel)
        {
            return GetCurrentProgram(channel.currentChannel).ToManaged();
        }

        /// <summary>
        ///   현재 Main TV의 AntennaMode를 가져옵니다.
        /// </summary>
        /// <returns> currentAntennaMode</returns>
        /// <summary>
        /// Get AntennaMode of current Main TV
        /// </summary>
        /// <returns>current Antenna mode</returns>
        public AntennaMode GetAntennaMode()
        {
            ICChannel.AntennaMode antennaMode;
            GetAntennaMode(out antennaMode);
            return antennaMode.ToManaged();
        }

        /// <summary>
        /// Both the wrapper and its native handle must be present; a wrapper built without a native
        /// channel cannot be sent to the device.
        /// </summary>
        private static void CheckChannelInfo(ChannelInfo channel)
        {
            if (channel == null)
                throw new ChannelException(Helpers.Enums.ExceptionCategory.InvalidArgs_Error, "channel is null");

            // 여기는 type 을 체크하는것 보다 instance 가 필요함!
            if (channel.currentChannel == null)
                throw new ChannelException("channel.currentChannel is null");
        }
        #endregion

        #region ----- Update Events -------
        /// <summary>
        /// Only relays the notification; listeners must call GetRecordChannel themselves to read
        /// the new channels.
        /// </summary>
        internal void UpdateRecordChannels()
        {
            if (RecordChannelChanged != null)
                RecordChannelChanged();
        }
        #endregion
    }

}
