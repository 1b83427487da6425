/*
 * Presents one guide entry to the view. Name, number, title, times and details read and write
 * through a wrapped ProgramInfo, while the schedule-recorded, schedule-viewed and current flags
 * live only in this model. ProgramInfo must be assigned before the properties that go through it
 * are used. FullName joins four of the fields into one line of text.
 */
using System;
using ValroVo.IvyCore.Models;

namespace ValroVo.App.Models
{
    public class ProgramModel : BaseModel
    {
        private ProgramInfo programInfo;
        /// <summary>
        /// These three flags start false and are not stored in ProgramInfo, so swapping the info
        /// leaves them unchanged.
        /// </summary>
        private bool isScheduleRecorded = false;
        private bool isScheduleViewed = false;
        private bool isCurrent = false;

        public ProgramModel()
        {
        }

        public ProgramInfo ProgramInfo
        {
            get
            {
                return programInfo;
            }
            // Replacing the info raises only the ProgramInfo notification, not one for each
            // property that goes through it or for FullName.
            set
            {
                programInfo = value;
                this.RisePropertyChanged("ProgramInfo");
            }
        }

        #region ProgramInfo
        public string DisplayName
        {
            get
            {
                return programInfo.DisplayName;
            }
            set
            {
                programInfo.DisplayName = value;
                this.RisePropertyChanged("DisplayName");
            }
        }

        public int DisplayNumber
        {
            get
            {
                return programInfo.DisplayNumber;
            }
            set
            {
                programInfo.DisplayNumber = value;
                this.RisePropertyChanged("DisplayNumber");
            }
        }

        public string Title
        {
            get
            {
                return programInfo.Title;
            }
            set
            {
                programInfo.Title = value;
                this.RisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// StartTime and EndTime are stored independently, and nothing here checks that the end
        /// comes after the start.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return programInfo.StartTime;
            }
            set
            {
                programInfo.StartTime = value;
                this.RisePropertyChanged("StartTime");
            }
        }

        public DateTime EndTime
        {
            get
            {
                return programInfo.EndTime;
            }
            set
            {
                programInfo.EndTime = value;
                this.RisePropertyChanged("EndTime");
            }
        }

        /// <summary>
        /// Kept in this model even though it sits in the ProgramInfo region.
        /// </summary>
        public bool IsScheduleRecorded
        {
            get
            {
                return isScheduleRecorded;
            }
            set
            {
                isScheduleRecorded = value;
                this.RisePropertyChanged("IsScheduleRecorded");
            }
        }

        public bool IsScheduleViewed
        {
            get
            {
                return isScheduleViewed;
            }
            set
            {
                isScheduleViewed = value;
                this.RisePropertyChanged("IsScheduleViewed");
            }
        }

        /// <summary>
        /// Writing DetailedInfo or any other part of FullName does not announce FullName.
        /// </summary>
        public string DetailedInfo
        {
            get
            {
                return programInfo.DetailedInfo;
            }
            set
            {
                programInfo.DetailedInfo = value;
                this.RisePropertyChanged("DetailedInfo");
            }
        }

        public bool IsCurrent
        {
            get
            {
                return isCurrent;
            }
            set
            {
                isCurrent = value;
                this.RisePropertyChanged("IsCurrent");
            }
        }

        #endregion ProgramInfo

        public string FullName
        {
            get
            {
                // Title "News", DisplayName "Ch A", DisplayNumber 5 and DetailedInfo "Daily" give
                // "News - Ch A - 5 - Daily". A null part prints as empty between its separators.
                return string.Format("{0} - {1} - {2} - {3}", this.Title, this.DisplayName, this.DisplayNumber, this.DetailedInfo);
            }
        }
    }
}
