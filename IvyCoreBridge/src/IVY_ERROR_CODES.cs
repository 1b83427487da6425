/*
 * Flat error-code enum in which zero is success and each later member takes the next integer in
 * declaration order.
 */
namespace IvyCoreBridge
{
    public enum IVY_ERROR_CODES
    {
	// Success codes
	SUCCESS_NOERROR = 0,

	// Error codes
	UNKNOWN_ERROR,
	NOT_IMPLEMENTED_ERROR,
	ELEMENT_NOT_FOUND_ERROR,
	XML_PARSE_ERROR,
	UPNP_ACTION_EXECUTION_ERROR,
	UPNP_CP_ERROR,
	/// <summary>
	/// NOTOK_AnalogChannel is 7; the NOTOK_ codes run consecutively up to plain NOTOK at 57.
	/// </summary>
	NOTOK_AnalogChannel,
	NOTOK_NotStreaming,
	NOTOK_ChannelLock,
	NOTOK_ConflictChNumber,
	NOTOK_ConflictRemindInfo,
	NOTOK_DataServiceChannel,
	NOTOK_DVD,
	NOTOK_EmptyChList,
	NOTOK_InvalidAntMode,
	NOTOK_InvalidArgs,
	NOTOK_InvalidCh,
	NOTOK_InvalidChName,
	NOTOK_InvalidChNumber,
	NOTOK_InvalidDevice,
	NOTOK_InvalidPIN,
	NOTOK_InvalidRemindInfo,
	NOTOK_InvalidSrcNameType,
	NOTOK_InvalidSrcType,
	NOTOK_InvalidStartTime,
	NOTOK_InvalidEndTime,
	NOTOK_InvalidStatus,
	NOTOK_MaxItem,
	NOTOK_NoDevice,
	NOTOK_NoDisk,
	NOTOK_NoFile,
	NOTOK_NoSignal,
	NOTOK_NoReceiver,
	NOTOK_NotConnected,
	NOTOK_NotRecording,
	NOTOK_NotSupport,
	NOTOK_NoWidget,
	NOTOK_OtherMode,
	NOTOK_Recording,
	NOTOK_ScrambledChannel,
	NOTOK_SetTimeFirst,
	NOTOK_ServiceNotAvailable,
	NOTOK_ShortDuration,
	NOTOK_SourceConflict,
	NOTOK_TimeShift,
	NOTOK_UseADOff,
	NOTOK_UseCloneView,
	NOTOK_UseForced,
	NOTOK_UsePIN,
	NOTOK_Wired,
	NOTOK_3D,
	NOTOK_NoCapacity,
	NOTOK_DiskError,
	NOTOK_ServerError,
    NOTOK_AuthenticationError,
    NOTOK_LowPriority,
	NOTOK,

	/// <summary>
	/// Codes after NOTOK continue the sequence: CHANNEL_LIST_URL_ERROR is 58 and
	/// RA_CONNECTION_Occupied is 62.
	/// </summary>
	CHANNEL_LIST_URL_ERROR,
	CHANNEL_LIST_EMPTY_ERROR,
	INVALID_INPUT_ARGUMENTS,
	RA_CONNECTION_Failed,
	RA_CONNECTION_Occupied,
	
    /// <summary>
    /// As the last member, its value 63 equals the number of codes before it and can bound range
    /// checks; new codes must go above it.
    /// </summary>
    IVY_ERROR_CODES_MAX
    }

}
