/*
 * Builds the editable state of a schedule entry form: a channel list taken from the connected
 * device, an antenna label for each channel type, a repeat type, seven weekday toggles, and date
 * and time values. Picking an antenna filters the channels and selects the first match. Picking a
 * repeat type rewrites which weekdays are pressed and whether the user may toggle them. Each
 * setter raises a property change so bound views refresh. The constructor must fill the channel
 * list and the weekday array before the selections are set, because those setters read both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Abstract;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Models
{
    public class AddScheduleModel : BaseModel
    {
        private ChannelModel selectedChannel;
        /// <summary>
        /// Its key filters SortChannelList; the string is the antenna label shown for that channel
        /// type.
        /// </summary>
        private KeyValuePair<ChannelType, string> selectedAntenna;
        /// <summary>
        /// Wrapped channels of the connected device, filled once in the constructor and not
        /// replaced afterwards.
        /// </summary>
        private List<ChannelModel> ChannelList;
        private Dictionary<ChannelType, string> antennaList;
        private RepeatType selectedRepeatType;
        private WeekDayModel[] weekDays;
        private DateTime dateTime;
        private DateTime startTime;
        private DateTime endTime;
        public ManualCycle Days { get; set; }

        public ChannelModel SelectedChannel
        {
            get { return selectedChannel; }
            set
            {
                selectedChannel = value;
                this.RisePropertyChanged("SelectedChannel");
            }
        }
        public KeyValuePair<ChannelType, string> SelectedAntenna
        {
            get { return selectedAntenna; }
            set
            {
                selectedAntenna = value;
                this.RisePropertyChanged("SelectedAntenna");
                this.RisePropertyChanged("SortChannelList");
                // Runs after the notifications so the first channel of the new type becomes
                // selected; if no channel has that type, FirstOrDefault yields null.
                this.SelectedChannel = SortChannelList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Built fresh on every read, so callers get a new list each time; the antenna setter
        /// raises a change for this name so bindings read it again.
        /// </summary>
        public List<ChannelModel> SortChannelList
        {
            get { return ChannelList.Where(c => c.Type == SelectedAntenna.Key).ToList(); }
        }

        public Dictionary<ChannelType, string> AntennaList
        {
            get { return antennaList; }
            set { antennaList = value; }
        }

        public RepeatType[] RepeatTypeList
        {
            // Enum.GetValues returns values ordered by their underlying number, so the
            // constructor's FirstOrDefault picks the lowest-valued repeat type.
            get { return (RepeatType[])Enum.GetValues(typeof(RepeatType)); }
        }

        public RepeatType SelectedRepeatType
        {
            get { return selectedRepeatType; }
            set
            {
                selectedRepeatType = value;
                this.RisePropertyChanged("SelectedRepeatType");
                // Assumes WeekDays is already set; index 0 is Sunday and 6 is Saturday, as the
                // constructor lays them out. Every case except MANUAL disables the toggles, so the
                // user cannot change the pattern by hand.
                switch (value)
                {
                    case RepeatType.ONCE:
                        foreach (var day in WeekDays)
                        {
                            day.IsPressed = false;
                            day.IsEnabled = false;
                        }
                        break;
                    case RepeatType.EVERYDAY:
                        foreach (var day in WeekDays)
                        {
                            day.IsPressed = true;
                            day.IsEnabled = false;
                        }
                        break;
                    case RepeatType.SATSUN:
                        // Presses only indices 0 and 6, that is Sunday and Saturday, and clears
                        // the rest.
                        for (int i = 0; i < WeekDays.Length; i++)
                        {
                            if (i == 0 || i == 6)
                            {
                                WeekDays[i].IsPressed = true;
                            }
                            else
                            {
                                WeekDays[i].IsPressed = false;
                            }
                            WeekDays[i].IsEnabled = false;
                        }
                        break;
                    case RepeatType.MONFRI:
                        // Example: i = 0 (Sunday) and i = 6 (Saturday) are cleared, while i = 1
                        // through 5 (Monday to Friday) are pressed.
                        for (int i = 0; i < WeekDays.Length; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    {
                                        WeekDays[i].IsPressed = false;
                                        break;
                                    }
                                case 6:
                                    {
                                        WeekDays[i].IsPressed = false;
                                        break;
                                    }
                                default:
                                    {
                                        WeekDays[i].IsPressed = true;
                                        break;
                                    }
                            }
                            WeekDays[i].IsEnabled = false;
                        }
                        break;
                    case RepeatType.MANUAL:
                        // Clears every day and unlocks them all so the user picks days one by one.
                        foreach (var day in WeekDays)
                        {
                            day.IsEnabled = true;
                            day.IsPressed = false;
                        }
                        break;
                }
            }
        }
        public WeekDayModel[] WeekDays
        {
            get { return weekDays; }
            set
            {
                weekDays = value;
                this.RisePropertyChanged("WeekDays");
            }
        }
        public DateTime DateTime
        {
            get { return dateTime; }
            set
            {
                dateTime = value;
                this.RisePropertyChanged("DateTime");
            }
        }
        public DateTime StartTime
        {
            get { return startTime; }
            set
            {
                startTime = value;
                this.RisePropertyChanged("StartTime");
            }
        }

        public DateTime EndTime
        {
            get { return endTime; }
            set
            {
                endTime = value;
                this.RisePropertyChanged("EndTime");
            }
        }

        public AddScheduleModel()
        {

            ChannelList = new List<ChannelModel>();
            // Dereferences the whole chain, so a null main view model, connection manager or
            // connected device throws here; the model can only be built while a device is
            // connected.
            IChannelBehavior channelBehavior = MainViewModel.Instance.IvyCore.ConnectionManager.connectedDevice.ChannelManager;
            foreach (var channel in channelBehavior.ChannelList)
            {
                ChannelList.Add(new ChannelModel()
                {
                    ChannelInfo = channel
                });
            }

            antennaList = new Dictionary<ChannelType, string>();
            // Keys come from distinct channel types, so Add never meets a duplicate; each label
            // comes from the converter for that type.
            this.ChannelList.Select(c => c.Type).Distinct().ToList().ForEach(channelType => antennaList.Add(channelType, Helpers.ChannelTypeAntennaTypeConverter.GetAntennaTypeFromChannelType(channelType)));
            // Must come before SelectedRepeatType is set at the end, because that setter walks
            // this array.
            WeekDays = new WeekDayModel[7];
            WeekDays[0] = new WeekDayModel() { ManualCycle = ManualCycle.SUNDAY };
            WeekDays[1] = new WeekDayModel() { ManualCycle = ManualCycle.MONDAY };
            WeekDays[2] = new WeekDayModel() { ManualCycle = ManualCycle.TUESDAY };
            WeekDays[3] = new WeekDayModel() { ManualCycle = ManualCycle.WEDNESDAY };
            WeekDays[4] = new WeekDayModel() { ManualCycle = ManualCycle.THURSDAY };
            WeekDays[5] = new WeekDayModel() { ManualCycle = ManualCycle.FRIDAY };
            WeekDays[6] = new WeekDayModel() { ManualCycle = ManualCycle.SATURDAY };
            // On an empty dictionary this gives the default pair; its key then filters an empty
            // SortChannelList, so the selected channel becomes null.
            this.SelectedAntenna = AntennaList.FirstOrDefault();
            this.SelectedChannel = SortChannelList.FirstOrDefault();
            this.SelectedRepeatType = RepeatTypeList.FirstOrDefault();

            // Seeds the date with the current local time; StartTime and EndTime keep their default
            // value.
            this.DateTime = System.DateTime.Now;
        }

    }
}
