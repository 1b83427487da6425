/*
 * Base exception for the library, carrying a category and, where one applies, the native error
 * code behind it. The category starts as InvalidArgs_Error and is replaced either by an explicit
 * value or by one of two CreateCategory mappings: one for device error codes, one for player
 * invalid-state events. Constructors that take a message chain to the message-only one, so the
 * text reaches ApplicationException before the code or category is set. The Channel, Device,
 * Program, Schedule and Source exceptions reuse these constructors and add no state.
 */
using IvyCoreBridge;
using ValroVo.IvyCore.Helpers.Enums;
using System;

namespace ValroVo.IvyCore.Helpers.Exceptions
{
    public class IvyCoreException : ApplicationException
    {
        /// <summary>
        /// Default kept when only a message is given. The code, explicit-category and player
        /// constructors overwrite it.
        /// </summary>
        protected ExceptionCategory category = ExceptionCategory.InvalidArgs_Error;
        /// <summary>
        /// Null means no device code applies; it stays null for the message-only, explicit-category
        /// and player constructors.
        /// </summary>
        internal IVY_ERROR_CODES? ivyCoreCode = null;
        private bool isUIProcess;

        public ExceptionCategory Category
        {
            get { return category; }
        }

        public bool IsUIProcess
        {
            get { return isUIProcess; }
        }

        /// <summary>
        /// No message is passed, so the message stays the ApplicationException default. The
        /// category comes from the code, e.g. NOTOK_NoSignal gives No_Signal_Error.
        /// </summary>
        public IvyCoreException(IVY_ERROR_CODES ivyCoreCode)
        {
            this.ivyCoreCode = ivyCoreCode;
            this.category = CreateCategory(ivyCoreCode);
        }

        public IvyCoreException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Chains to the message constructor first, then records the code and its mapped category;
        /// e.g. NOTOK_ChannelLock with any message gives Lock_Channel_Error.
        /// </summary>
        public IvyCoreException(IVY_ERROR_CODES ivyCoreCode, string message)
            : this(message)
        {
            this.ivyCoreCode = ivyCoreCode;
            this.category = CreateCategory(ivyCoreCode);
        }

        /// <summary>
        /// The given category wins outright and no device code is recorded.
        /// </summary>
        public IvyCoreException(ExceptionCategory category, string message) : this(message)
        {
            this.category = category;
        }


        /// <summary>
        /// Maps device error codes to categories; any code not listed falls to Uknown_Error.
        /// </summary>
        public static ExceptionCategory CreateCategory(IVY_ERROR_CODES ivyCoreCode)
        {
            switch (ivyCoreCode)
            {
                case IVY_ERROR_CODES.NOTOK_Recording:
                    return ExceptionCategory.Record_Error;
                case IVY_ERROR_CODES.NOTOK_InvalidStartTime:
                    return ExceptionCategory.Start_Time_Error;
                case IVY_ERROR_CODES.NOTOK_InvalidEndTime:
                    return ExceptionCategory.End_Time_Error;
                // A code asking for the time to be set first maps to the unknown-TV-time category,
                // not to the start or end time ones.
                case IVY_ERROR_CODES.NOTOK_SetTimeFirst:
                    return ExceptionCategory.Uknown_TV_Time_Error;
                case IVY_ERROR_CODES.NOTOK_ChannelLock:
                    return ExceptionCategory.Lock_Channel_Error;
                case IVY_ERROR_CODES.NOTOK_ConflictRemindInfo:
                    return ExceptionCategory.Conflict_Schedule_Error;
                case IVY_ERROR_CODES.NOTOK_NoDevice:
                    return ExceptionCategory.No_Device_Error;
                case IVY_ERROR_CODES.NOTOK_OtherMode:
                    return ExceptionCategory.Other_Mode_Error;
                case IVY_ERROR_CODES.NOTOK_NotSupport:
                    return ExceptionCategory.Not_Support_Error;
                case IVY_ERROR_CODES.NOTOK_InvalidDevice:
                    return ExceptionCategory.Invalid_Device_Error;
                case IVY_ERROR_CODES.NOTOK_AnalogChannel:
                    return ExceptionCategory.Analog_Channel_Error;
                case IVY_ERROR_CODES.NOTOK_NoSignal:
                    return ExceptionCategory.No_Signal_Error;
                case IVY_ERROR_CODES.NOTOK_NoCapacity:
                    return ExceptionCategory.No_Capacity_Error;
                case IVY_ERROR_CODES.NOTOK_ScrambledChannel:
                    return ExceptionCategory.Scrambled_Channel_Error;
                case IVY_ERROR_CODES.NOTOK_ServiceNotAvailable:
                    return ExceptionCategory.Service_Not_Available_Error;
                case IVY_ERROR_CODES.NOTOK_MaxItem:
                    return ExceptionCategory.Max_Item_Error;
                case IVY_ERROR_CODES.NOTOK_TimeShift:
                    return ExceptionCategory.TimeShiftError;
                default:
                    return ExceptionCategory.Uknown_Error;
            }
        }

        /// <summary>
        /// Every listed player value maps to a Player_-prefixed category; any other value gets
        /// Uknown_Error.
        /// </summary>
        public static ExceptionCategory CreateCategory(IvyEvents.Player_Invalid playerError)
        {
            switch (playerError)
            {
                case IvyEvents.Player_Invalid.INVALID_3D_NOT_AVAILABLE:
                    return ExceptionCategory.Player_3d_Not_Available;
                case IvyEvents.Player_Invalid.INVALID_ADULT_SCENE_BLOCK:
                    return ExceptionCategory.Player_Adult_Scene_Block;
                case IvyEvents.Player_Invalid.INVALID_CHECK_CABLE:
                    return ExceptionCategory.Player_Check_Cable;
                case IvyEvents.Player_Invalid.INVALID_DATA_SERVICE:
                    return ExceptionCategory.Player_Data_Service;
                case IvyEvents.Player_Invalid.INVALID_LOCKED:
                    return ExceptionCategory.Player_Locked;
                case IvyEvents.Player_Invalid.INVALID_NO_SIGNAL:
                    return ExceptionCategory.Player_No_Signal;
                case IvyEvents.Player_Invalid.INVALID_NOT_AVAILABLE:
                    return ExceptionCategory.Player_Not_Available;
                case IvyEvents.Player_Invalid.INVALID_PARENTAL_LOCK:
                    return ExceptionCategory.Player_Parental_Lock;
                case IvyEvents.Player_Invalid.INVALID_SCRAMBLED_CHANNEL:
                    return ExceptionCategory.Player_Scrambled_Channel;
                case IvyEvents.Player_Invalid.INVALID_SERVICE_NOT_AVAILABLE:
                    return ExceptionCategory.Player_Service_Not_Available;
                default:
                    return ExceptionCategory.Uknown_Error;
            }
        }

        /// <summary>
        /// A player error never carries a device code, and the message stays the
        /// ApplicationException default.
        /// </summary>
        public IvyCoreException(IvyEvents.Player_Invalid playerError) {
            this.ivyCoreCode = null;
            this.category = CreateCategory(playerError);
        }
    }
}
