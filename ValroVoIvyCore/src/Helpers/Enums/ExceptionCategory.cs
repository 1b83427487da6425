/*
 * Declares error categories that code can report. Values are implicit and count from zero in the
 * order declared, so inserting a member renumbers every later one.
 */
namespace ValroVo.IvyCore.Helpers.Enums
{
    public  enum ExceptionCategory
    {
        Record_Error ,
        InvalidArgs_Error ,
        Start_Time_Error ,
        End_Time_Error ,
        Uknown_TV_Time_Error ,
        Lock_Channel_Error,
        Analog_Channel_Error,
        Scrambled_Channel_Error ,
        No_Signal_Error ,
        Conflict_Schedule_Error ,
        No_Device_Error,
        Other_Mode_Error ,
        Not_Support_Error ,
        Invalid_Device_Error ,
        /// <summary>
        /// These three categories cover failures to set speaker distance, speaker level or sound
        /// effect.
        /// </summary>
        HtsCanNotSetSpeakerDistance,
        HtsCanNotSetSpeakerLevel,
        HtsCanNotSetSoundEffect ,
        No_Capacity_Error ,
        Service_Not_Available_Error ,
        Max_Item_Error ,
        TimeShiftError ,
        Uknown_Error,
        /// <summary>
        /// Every member from here on carries the Player_ prefix.
        /// </summary>
        Player_No_Signal,
        Player_Locked,
        Player_Service_Not_Available,
        Player_3d_Not_Available,
        Player_Scrambled_Channel,
        Player_Data_Service,
        Player_Check_Cable,
        Player_Adult_Scene_Block,
        Player_Parental_Lock,
        Player_Not_Available,
    }
}
