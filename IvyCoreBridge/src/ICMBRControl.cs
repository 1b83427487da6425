/*
 * Declares the MBR control contract: listing device entries, reading the dongle status and sending
 * one IR key to a device. SendMBRIRKey takes a deviceType and an activityIndex of the same types
 * that each MBRDeviceList entry carries, so an entry from GetMBRDeviceList can supply its first
 * two arguments. The nested enums give the numeric codes for device kinds, dongle states and keys.
 */
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICMBRControl
    {
        /// <summary>
        /// The bool reports the call's outcome, and the entries come back separately through the
        /// out array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetMBRDeviceList(out MBRDeviceList[] deviceList);

        /// <summary>
        /// Despite its name, one instance describes a single device entry, and the list is the
        /// array that GetMBRDeviceList returns.
        /// </summary>
        public class MBRDeviceList
        {
            public ICSource.SourceType sourceType;
            public MBRDeviceType deviceType;
            /// <summary>
            /// activityIndex is held as a string rather than a number, and SendMBRIRKey takes it in
            /// the same string form.
            /// </summary>
            public string activityIndex;
            public string brandName;
            public string modelNumber;
            public string ID;

            /// <summary>
            /// Copies each argument into the matching field without checks, so a null string
            /// argument stays null in the field.
            /// </summary>
            public MBRDeviceList(ICSource.SourceType sourceType, MBRDeviceType deviceType, string activityIndex, string brandName, string modelNumber, string id)
            { 
                this.sourceType = sourceType; 
                this.deviceType = deviceType; 
                this.activityIndex = activityIndex;
                this.brandName = brandName;
                this.modelNumber = modelNumber;
                ID = id;
            }
            /// <summary>
            /// Defaults to a TV source with the STB device type and empty strings, so no string
            /// field is null right after this constructor runs.
            /// </summary>
            public MBRDeviceList()
            { 
                sourceType = ICSource.SourceType.TV;
                deviceType = MBRDeviceType.STB;
                // The chained assignment gives all four string fields the same empty string.
                activityIndex = brandName = modelNumber = ID = "";
            }
        };

        public enum MBRDeviceType
        {
            STB = 0,
            BD = 1,
            HTS = 2,
            UNKNOWN_DEVICE = 3,
            /// <summary>
            /// TV does not follow UNKNOWN_DEVICE in sequence. A range check over 0 to 3 leaves it
            /// out, and casting any other integer outside 0 to 3 yields an unnamed value.
            /// </summary>
            TV = 45846
        };

        /// <summary>
        /// Enable is zero, so an MBRDongleStatus that was never assigned reads as Enable, not
        /// UNKNOWN_STATUS.
        /// </summary>
        public enum MBRDongleStatus
        {
            Enable = 0,
            Disable = 1,
            UNKNOWN_STATUS = 2
        }

        /// <summary>
        /// These are the key codes passed to SendMBRIRKey. Apart from KEY_INVALID at -1, the values
        /// run without gaps from 0 up to KEY_MAX at 276. One value is shared by two names further
        /// down.
        /// </summary>
        public enum MBRIRKey
        {
            /// <summary>
            /// KEY_INVALID is the only negative value, so it cannot clash with any other code here.
            /// </summary>
            KEY_INVALID = -1,
            /// <summary>
            /// The default value of MBRIRKey is zero, which is KEY_JOYSTICK_OK and not KEY_INVALID,
            /// so a field that was never assigned still names a real key.
            /// </summary>
            KEY_JOYSTICK_OK = 0,
            KEY_MENU = 1,
            KEY_JOYSTICK_UP = 2,
            KEY_JOYSTICK_DOWN = 3,
            KEY_JOYSTICK_LEFT = 4,
            KEY_JOYSTICK_RIGHT = 5,
            /// <summary>
            /// Digit keys are not in numeric order: KEY_1 is 101, KEY_2 is 98, KEY_3 is 6 and KEY_0
            /// is 17. A digit therefore cannot be turned into its key by adding it to a base value,
            /// and needs a lookup.
            /// </summary>
            KEY_3 = 6,
            KEY_VOLUP = 7,
            KEY_4 = 8,
            KEY_5 = 9,
            KEY_6 = 10,
            KEY_VOLDOWN = 11,
            KEY_7 = 12,
            KEY_8 = 13,
            KEY_9 = 14,
            KEY_MUTE = 15,
            KEY_CHDOWN = 16,
            KEY_0 = 17,
            KEY_CHUP = 18,
            KEY_PRECH = 19,
            KEY_GREEN = 20,
            KEY_YELLOW = 21,
            KEY_CYAN = 22,
            KEY_STEP = 23,
            KEY_DEL = 24,
            KEY_ADDDEL = 25,
            KEY_SOURCE = 26,
            KEY_TV = 27,
            KEY_AUTO = 28,
            KEY_MOIP = 29,
            KEY_PMENU = 30,
            KEY_INFO = 31,
            KEY_PIP_ONOFF = 32,
            KEY_PIP_SWAP = 33,
            KEY_PIP_ROTATE = 34,
            KEY_PLUS100 = 35,
            KEY_PIP_INPUT = 36,
            KEY_CAPTION = 37,
            KEY_PIP_STILL = 38,
            KEY_AD = 39,
            KEY_PMODE = 40,
            KEY_SOUND_MODE = 41,
            KEY_NR = 42,
            KEY_SMODE = 43,
            KEY_TTX_MIX = 44,
            KEY_EXIT = 45,
            KEY_ENTER = 46,
            KEY_PIP_SIZE = 47,
            KEY_MAGIC_CHANNEL = 48,
            KEY_PIP_SCAN = 49,
            KEY_PIP_CHUP = 50,
            KEY_PIP_CHDOWN = 51,
            KEY_DEVICE_CONNECT = 52,
            KEY_HELP = 53,
            KEY_ANTENA = 54,
            KEY_CONVERGENCE = 55,
            KEY_11 = 56,
            KEY_12 = 57,
            KEY_AUTO_PROGRAM = 58,
            KEY_FACTORY = 59,
            KEY_3SPEED = 60,
            KEY_SCROLL_UP = 61,
            KEY_ASPECT = 62,
            KEY_EMANUAL = 63,
            KEY_GAME = 64,
            KEY_SCROLL_RIGHT = 65,
            KEY_STILL_PICTURE = 66,
            KEY_DTV = 67,
            KEY_FAVCH = 68,
            KEY_REWIND = 69,
            KEY_STOP = 70,
            KEY_PLAY = 71,
            KEY_FF = 72,
            KEY_REC = 73,
            KEY_PAUSE = 74,
            KEY_TOOLS = 75,
            KEY_SCROLL_LEFT = 76,
            KEY_LINK = 77,
            /// <summary>
            /// KEY_FF_ (78) and KEY_REWIND_ below (80) are codes separate from KEY_FF (72) and
            /// KEY_REWIND (69). Only the trailing underscore tells the names apart.
            /// </summary>
            KEY_FF_ = 78,
            KEY_GUIDE = 79,
            KEY_REWIND_ = 80,
            KEY_ANGLE = 81,
            KEY_RESERVED1 = 82,
            KEY_ZOOM1 = 83,
            KEY_PROGRAM = 84,
            KEY_BOOKMARK = 85,
            KEY_DISC_MENU = 86,
            KEY_SCROLL_DOWN = 87,
            KEY_RETURN = 88,
            KEY_SUB_TITLE = 89,
            KEY_CLEAR = 90,
            KEY_VCHIP = 91,
            KEY_REPEAT = 92,
            KEY_DOOR = 93,
            KEY_OPEN = 94,
            KEY_WHEEL_LEFT = 95,
            KEY_POWER = 96,
            KEY_SLEEP = 97,
            KEY_2 = 98,
            KEY_DMA = 99,
            KEY_TURBO = 100,
            KEY_1 = 101,
            KEY_FM_RADIO = 102,
            KEY_DVR_MENU = 103,
            KEY_MTS = 104,
            KEY_PCMODE = 105,
            KEY_TTX_SUBFACE = 106,
            KEY_CH_LIST = 107,
            KEY_RED = 108,
            KEY_DNIe = 109,
            KEY_SRS = 110,
            KEY_CONVERT_AUDIO_MAINSUB = 111,
            KEY_MDC = 112,
            KEY_SEFFECT = 113,
            KEY_DVR = 114,
            KEY_DTV_SIGNAL = 115,
            KEY_LIVE = 116,
            KEY_PERPECT_FOCUS = 117,
            KEY_HOME = 118,
            KEY_ESAVING = 119,
            KEY_WHEEL_RIGHT = 120,
            KEY_CONTENTS = 121,
            KEY_VCR_MODE = 122,
            KEY_CATV_MODE = 123,
            KEY_DSS_MODE = 124,
            KEY_TV_MODE = 125,
            KEY_DVD_MODE = 126,
            KEY_STB_MODE = 127,
            KEY_CALLER_ID = 128,
            KEY_SCALE = 129,
            KEY_ZOOM_MOVE = 130,
            KEY_CLOCK_DISPLAY = 131,
            KEY_AV1 = 132,
            KEY_SVIDEO1 = 133,
            KEY_COMPONENT1 = 134,
            KEY_SETUP_CLOCK_TIMER = 135,
            KEY_COMPONENT2 = 136,
            KEY_MAGIC_BRIGHT = 137,
            KEY_DVI = 138,
            KEY_HDMI = 139,
            KEY_W_LINK = 140,
            KEY_DTV_LINK = 141,
            KEY_RESERVED5 = 142,
            KEY_APP_LIST = 143,
            KEY_BACK_MHP = 144,
            KEY_ALT_MHP = 145,
            KEY_DNSe = 146,
            KEY_RSS = 147,
            KEY_ENTERTAINMENT = 148,
            KEY_ID_INPUT = 149,
            KEY_ID_SETUP = 150,
            KEY_ANYNET = 151,
            KEY_POWEROFF = 152,
            KEY_POWERON = 153,
            KEY_ANYVIEW = 154,
            KEY_MS = 155,
            KEY_MORE = 156,
            KEY_PANNEL_POWER = 157,
            KEY_PANNEL_CHUP = 158,
            KEY_PANNEL_CHDOWN = 159,
            KEY_PANNEL_VOLUP = 160,
            KEY_PANNEL_VOLDOWN = 161,
            KEY_PANNEL_ENTER = 162,
            KEY_PANNEL_MENU = 163,
            KEY_PANNEL_SOURCE = 164,
            KEY_AV2 = 165,
            KEY_AV3 = 166,
            KEY_SVIDEO2 = 167,
            KEY_SVIDEO3 = 168,
            KEY_ZOOM2 = 169,
            KEY_PANORAMA = 170,
            KEY_4_3 = 171,
            KEY_16_9 = 172,
            KEY_DYNAMIC = 173,
            KEY_STANDARD = 174,
            KEY_MOVIE1 = 175,
            KEY_CUSTOM = 176,
            KEY_TILT = 177,
            KEY_EZ_VIEW = 178,
            KEY_3D = 179,
            KEY_AUTO_ARC_RESET = 180,
            KEY_AUTO_ARC_LNA_ON = 181,
            KEY_AUTO_ARC_LNA_OFF = 182,
            KEY_AUTO_ARC_ANYNET_MODE_OK = 183,
            KEY_AUTO_ARC_ANYNET_AUTO_START = 184,
            KEY_AUTO_FORMAT = 185,
            KEY_DNET = 186,
            KEY_HDMI1 = 187,
            KEY_AUTO_ARC_CAPTION_ON = 188,
            KEY_AUTO_ARC_CAPTION_OFF = 189,
            KEY_AUTO_ARC_PIP_DOUBLE = 190,
            KEY_AUTO_ARC_PIP_LARGE = 191,
            KEY_AUTO_ARC_PIP_SMALL = 192,
            KEY_AUTO_ARC_PIP_WIDE = 193,
            KEY_AUTO_ARC_PIP_LEFT_TOP = 194,
            KEY_AUTO_ARC_PIP_RIGHT_TOP = 195,
            KEY_AUTO_ARC_PIP_LEFT_BOTTOM = 196,
            KEY_AUTO_ARC_PIP_RIGHT_BOTTOM = 197,
            KEY_AUTO_ARC_PIP_CH_CHANGE = 198,
            KEY_AUTO_ARC_AUTOCOLOR_SUCCESS = 199,
            KEY_AUTO_ARC_AUTOCOLOR_FAIL = 200,
            KEY_AUTO_ARC_C_FORCE_AGING = 201,
            KEY_AUTO_ARC_USBJACK_INSPECT = 202,
            KEY_AUTO_ARC_JACK_IDENT = 203,
            KEY_NINE_SEPERATE = 204,
            KEY_ZOOM_IN = 205,
            KEY_ZOOM_OUT = 206,
            KEY_MIC = 207,
            KEY_HDMI2 = 208,
            KEY_HDMI3 = 209,
            KEY_AUTO_ARC_CAPTION_KOR = 210,
            KEY_AUTO_ARC_CAPTION_ENG = 211,
            KEY_AUTO_ARC_PIP_SOURCE_CHANGE = 212,
            KEY_HDMI4 = 213,
            KEY_AUTO_ARC_ANTENNA_AIR = 214,
            KEY_AUTO_ARC_ANTENNA_CABLE = 215,
            KEY_AUTO_ARC_ANTENNA_SATELLITE = 216,
            KEY_AUTO_ARC_CIP_TEST = 217,
            KEY_AUTO_ARC_CH_CHANGE = 218,
            KEY_AUTO_ARC_START_MBR_TEST = 219,
            KEY_AUTO_ARC_PVR_RECORDING_TEST = 220,
            KEY_AUTO_ARC_PVR_PLAY_TEST = 221,
            KEY_AUTO_ARC_PVR_DELETE_ALL = 222,
            KEY_AUTO_ARC_HOTEL_INTERACTIVE = 223,
            KEY_AUTO_ARC_PIC_SND_TEST_START = 224,
            KEY_AUTO_ARC_PIC_SND_TEST_END = 225,
            KEY_PICTURE_HIDE = 226,
            KEY_AUTO_ARC_CH_CHANGE_2ND_TUNER = 227,
            KEY_PANNEL_FUNCTION = 228,
            KEY_PANNEL_REMOTE_POWER = 229,
            /// <summary>
            /// KEY_PANNEL_MUTE and KEY_PANNEL_HOLD share the value 230. They compare equal, a
            /// switch can list only one of them as a case label, and turning 230 back into a name
            /// gives one of the two without saying which.
            /// </summary>
            KEY_PANNEL_MUTE = 230,
            KEY_PANNEL_HOLD = 230,
            /// <summary>
            /// Because of the shared 230 above, from here on each value is one lower than its place
            /// in the list would suggest.
            /// </summary>
            KEY_PANNEL_PIP = 231,
            KEY_AUTO_ARC_AUTOCOLOR_VIDEO = 232,
            KEY_AUTO_ARC_AUTOCOLOR_PC = 233,
            KEY_AUTO_ARC_AUTOCOLOR_COMP = 234,
            KEY_AUTO_ARC_COLOR_WHEEL_INDEX = 235,
            KEY_AUTO_ARC_EEPROM_COPY = 236,
            KEY_AUTO_ARC_TIME_CLEAR = 237,
            KEY_AUTO_ARC_PLAY_INTERNAL_TEST_PATTERN = 238,
            KEY_TV_SNS = 239,
            KEY_SEARCH = 240,
            KEY_DOTCOM = 241,
            KEY_BS = 242,
            KEY_CS = 243,
            KEY_AUTO_ARC_PIP_SOUND_CHANGE_MAIN = 244,
            KEY_AUTO_ARC_PIP_SOUND_CHANGE_SUB = 245,
            KEY_BT_CONTENTSBAR = 246,
            KEY_BT_NUMBER = 247,
            KEY_BT_HOTKEY = 248,
            KEY_BT_DEVICE = 249,
            KEY_BT_TRIGGER = 250,
            KEY_BT_VOICE = 251,
            KEY_FAMILYHUB = 252,
            KEY_CAMERA = 253,
            KEY_BT_COLOR_MECHA = 254,
            KEY_MBR_SETUP = 255,
            KEY_MBR_WATCH_TV = 256,
            KEY_MBR_WATCH_MOVIE = 257,
            KEY_MBR_SETUP_CONFIRM = 258,
            KEY_USBHUB_SWITCH = 259,
            KEY_MBR_SETUP_FAILURE = 260,
            KEY_BT_ALLSHARE = 261,
            KEY_BT_QUAVILOR_APPS = 262,
            KEY_HOTEL_LANGUAGE = 263,
            KEY_HOTEL_ROOMCONTROL = 264,
            KEY_HOTEL_TVGUIDE = 265,
            KEY_HOTEL_MOVIES = 266,
            KEY_BT_DUALVIEW = 267,
            KEY_GLOBAL = 268,
            KEY_CONCIERGE = 269,
            KEY_CONTEXT = 270,
            KEY_PAGE_LEFT = 271,
            KEY_PAGE_RIGHT = 272,
            KEY_SOCCER_MODE = 273,
            KEY_STB_POWER = 274,
            KEY_WIFI_PAIRING = 275,
            /// <summary>
            /// Every integer from 0 through 275 names some key. A value v is therefore a named key
            /// exactly when v is -1 or 0 &lt;= v &lt; KEY_MAX. For example, (MBRIRKey)42 is KEY_NR,
            /// while 276 gives only this entry.
            /// </summary>
            KEY_MAX = 276
        };

        /// <summary>
        /// The status comes back through the out parameter, separate from the bool result of the
        /// call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetMBRDongleStatus(out MBRDongleStatus status);

        /// <summary>
        /// One call carries exactly one key, and deviceType with activityIndex match the fields of
        /// an MBRDeviceList entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SendMBRIRKey(MBRDeviceType deviceType, string activityIndex, MBRIRKey key);

        /// <summary>
        /// A smaller key set whose values 0 to 5 overlap MBRIRKey in number but not always in name.
        /// Here 1 to 5 line up with KEY_MENU and the four joystick directions, but 0 is KEY_ENTER.
        /// Casting IInput.KEY_ENTER to MBRIRKey therefore gives KEY_JOYSTICK_OK, not
        /// MBRIRKey.KEY_ENTER at 46.
        /// </summary>
        public enum IInput 
        {
            /// <summary>
            /// -1 lines up with MBRIRKey.KEY_INVALID.
            /// </summary>
            KEY_INVALID = -1,
            KEY_ENTER = 0,
            KEY_MENU = 1,
            KEY_UP = 2,
            KEY_DOWN = 3,
            KEY_LEFT = 4,
            KEY_RIGHT = 5
        };
    }

}
