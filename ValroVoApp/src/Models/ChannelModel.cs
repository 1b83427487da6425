/*
 * Presents one broadcast channel to the view. Most properties read and write straight through a
 * wrapped ChannelInfo and raise a change notification under their own name, while the current
 * flag, program name, recorded flag and scheduled flag live only in this model. ChannelInfo has to
 * be assigned before any property that goes through it is used. Read-only properties build display
 * text from the stored numbers, name and antenna mode, and IsProgram compares the program name
 * with the no-information resource text.
 */
using System;
using System.Net.NetworkInformation;
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class ChannelModel : BaseModel
    {
        /// <summary>
        /// Read once when the type initializes, so it keeps the resource text of the culture active
        /// at that moment. IsProgram works only if callers assign ProgramName this same string for
        /// channels that have no program data.
        /// </summary>
        public static readonly string NoInfoName = Properties.Resources.COM_SID_NO_INFORMATION;

        /// <summary>
        /// Backs every property in the ChannelInfo region except ProgramName, IsRecorded and
        /// IsScheduled, which use their own fields.
        /// </summary>
        private ChannelInfo channelInfo;
        /// <summary>
        /// Starts false and is kept in this model, so swapping ChannelInfo leaves it unchanged.
        /// </summary>
        private bool isCurrent = false;
        private string programName;
        private bool isRecorded = false;
        private bool isScheduled = false;
        public ChannelModel()
        {
            
        }

        /// <summary>
        /// Replacing the wrapped info raises only the ChannelInfo notification. Bindings to
        /// DisplayName, Format and the other properties that go through it are not told, and
        /// neither are FullNumber, FullName, FullNameWithAntenna or IsAnalog.
        /// </summary>
        public ChannelInfo ChannelInfo
        {
            get { return channelInfo; }
            set
            {
                channelInfo = value;
                this.RisePropertyChanged("ChannelInfo");
            }
        }

        public bool IsCurrent
        {
            get { return isCurrent; }
            set
            {
                isCurrent = value;
                this.RisePropertyChanged("IsCurrent");
            }
        }

        #region ChannelInfo

        public int DisplayNumber
        {
            get { return channelInfo.DisplayNumber; }
            set
            {
                channelInfo.DisplayNumber = value;
                this.RisePropertyChanged("DisplayNumber");
            }
        }

        /// <summary>
        /// DisplayName feeds FullName and FullNameWithAntenna, but only its own name is announced
        /// here.
        /// </summary>
        public string DisplayName
        {
            get { return channelInfo.DisplayName; }
            set
            {
                channelInfo.DisplayName = value;
                this.RisePropertyChanged("DisplayName");
            }
        }

        public ChannelType Type
        {
            get { return channelInfo.Type; }
            set
            {
                channelInfo.Type = value;
                this.RisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// The enum member's name is the first word of FullNameWithAntenna.
        /// </summary>
        public AntennaMode AntennaMode
        {
            get { return channelInfo.AntennaMode; }
            set
            {
                channelInfo.AntennaMode = value;
                this.RisePropertyChanged("AntennaMode");
            }
        }

        public bool IsLocked
        {
            get { return channelInfo.IsLocked; }
            set
            {
                channelInfo.IsLocked = value;
                this.RisePropertyChanged("IsLocked");
            }
        }

        /// <summary>
        /// Changing MajorNumber or MinorNumber raises only its own notification, so bindings to
        /// FullNumber, FullName and FullNameWithAntenna show the new text only when they read
        /// again.
        /// </summary>
        public int MajorNumber
        {
            get { return channelInfo.MajorNumber; }
            set
            {
                channelInfo.MajorNumber = value;
                this.RisePropertyChanged("MajorNumber");
            }
        }

        public int MinorNumber
        {
            get { return channelInfo.MinorNumber; }
            set
            {
                channelInfo.MinorNumber = value;
                this.RisePropertyChanged("MinorNumber");
            }
        }

        /// <summary>
        /// Kept in this model, not in ChannelInfo. IsProgram compares it, but no IsProgram
        /// notification is raised when it changes.
        /// </summary>
        public string ProgramName
        {
            get { return programName; }
            set
            {
                programName = value;
                this.RisePropertyChanged("ProgramName");
            }
        }

        public int ProgramNumber
        {
            get { return channelInfo.ProgramNumber; }
            set
            {
                channelInfo.ProgramNumber = value;
                this.RisePropertyChanged("ProgramNumber");
            }
        }

        /// <summary>
        /// Format is a set of flags; IsAnalog tests one of them, and writing here does not announce
        /// IsAnalog.
        /// </summary>
        public ChannelFormat Format
        {
            get { return channelInfo.Format; }
            set
            {
                channelInfo.Format = value;
                this.RisePropertyChanged("Format");
            }
        }

        public bool IsFavorite
        {
            get { return channelInfo.IsFavorite; }
            set
            {
                channelInfo.IsFavorite = value;
                this.RisePropertyChanged("IsFavorite");
            }
        }

        /// <summary>
        /// FavoriteFolder, IsFavorite and the five FolderOrder values below are independent fields
        /// of the wrapped info, and nothing here keeps them consistent with each other.
        /// </summary>
        public ChannelFavoriteFolder FavoriteFolder
        {
            get { return channelInfo.FavoriteFolder; }
            set
            {
                channelInfo.FavoriteFolder = value;
                this.RisePropertyChanged("FavoriteFolder");
            }
        }

        public bool IsAdded
        {
            get { return channelInfo.IsAdded; }
            set
            {
                channelInfo.IsAdded = value;
                this.RisePropertyChanged("IsAdded");
            }
        }

        public bool IsSearched
        {
            get { return channelInfo.IsSearched; }
            set
            {
                channelInfo.IsSearched = value;
                this.RisePropertyChanged("IsSearched");
            }
        }

        public bool IsModifiedName
        {
            get { return channelInfo.IsModifiedName; }
            set
            {
                channelInfo.IsModifiedName = value;
                this.RisePropertyChanged("IsModifiedName");
            }
        }

        public bool IsHidden
        {
            get { return channelInfo.IsHidden; }
            set
            {
                channelInfo.IsHidden = value;
                this.RisePropertyChanged("IsHidden");
            }
        }

        public bool IsScrambled
        {
            get { return channelInfo.IsScrambled; }
            set
            {
                channelInfo.IsScrambled = value;
                this.RisePropertyChanged("IsScrambled");
            }
        }

        public int PredefinedChannelNumber
        {
            get { return channelInfo.PredefinedChannelNumber; }
            set
            {
                channelInfo.PredefinedChannelNumber = value;
                this.RisePropertyChanged("PredefinedChannelNumber");
            }
        }

        /// <summary>
        /// Each folder order is a separate int, and a value written to one folder does not affect
        /// the other four.
        /// </summary>
        public int FolderOneOrder
        {
            get { return channelInfo.FolderOneOrder; }
            set
            {
                channelInfo.FolderOneOrder = value;
                this.RisePropertyChanged("FolderOneOrder");
            }
        }

        public int FolderTwoOrder
        {
            get { return channelInfo.FolderTwoOrder; }
            set
            {
                channelInfo.FolderTwoOrder = value;
                this.RisePropertyChanged("FolderTwoOrder");
            }
        }

        public int FolderThreeOrder
        {
            get { return channelInfo.FolderThreeOrder; }
            set
            {
                channelInfo.FolderThreeOrder = value;
                this.RisePropertyChanged("FolderThreeOrder");
            }
        }

        public int FolderFourOrder
        {
            get { return channelInfo.FolderFourOrder; }
            set
            {
                channelInfo.FolderFourOrder = value;
                this.RisePropertyChanged("FolderFourOrder");
            }
        }

        public int FolderFiveOrder
        {
            get { return channelInfo.FolderFiveOrder; }
            set
            {
                channelInfo.FolderFiveOrder = value;
                this.RisePropertyChanged("FolderFiveOrder");
            }
        }

        public string SatelliteId
        {
            get { return channelInfo.SatelliteId; }
            set 
            {
                channelInfo.SatelliteId = value;
                this.RisePropertyChanged("SatelliteId");
            }
        }

        public bool IsAstraHDBouquetOne
        {
            get { return channelInfo.IsAstraHDBouquetOne; }
            set
            {
                channelInfo.IsAstraHDBouquetOne = value;
                this.RisePropertyChanged("IsAstraHDBouquetOne");
            }
        }

        public bool IsAstraHDBouquetTwo
        {
            get { return channelInfo.IsAstraHDBouquetTwo; }
            set
            {
                channelInfo.IsAstraHDBouquetTwo = value;
                this.RisePropertyChanged("IsAstraHDBouquetTwo");
            }
        }

        public bool IsAstraHDBouquetThree
        {
            get { return channelInfo.IsAstraHDBouquetThree; }
            set
            {
                channelInfo.IsAstraHDBouquetThree = value;
                this.RisePropertyChanged("IsAstraHDBouquetThree");
            }
        }

        public bool IsAstraHDBouquetFour
        {
            get { return channelInfo.IsAstraHDBouquetFour; }
            set
            {
                channelInfo.IsAstraHDBouquetFour = value;
                this.RisePropertyChanged("IsAstraHDBouquetFour");
            }
        }

        /// <summary>
        /// Like IsScheduled, stored only in this model, so assigning a new ChannelInfo leaves it
        /// unchanged.
        /// </summary>
        public bool IsRecorded
        {
            get { return isRecorded; }
            set
            {
                isRecorded = value;
                this.RisePropertyChanged("IsRecorded");
            }
        }

        public bool IsScheduled
        {
            get { return isScheduled; }
            set
            {
                isScheduled = value;
                this.RisePropertyChanged("IsScheduled");
            }
        }

        #endregion ChannelInfo


        /// <summary>
        /// True whenever the CHANNEL_ANALOG flag is set, even if other format flags are set
        /// alongside it.
        /// </summary>
        public bool IsAnalog
        {
            get {
                return Format.HasFlag(ChannelFormat.CHANNEL_ANALOG);
            }
        }

        /// <summary>
        /// The != on strings compares by value, so any program name other than the resource text
        /// counts as a program. An unset ProgramName is null, which also differs from the text, so
        /// it counts as well.
        /// </summary>
        public bool IsProgram { get { return programName != ChannelModel.NoInfoName; } }

        public string FullNumber
        {
            get
            {
                // Either of these two MinorNumber values hides the minor part. For example, major
                // 7 with minor 0 or 65534 gives "7", and major 7 with minor 2 gives "7 - 2".
                if (this.MinorNumber == 65534 || this.MinorNumber == 0)
                {
                    return string.Format("{0}", this.MajorNumber);
                }

                return string.Format("{0} - {1}", this.MajorNumber, this.MinorNumber);
            }
        }

        public string FullName
        {
            get
            {
                // Puts the number text before the name, so "7 - 2" and "News" give "7 - 2 News".
                return string.Format("{0} {1}", this.FullNumber, this.DisplayName);
            }
        }

        /// <summary>
        /// The antenna mode name followed by FullName, which already begins with FullNumber. For
        /// example, it gives "AIR 7 - 2 News".
        /// </summary>
        public string FullNameWithAntenna
        {
            get
            {
                // Enum.GetName returns null for a value the enum does not define, and
                // string.Format prints null as empty, so the result then starts with a single
                // space.
                return string.Format("{0} {1}", Enum.GetName(typeof(AntennaMode), this.AntennaMode), this.FullName);
            }
        }
    }
}
