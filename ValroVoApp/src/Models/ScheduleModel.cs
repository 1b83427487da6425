/*
 * Presents one scheduled recording or viewing. Program title, date, times, repeat and record
 * types, flags and series id read and write through a wrapped ScheduleInfo, and each announces its
 * own name. Channel number, channel name and the selection flag are stored only in this model.
 * FullName builds a labelled summary straight from the wrapped info.
 */
using System;
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class ScheduleModel : BaseModel
    {
        private ScheduleInfo scheduleInfo;
        /// <summary>
        /// Backs ChannelNumber; it is kept here and not in ScheduleInfo.
        /// </summary>
        private int channeNumber;  
        private string channelName;
        private bool isSelected;

        public ScheduleModel()
        {

        }

        public ScheduleInfo ScheduleInfo
        {
            get
            {
                return scheduleInfo;
            }
            // Replacing the info announces only ScheduleInfo, not the properties that go through
            // it or FullName.
            set
            {
                scheduleInfo = value;
                this.RisePropertyChanged("ScheduleInfo");
            }
        }

        #region ScheduleInfo
        public string ProgramTitle
        {
            get
            {
                return scheduleInfo.ProgramTitle;
            }
            set
            {
                scheduleInfo.ProgramTitle = value;
                this.RisePropertyChanged("ProgramTitle");
            }
        }

        /// <summary>
        /// ChannelNumber and ChannelName setters only store the value and raise no notification, so
        /// a bound view picks up a change only when it reads the property again.
        /// </summary>
        public int ChannelNumber
        {
            get
            {
                return channeNumber;
            }
            set
            {
                channeNumber = value;
            }
        }

        public string ChannelName
        {
            get
            {
                return channelName;
            }
            set
            {
                channelName = value;
            }
        }

        public string DetailInfo
        {
            get
            {
                return scheduleInfo.DetailInfo;
            }
            set
            {
                scheduleInfo.DetailInfo = value;
                this.RisePropertyChanged("DetailInfo");
            }
        }

        /// <summary>
        /// Date is stored separately from StartTime and EndTime, and nothing here keeps the three
        /// consistent.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return scheduleInfo.Date;
            }
            set
            {
                scheduleInfo.Date = value;
                this.RisePropertyChanged("Date");
            }
        }

        public bool IsRecorded
        {
            get
            {
                return scheduleInfo.IsRecorded;
            }
            set
            {
                scheduleInfo.IsRecorded = value;
                this.RisePropertyChanged("IsRecorded");
            }
        }

        public bool IsViewed
        {
            get
            {
                return scheduleInfo.IsViewed;
            }
            set
            {
                scheduleInfo.IsViewed = value;
                this.RisePropertyChanged("IsViewed");
            }
        }

        /// <summary>
        /// IsOverlapped is only stored and passed through; this model does not work it out from the
        /// times.
        /// </summary>
        public bool IsOverlapped
        {
            get
            {
                return scheduleInfo.IsOverlapped;
            }
            set
            {
                scheduleInfo.IsOverlapped = value;
                this.RisePropertyChanged("IsOverlapped");
            }
        }

        public DateTime StartTime
        {
            get
            {
                return scheduleInfo.StartTime;
            }
            set
            {
                scheduleInfo.StartTime = value;
                this.RisePropertyChanged("StartTime");
            }
        }

        public DateTime EndTime
        {
            get
            {
                return scheduleInfo.EndTime;
            }
            set
            {
                scheduleInfo.EndTime = value;
                this.RisePropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// RepeatType and ManualRepeat are separate fields of the info, so setting one leaves the
        /// other unchanged.
        /// </summary>
        public RepeatType RepeatType
        {
            get
            {
                return scheduleInfo.RepeatType;
            }
            set
            {
                scheduleInfo.RepeatType = value;
                this.RisePropertyChanged("RepeatType");
            }
        }

        /// <summary>
        /// Like the other setters in this region, it raises the notification even when the value is
        /// unchanged.
        /// </summary>
        public RecordType RecordType
        {
            get
            {
                return scheduleInfo.RecordType;
            }
            set
            {
                scheduleInfo.RecordType = value;
                this.RisePropertyChanged("RecordType");
            }
        }

        public string SeriesID
        {
            get
            {
                return scheduleInfo.SeriesID;
            }
            set
            {
                scheduleInfo.SeriesID = value;
                this.RisePropertyChanged("SeriesID");
            }
        }

        /// <summary>
        /// The selection belongs to this model only, so assigning a new ScheduleInfo does not clear
        /// it.
        /// </summary>
        public bool IsSelected {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                this.RisePropertyChanged("IsSelected");
            }
        }

        public ManualCycle ManualRepeat
        {
            get
            {
                return scheduleInfo.ManualRepeat;
            }
            set
            {
                scheduleInfo.ManualRepeat = value;
                this.RisePropertyChanged("ManualRepeat");
            }
        }
        #endregion ScheduleInfo

        public string FullName
        {
            get
            {
                // Reads the info's fields directly, not through the properties. Date is formatted
                // with the current culture's default pattern and RepeatType by its enum name, so
                // title "News" and detail "Daily" give "PI: News - D: " followed by the date, " -
                // DI: Daily - RepT:" and the repeat name.
                return string.Format("PI: {0} - D: {1} - DI: {2} - RepT:{3}", this.scheduleInfo.ProgramTitle, this.scheduleInfo.Date, this.scheduleInfo.DetailInfo, this.scheduleInfo.RepeatType.ToString());
            }
        }
    }
}
