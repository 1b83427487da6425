/*
 * Declares a channel interface extending ICElement. It nests enums for antenna modes, favorite
 * folders, format and list-support bits, channel types and property keys, and adds three program
 * queries. Each query returns a one-byte bool and hands results back through out or ref
 * parameters.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace IvyCoreBridge
{
    [DefaultMember("Item")]
    public interface ICChannel : ICElement
    {
        #region Enums
        /// <summary>
        /// Each member is a distinct single bit, from AIR = 1 (bit 0) to UNKNOWN_ANTENNA = 16777216
        /// (bit 24), so any combination fits in 25 bits of an int.
        /// </summary>
        public enum AntennaMode
        {
            AIR = 1,
            CABLE = 2,
            SATELLITE = 4,
            POD = 8,
            FREESAT = 16,
            CANALDIGITALSAT = 32,
            TIVUSAT = 64,
            CD_TVV = 128,
            ASTRA_HD_PLUS = 256,
            TNTSAT = 512,
            DIGITAL_PLUS = 1024,
            CYFRA_PLUS = 2048,
            DSMART = 4096,
            BS = 8192,
            CS = 16384,
            DIGITURK = 32768,
            SKYD = 65536,
            FRANSAT = 131072,
            NNK = 262144,
            ORF = 524288,
            SKYLINK = 1048576,
            CI_OP_1 = 2097152,
            CI_OP_2 = 4194304,
            FREEVIEWNZ_SAT = 8388608,
            UNKNOWN_ANTENNA = 16777216
        }

        /// <summary>
        /// Five single-bit folder flags, 0x01 to 0x10, that can be OR'ed together.
        /// </summary>
        public enum ChannelFavoriteFolder
        {
            FAVORITE_ONE = 0x01,
            FAVORITE_TWO = 0x02,
            FAVORITE_THREE = 0x04,
            FAVORITE_FOUR = 0x08,
            FAVORITE_FIVE = 0x10
        }

        /// <summary>
        /// Every member but CHANNEL_ALL is one bit from 0x0001 to 0x10000. CHANNEL_ALL, 0x1FFFF, is
        /// all 17 of those bits OR'ed together, so for example CHANNEL_TV | CHANNEL_RADIO = 0x0006
        /// lies inside it.
        /// </summary>
        public enum ChannelFormat
        {
            CHANNEL_ADDED = 0x0001,
            CHANNEL_TV = 0x0002,
            CHANNEL_RADIO = 0x0004,
            CHANNEL_DATA_OTHER = 0x0008,
            CHANNEL_SCRAMBLED = 0x0010,
            CHANNEL_SEARCHED = 0x0020,
            CHANNEL_FAVORITE = 0x0040,
            CHANNEL_MYCHANNEL_ONE = 0x0080,
            CHANNEL_MYCHANNEL_TWO = 0x0100,
            CHANNEL_MYCHANNEL_THREE = 0x0200,
            CHANNEL_MYCHANNEL_FOUR = 0x0400,
            CHANNEL_LOCKED = 0x0800,
            CHANNEL_ANALOG = 0x1000,
            CHANNEL_MODIFIED_CHNAME = 0x2000,
            CHANNEL_HIDDEN = 0x4000,
            CHANNEL_MYCHANNEL_FIVE = 0x8000,
            CHANNEL_DIGITAL = 0x10000,
            CHANNEL_ALL = 0x1FFFF// Channel LineUp에서 Channel list를 가져올 때 모든 정보를 가져오기 위해.
        }

        /// <summary>
        /// Uses every bit from 0x0001 to 0x8000, listed out of numeric order, and CHLIST_ALL 0xFFFF
        /// sets all 16. Bits 0x0001 to 0x0040 and 0x1000 share names with ChannelFormat, but
        /// 0x0800, 0x2000 and 0x4000 name different things there, and 0x10000 has no counterpart
        /// here. A value cannot be moved between the two enums unchecked.
        /// </summary>
        public enum ChannelListSupportType
        {
            CHLIST_ADDED = 0x0001,
            CHLIST_TV = 0x0002,
            CHLIST_RADIO = 0x0004,
            CHLIST_DATA_OTHER = 0x0008,
            CHLIST_SCRAMBLED = 0x0010,
            CHLIST_SEARCHED = 0x0020,
            CHLIST_FAVORITE = 0x0040,
            CHLIST_FAVORITE_ONE = 0x0080,
            CHLIST_FAVORITE_TWO = 0x0100,
            CHLIST_FAVORITE_THREE = 0x0200,
            CHLIST_FAVORITE_FOUR = 0x0400,
            CHLIST_ANALOG = 0x1000,
            CHLIST_FAVORITE_FIVE = 0x8000,
            CHLIST_FREE = 0x0800,
            CHLIST_SATELLITE = 0x2000,
            CHLIST_ASTRA_HDPLUS = 0x4000,
            CHLIST_ALL = 0xFFFF              // Channel List
        }

        /// <summary>
        /// Numbered from 0 with no gaps, so CHANNEL_TYPE_DTV is 2 and UNKNOWN_CHANNEL_TYPE is 50;
        /// inserting a member renumbers every later one. The order does not follow AntennaMode's
        /// bit order: NNK comes after CI_OP_2 here but has a lower bit than CI_OP_1 there.
        /// </summary>
        public enum ChannelType
        {
            CHANNEL_TYPE_TV = 0,
            CHANNEL_TYPE_ATV,
            CHANNEL_TYPE_DTV,
            CHANNEL_TYPE_CATV,
            CHANNEL_TYPE_CDTV,
            CHANNEL_TYPE_PATV,
            CHANNEL_TYPE_PDTV,
            CHANNEL_TYPE_SDTV,
            CHANNEL_TYPE_FREESAT,
            CHANNEL_TYPE_CANALDIGITALSAT,
            CHANNEL_TYPE_TIVUSAT,
            CHANNEL_TYPE_CD_TVV,
            CHANNEL_TYPE_BS,
            CHANNEL_TYPE_CS,
            CHANNEL_TYPE_ASTRA_HD_PLUS,
            CHANNEL_TYPE_TNTSAT,
            CHANNEL_TYPE_DIGITAL_PLUS,
            CHANNEL_TYPE_CYFRA_PLUS,
            CHANNEL_TYPE_DSMART,
            CHANNEL_TYPE_DIGITURK,
            CHANNEL_TYPE_SKYD,
            CHANNEL_TYPE_FRANSAT,
            CHANNEL_TYPE_CI_OP_1,
            CHANNEL_TYPE_CI_OP_2,
            CHANNEL_TYPE_NNK,
            CHANNEL_TYPE_ORF,
            CHANNEL_TYPE_SKYLINK,
            CHANNEL_TYPE_MEDIA,
            CHANNEL_TYPE_AIR_EXTSRC,
            CHANNEL_TYPE_CABLE_EXTSRC,
            CHANNEL_TYPE_SATELLITE_EXTSRC,
            CHANNEL_TYPE_FREESAT_EXTSRC,
            CHANNEL_TYPE_CANALDIGITALSAT_EXTSRC,
            CHANNEL_TYPE_TIVUSAT_EXTSRC,
            CHANNEL_TYPE_CD_TVV_EXTSRC,
            CHANNEL_TYPE_BS_EXTSRC,
            CHANNEL_TYPE_CS_EXTSRC,
            CHANNEL_TYPE_ASTRA_HD_PLUS_EXTSRC,
            CHANNEL_TYPE_TNTSAT_EXTSRC,
            CHANNEL_TYPE_DIGITAL_PLUS_EXTSRC,
            CHANNEL_TYPE_CYFRA_PLUS_EXTSRC,
            CHANNEL_TYPE_DSMART_EXTSRC,
            CHANNEL_TYPE_DIGITURK_EXTSRC,
            CHANNEL_TYPE_SKYD_EXTSRC,
            CHANNEL_TYPE_FRANSAT_EXTSRC,
            CHANNEL_TYPE_CI_OP_1_EXTSRC,
            CHANNEL_TYPE_CI_OP_2_EXTSRC,
            CHANNEL_TYPE_NNK_EXTSRC,
            CHANNEL_TYPE_ORF_EXTSRC,
            CHANNEL_TYPE_SKYLINK_EXTSRC,

            UNKNOWN_CHANNEL_TYPE
        }

        /// <summary>
        /// Numbered 0 to 31 in order, so CHANNEL_DISPLAY_NAME is 2 and CHANNEL_SUPPORTTYPE_ENUM is
        /// 31.
        /// </summary>
        public enum Property
        {
            PROP_NULL = 0,
            CHANNEL_TYPE_ENUM,
            CHANNEL_DISPLAY_NAME,
            CHANNEL_DISPLAY_NUMBER,
            CHANNEL_MAJOR_NUMBER,
            CHANNEL_MINOR_NUMBER,
            CHANNEL_PTC,
            CHANNEL_PROGRAM_NUMBER,
            CHANNEL_ANTENNA_MODE_ENUM,
            CHANNEL_LOCKED_BOOL,
            CHANNEL_FORMAT_ENUM,
            CHANNEL_FAVORITE_BOOL,
            CHANNEL_FOLDER_ENUM,
            CHANNEL_ADDED_BOOL,
            CHANNEL_SEARCHED_BOOL,
            CHANNEL_MODIFIED_NAME_BOOL,
            CHANNEL_HIDDEN_BOOL,
            CHANNEL_SCRAMBLED_BOOL,
            CHANNEL_TSID,
            CHANNEL_PREDEFINED_CHANNEL_NUMBER,
            CHANNEL_FOLDER_ONE_ORDER,
            CHANNEL_FOLDER_TWO_ORDER,
            CHANNEL_FOLDER_THREE_ORDER,
            CHANNEL_FOLDER_FOUR_ORDER,
            CHANNEL_FOLDER_FIVE_ORDER,
            CHANNEL_SATELLITE_ID,
            CHANNEL_ASTRAHD_BOUQUET_ONE_BOOL,
            CHANNEL_ASTRAHD_BOUQUET_TWO_BOOL,
            CHANNEL_ASTRAHD_BOUQUET_THREE_BOOL,
            CHANNEL_ASTRAHD_BOUQUET_FOUR_BOOL,
            CHANNEL_LIST_SAME_AS_TV_TYPE,
            CHANNEL_SUPPORTTYPE_ENUM
        };
        #endregion
        #region Public Methods
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentProgram(out ICProgram program);
        /// <summary>
        /// The [In, Out] ref makes inoutProgram marshal both ways, so the passed program is read
        /// and may come back replaced. startTime is also passed by ref.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetDetailProgramInfo(
            [In, Out] ref ICProgram inoutProgram,
            ref String startTime);
        /// <summary>
        /// Takes an IvyProperty array and returns the programs through outProgram.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetAllPrograms(
            IvyProperty[] getProperties,
            out ICProgram[] outProgram);
        #endregion
    }
}
