/*
 * Defines numeric codes for channels, channel lists, favorites, antennas, view modes, DRM, device
 * kinds and feature names. The [Flags] enums give each member its own bit so that several can
 * share one int. The rest are sequences or fixed codes naming exactly one case. Some enums number
 * the same concepts differently, so values must be mapped member by member where the bits
 * disagree.
 */
using System;

namespace ValroVo.IvyCore.Helpers
{
    /// <summary>
    /// Every other member is a distinct bit from 0x1 to 0x10000, and CHANNEL_ALL, 0x1FFFF, is
    /// exactly their union; 0x1002 reads as CHANNEL_TV | CHANNEL_ANALOG, and radio is tested with
    /// (format &amp; CHANNEL_RADIO) != 0.
    /// </summary>
    [Flags]
    public enum ChannelFormat : int
    {
        /*!< Add channel. */
        CHANNEL_ADDED = 0x00000001,
        /*!< TV/Data channel. */
        CHANNEL_TV = 0x00000002,
        /*!< Radio channel. */
        CHANNEL_RADIO = 0x00000004,
        /*!< Other channel which isn't TV/Radio. */
        CHANNEL_DATA_OTHER = 0x00000008,
        /*!< Scrambled channel. */
        CHANNEL_SCRAMBLED = 0x00000010,
        /*!< Searched channel, not an added channel. */
        CHANNEL_SEARCHED = 0x00000020,
        /*!< Favorite channel. */
        CHANNEL_FAVORITE = 0x00000040,
        /*!< My Channel One. */
        CHANNEL_MYCHANNEL_ONE = 0x00000080,
        /*!< My Channel Two. */
        CHANNEL_MYCHANNEL_TWO = 0x00000100,
        /*!< My Channel Three. */
        CHANNEL_MYCHANNEL_THREE = 0x00000200,
        /*!< My Channel Four. */
        CHANNEL_MYCHANNEL_FOUR = 0x00000400,
        /*!< Locked channel. */
        CHANNEL_LOCKED = 0x00000800,
        /*!< Analog channel. */
        CHANNEL_ANALOG = 0x00001000,
        /*!< Is a channel-name modified. */
        CHANNEL_MODIFIED_CHNAME = 0x00002000,
        /*!< Hidden channel. */
        CHANNEL_HIDDEN = 0x00004000,
        /*!< My Channel Five. */
        CHANNEL_MYCHANNEL_FIVE = 0x00008000,
        /*!< Digital channel, DTV/RADIO */
        CHANNEL_DIGITAL = 0x00010000,
        /*!< All channel except not a channel */
        CHANNEL_ALL = 0x0001FFFF
    }

    /// <summary>
    /// Same five values as FavoriteFolder but without [Flags], so a combined value such as 0x3
    /// formats as "3" rather than as member names.
    /// </summary>
    public enum ChannelFavoriteFolder : int
    {
        FAVORITE_ONE = 0x00000001,
        FAVORITE_TWO = 0x00000002,
        FAVORITE_THREE = 0x00000004,
        FAVORITE_FOUR = 0x00000008,
        FAVORITE_FIVE = 0x00000010
    }

    /// <summary>
    /// Bits 0x1 to 0x8000 are each used once, though not in numeric order (CHLIST_FREE, 0x800,
    /// follows 0x8000), and CHLIST_ALL, 0xFFFF, is the union of all sixteen.
    /// </summary>
    [Flags]
    public enum ChannelListSupportType : int
    {
        /*!<  Support only default list. */
        CHLIST_ADDED                = 0x00000001,
        /*!<  Support TV list. */
        CHLIST_TV                   = 0x00000002,
        /*!<  Support Radio list */
        CHLIST_RADIO                = 0x00000004,
        /*!<  Support etc list. ex)PhotoFrame */
        CHLIST_DATA_OTHER         = 0x00000008,
        /*!<  Support scramble list. */
        CHLIST_SCRAMBLED            = 0x00000010,
        /*!<  Support search list. */
        CHLIST_SEARCHED             = 0x00000020,
        /*!<  Support favorite list. */
        CHLIST_FAVORITE             = 0x00000040,
        /*!<  Support my channel1 list. */
        CHLIST_FAVORITE_ONE       = 0x00000080,
        /*!<  Support my channel2 list. */
        CHLIST_FAVORITE_TWO       = 0x00000100,
        /*!<  Support my channel3 list. */
        CHLIST_FAVORITE_THREE     = 0x00000200,
        /*!<  Support my channel4 list. */
        CHLIST_FAVORITE_FOUR      = 0x00000400,
        /*!<  Support analog list. */
        CHLIST_ANALOG               = 0x00001000,
        /*!<  Support my channel5 list. */
        CHLIST_FAVORITE_FIVE      = 0x00008000,
        /*!<  Support free channel list. */
        CHLIST_FREE                 = 0x00000800,
        /// <summary>
        /// Positions match ChannelFormat but meanings do not: there 0x2000, 0x4000 and 0x800 are
        /// CHANNEL_MODIFIED_CHNAME, CHANNEL_HIDDEN and CHANNEL_LOCKED, while the favorite bits 0x80
        /// to 0x400 and 0x8000 agree, so a raw cast between the two is right only for some bits.
        /// </summary>
        CHLIST_SATELLITE            = 0x00002000,
        CHLIST_ASTRA_HDPLUS         = 0x00004000,
        /*!<  All channel list except not a channel list. */
        CHLIST_ALL                  = 0x0000FFFF
    }

    /// <summary>
    /// Folders sit at 0x1 to 0x10, but ChannelFormat uses 0x80, 0x100, 0x200, 0x400 and 0x8000;
    /// shifting left by 7 maps ONE to FOUR (0x8 &lt;&lt; 7 is 0x400), yet FIVE would land on 0x800,
    /// CHANNEL_LOCKED, so it needs its own case.
    /// </summary>
    [Flags]
    public enum FavoriteFolder : int
    {
        FAVORITE_ONE = 0x00000001,
        FAVORITE_TWO = 0x00000002,
        FAVORITE_THREE = 0x00000004,
        FAVORITE_FOUR = 0x00000008,
        FAVORITE_FIVE = 0x00000010
    }

    /// <summary>
    /// Twenty-five single-bit members cover bits 0 to 24; UNKNOWN_ANTENNA is 0x01000000 rather than
    /// zero, so default(AntennaMode) is 0 and matches no member, and AIR | CABLE is 3.
    /// </summary>
    [Flags]
    public enum AntennaMode : int
    {
        AIR = 0x00000001,
        CABLE = 0x00000002,
        SATELLITE = 0x00000004,
        POD = 0x00000008,
        FREESAT = 0x00000010,
        /// <summary>
        /// Operators are ordered differently from ChannelType (here ASTRA_HD_PLUS precedes BS and
        /// CS, and CI_OP_1/2 come last), so a ChannelType number cannot be computed from a bit
        /// index.
        /// </summary>
        CANALDIGITALSAT = 0x00000020,
        TIVUSAT = 0x00000040,
        CD_TVV = 0x00000080,
        ASTRA_HD_PLUS = 0x00000100,
        TNTSAT = 0x00000200,
        DIGITAL_PLUS = 0x00000400,
        CYFRA_PLUS = 0x00000800,
        DSMART = 0x00001000,
        BS = 0x00002000,
        CS = 0x00004000,
        DIGITURK = 0x00008000,
        SKYD = 0x00010000,
        FRANSAT = 0x00020000,
        NNK = 0x00040000,
        ORF = 0x00080000,
        SKYLINK = 0x00100000,
        CI_OP_1 = 0x00200000,
        CI_OP_2 = 0x00400000,
        FREEVIEWNZ_SAT = 0x00800000,
        UNKNOWN_ANTENNA = 0x01000000,
    }
    /// <summary>
    /// Plain sequence 0 to 3; FORCEVIEW_NORMAL is 0 and so the default.
    /// </summary>
    public enum ForceViewTypeInfo : int
    {
        /*!< Normal type */
        FORCEVIEW_NORMAL = 0,
        /*!< Forced Type*/
        FORCEVIEW_FORCED = 1,
        /*!< ADOFF Type */
        FORCEVIEW_ADOFF = 2,
        /*!< Factory test local file */
        FORCEVIEW_FACTORY_TEST_LOCAL_FILE = 3,
    }
    /// <summary>
    /// Powers of two without [Flags]; EDIT_NO_NONE is the default, and DIGITAL_SWAP |
    /// ANALOG_INSERT, 0x5, formats as "5".
    /// </summary>
    public enum EditChannelNoType : int
    {
        EDIT_NO_NONE = 0x00000000,
        DIGITAL_SWAP = 0x00000001,     /**<  SWAP  (Swapping the DTV/CADV/CATV position)*/
        DIGITAL_INSERT = 0x00000002,     /**<  INSERT  (Insert to the DTV/CADV/CATV position)*/
        ANALOG_INSERT = 0x00000004,     /**<  INSERT  (Insert to the ATV/CATV position) */
        CHANNEL_COPY = 0x00000008      /**< Cloned in other channel*/
    }
    /// <summary>
    /// Implicit values 0 to 4 follow declaration order, so NONE is the default and reordering
    /// changes every value.
    /// </summary>
    public enum CloneViewOtherModeType : int
    {
        CLONEVIEW_OTHERMODE_NONE,
        CLONEVIEW_OTHERMODE_BD_DVD,
        CLONEVIEW_OTHERMODE_WISELINK,
        CLONEVIEW_OTHERMODE_RECORDED_CONTENT,
        CLONEVIEW_OTHERMODE_UNKNOWN
    };
    /// <summary>
    /// No zero member, so a value with no bit set formats as "0"; 0x5 means DRMTYPE_HDCP |
    /// DRMTYPE_PRIVATE_TZ.
    /// </summary>
    [Flags]
    public enum DRMTypeInfo : int
    {
        DRMTYPE_HDCP = 0x00000001,
        DRMTYPE_PRIVATE = 0x00000002,
        DRMTYPE_PRIVATE_TZ = 0x00000004
    };
    /// <summary>
    /// A contiguous sequence 0 to 50 naming one type, not a set.
    /// </summary>
    public enum ChannelType : int
    {
        CHANNEL_TYPE_TV = 0,
        CHANNEL_TYPE_ATV = 1,   /* Analog TV */
        CHANNEL_TYPE_DTV = 2,   /* Digital TV */
        CHANNEL_TYPE_CATV = 3,  /* Analog CATV */
        CHANNEL_TYPE_CDTV = 4,  /* Digital CATV */
        CHANNEL_TYPE_PATV = 5,  /* Python Analog TV */
        CHANNEL_TYPE_PDTV = 6,  /* Python Digital TV */
        CHANNEL_TYPE_SDTV = 7,  /* S Type Digital TV */
        CHANNEL_TYPE_FREESAT = 8,
        CHANNEL_TYPE_CANALDIGITALSAT = 9,
        CHANNEL_TYPE_TIVUSAT = 10,
        CHANNEL_TYPE_CD_TVV = 11,
        CHANNEL_TYPE_BS = 12,
        CHANNEL_TYPE_CS = 13,
        CHANNEL_TYPE_ASTRA_HD_PLUS = 14,
        CHANNEL_TYPE_TNTSAT = 15,
        CHANNEL_TYPE_DIGITAL_PLUS = 16,
        CHANNEL_TYPE_CYFRA_PLUS = 17,
        CHANNEL_TYPE_DSMART = 18,
        CHANNEL_TYPE_DIGITURK = 19,
        CHANNEL_TYPE_SKYD = 20,
        CHANNEL_TYPE_FRANSAT = 21,
        CHANNEL_TYPE_CI_OP_1 = 22,
        CHANNEL_TYPE_CI_OP_2 = 23,
        CHANNEL_TYPE_NNK = 24,
        CHANNEL_TYPE_ORF = 25,
        CHANNEL_TYPE_SKYLINK = 26,
        CHANNEL_TYPE_MEDIA = 27,
        /// <summary>
        /// For operator types 8 to 26 the _EXTSRC value is the base plus 23, e.g. CHANNEL_TYPE_BS
        /// 12 and CHANNEL_TYPE_BS_EXTSRC 35; air, cable and satellite external sources take 28 to
        /// 30, and CHANNEL_TYPE_MEDIA, 27, has no counterpart.
        /// </summary>
        CHANNEL_TYPE_AIR_EXTSRC = 28,               /* Air External source */
        CHANNEL_TYPE_CABLE_EXTSRC = 29,             /* Cable External source */
        CHANNEL_TYPE_SATELLITE_EXTSRC = 30,         /* Satellite External source */
        CHANNEL_TYPE_FREESAT_EXTSRC = 31,
        CHANNEL_TYPE_CANALDIGITALSAT_EXTSRC = 32,
        CHANNEL_TYPE_TIVUSAT_EXTSRC = 33,
        CHANNEL_TYPE_CD_TVV_EXTSRC = 34,
        CHANNEL_TYPE_BS_EXTSRC = 35,
        CHANNEL_TYPE_CS_EXTSRC = 36,
        CHANNEL_TYPE_ASTRA_HD_PLUS_EXTSRC = 37,
        CHANNEL_TYPE_TNTSAT_EXTSRC = 38,
        CHANNEL_TYPE_DIGITAL_PLUS_EXTSRC = 39,
        CHANNEL_TYPE_CYFRA_PLUS_EXTSRC = 40,
        CHANNEL_TYPE_DSMART_EXTSRC = 41,
        CHANNEL_TYPE_DIGITURK_EXTSRC = 42,
        CHANNEL_TYPE_SKYD_EXTSRC = 43,
        CHANNEL_TYPE_FRANSAT_EXTSRC = 44,
        CHANNEL_TYPE_CI_OP_1_EXTSRC = 45,
        CHANNEL_TYPE_CI_OP_2_EXTSRC = 46,
        CHANNEL_TYPE_NNK_EXTSRC = 47,
        CHANNEL_TYPE_ORF_EXTSRC = 48,
        CHANNEL_TYPE_SKYLINK_EXTSRC = 49,
        UNKNOWN_CHANNEL_TYPE = 50
    }
    /// <summary>
    /// STB to UNKNOWN_DEVICE take implicit 0 to 3, while TV is set explicitly to 0xB316, so the
    /// values are not a compact range usable as indexes.
    /// </summary>
    public enum MBRDeviceType : int
    {
        STB = 0,
        BD,
        HTS,
        UNKNOWN_DEVICE,
        TV = 0xB316
    }
    /// <summary>
    /// Enable is the implicit 0, so an unset field of this type reads as Enable rather than
    /// UNKNOWN_STATUS.
    /// </summary>
    public enum MBRDongleStatus : int
    {
        Enable,
        Disable,
        UNKNOWN_STATUS,
    }
    /// <summary>
    /// Backed by long but not flags: None is 0 and members count up from 1 to 72, so StopView is
    /// 52. OR-ing them yields another feature rather than a set, since AddSchedule | ChangeSchedule
    /// is 1 | 2 = 3, which is CheckPIN. Inserting a member shifts every later value.
    /// </summary>
    public enum AvailableFeatures : long
    {
        None = 0,
        AddSchedule,
        ChangeSchedule,
        CheckPIN,
        DeleteChannelList,
        DeleteChannelListPIN,
        DeleteRecordedItem,
        DeleteSchedule,
        DestroyGroupOwner,
        EditChannelNumber,
        EditSourceName,
        EnforceAKE,
        GetAPInformation,
        GetAllProgramInformationURL,
        GetAvailableActions,
        GetBannerInformation,
        GetChannelListURL,
        GetChannelLockInformation,
        GetCurrentBrowserMode,
        GetCurrentBrowserURL,
        GetCurrentExternalSource,
        GetCurrentMainTVChannel,
        GetCurrentProgramInformationURL,
        GetCurrentTime,
        GetDTVInformation,
        GetDetailChannelInformation,
        GetDetailProgramInformation,
        GetFilteredProgramURL,
        GetMBRDeviceList,
        GetMBRDongleStatus,
        GetRecordChannel,
        GetRegionalVariantList,
        GetScheduleListURL,
        GetSourceList,
        ModifyChannelName,
        ModifyFavoriteChannel,
        PlayRecordedItem,
        RunBrowser,
        SendBrowserCommand,
        SendMBRIRKey,
        SetAntennaMode,
        SetChannelLock,
        SetMainTVChannel,
        SetMainTVSource,
        SetRecordDuration,
        SetRegionalVariant,
        StartCloneView,
        StartExtSourceView,
        StartInstantRecording,
        StartSecondTVView,
        StopBrowser,
        StopRecord,
        StopView,
        GetBDVideoID,
        GetHTSAllSpeakerDistance,
        GetHTSAllSpeakerLevel,
        GetHTSSoundEffect,
        GetHTSSpeakerConfig,
        SetHTSAllSpeakerDistance,
        SetHTSAllSpeakerLevel,
        SetHTSSoundEffect,
        GetACRCurrentChannelName,
        GetACRCurrentProgramName,
        GetACRMessage,
        GetAVOffStatus,
        GetMBRDonglePairingStatus,
        SetAVOff,
        SetChannelListSort,
        SetViewBitrate,
        GetCurrentContentRecognition,
        ReorderSatelliteChannel,
        SetMainTVChannelPIN,
        GetCurrentHTSSpeakerLayout
    };
    /// <summary>
    /// FAVORITE_CHANNEL, 0, is the default.
    /// </summary>
    public enum KindType : int
    {
        FAVORITE_CHANNEL = 0,
        FAVORITE_SOURCE = 1
    };
}
