using IvyCoreBridge;
using ValroVo.IvyCore.Helpers;
using System;

namespace ValroVo.IvyCore.Models
{
    /// <summary>
    /// Managed snapshot of a device channel; fields are plain public fields, so changing them here
    /// does not change the device channel.
    /// </summary>
    public class ChannelInfo
    {
        #region Fields (1) 

        /// <summary>
        /// Native handle the snapshot came from; the schedule checks require a handle like this
        /// before a call is forwarded to the device.
        /// </summary>
        internal ICChannel currentChannel;

        #endregion Fields 

        #region Properties (28) 

        /// <summary>
        /// Gets or sets the displayname.
        /// </summary>
        public string DisplayName;
        /// <summary>
        /// Gets or sets the displaynumber.
        /// </summary>
        public int DisplayNumber;
        /// <summary>
        /// Gets or sets the faveriteFolder.
        /// </summary>
        public ChannelFavoriteFolder FavoriteFolder;
        /// <summary>
        /// Gets the folder1order.
        /// </summary>
        public int FolderOneOrder;
        /// <summary>
        /// Gets the folder2order.
        /// </summary>
        public int FolderTwoOrder;
        /// <summary>
        /// Gets the folder3order.
        /// </summary>
        public int FolderThreeOrder;
        /// <summary>
        /// Gets the folder4order.
        /// </summary>
        public int FolderFourOrder;
        /// <summary>
        /// Gets the folder5order.
        /// </summary>
        public int FolderFiveOrder;
        /// <summary>
        /// Gets or sets the formattype.
        /// </summary>
        public ChannelFormat Format;
        /// <summary>
        /// Gets or sets a value indicating whether the channel isadded.
        /// </summary>
        public bool IsAdded;
        /// <summary>
        /// Gets a value indicating whether the channel isastrahdbouquetefour.
        /// </summary>
        public bool IsAstraHDBouquetFour;
        /// <summary>
        /// Gets a value indicating whether the channel isastrahdbouqueteone.
        /// </summary>
        public bool IsAstraHDBouquetOne;
        /// <summary>
        /// Gets a value indicating whether the channel isastrahdbouquetethree.
        /// </summary>
        public bool IsAstraHDBouquetThree;
        /// <summary>
        /// Gets a value indicating whether the channel isastrahdbouquettwo.
        /// </summary>
        public bool IsAstraHDBouquetTwo;
        /// <summary>
        /// Gets or sets a value indicating whether the channel isfavorite.
        /// </summary>
        public bool IsFavorite;
        /// <summary>
        /// Gets or sets a value indicating whether the channel ishidden.
        /// </summary>
        public bool IsHidden;
        /// <summary>
        /// Gets or sets a value indicating whether the channel islocked.
        /// </summary>
        public bool IsLocked;
        /// <summary>
        /// Gets or sets a value indicating whether the channel ismodifiedname.
        /// </summary>
        public bool IsModifiedName;
        /// <summary>
        /// Gets or sets a value indicating whether the channel isscrambled.
        /// </summary>
        public bool IsScrambled;
        /// <summary>
        /// Gets or sets a value indicating whether the channel issearched.
        /// </summary>
        public bool IsSearched;
        /// <summary>
        /// Gets or sets the majornumber.
        /// </summary>
        public int MajorNumber;
        /// <summary>
        /// Gets or sets the minornumber.
        /// </summary>
        public int MinorNumber;
        /// <summary>
        /// Gets or sets the antennamode.
        /// </summary>
        public AntennaMode AntennaMode;
        /// <summary>
        /// Gets or sets the predefinedchannelnumberchannel.
        /// </summary>
        public int PredefinedChannelNumber;
        /// <summary>
        /// The program number
        /// </summary>
        public int ProgramNumber;
        /// <summary>
        /// Gets or sets the satelliteid.
        /// </summary>
        public string SatelliteId;
        /// <summary>
        /// Gets or sets channel type.
        /// </summary>
        public ChannelType Type;
        /// <summary>
        /// Gets or sets the suportedtype.
        /// </summary>
        public string SuportedType;
        #endregion Properties 
    }
}
