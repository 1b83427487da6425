/*
 * Turns a failure category into a user-facing dialog. ShowErrorMessage first hides the loading
 * indicator on the shared MainViewModel. It then picks one localized string from the generated
 * Resources class and passes it to MessageDialog.Show. The text shown depends only on the category
 * value, so callers must map their failures to a category before calling.
 */
using System.Windows;
using ValroVo.IvyCore.Helpers;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;
using ValroVo.App.ViewModels;
using ValroVo.App.Properties;

namespace ValroVo.App.Helpers
{
    /// <summary>
    /// Maps each ExceptionMessageCategory to one dialog text; several categories share the same
    /// text.
    /// </summary>
    public class ErrorMessages
    {
        /// <summary>
        /// The loading indicator is always hidden first, even for categories that show no dialog,
        /// so a failed request never leaves it on screen.
        /// </summary>
        public static void ShowErrorMessage(ExceptionMessageCategory category)
        {
            MainViewModel.Instance.LoadingHide();
            // A category with no case here shows no dialog, but the loading indicator has already
            // been hidden.
            switch (category)
            {
                // A missing device and an invalid device error both show the same prompt to check
                // the connection and try again.
                case ExceptionMessageCategory.NoDeviceSchedule:
                // NoDeviceSchedule has no statements of its own and falls through to this label,
                // which C# allows only for empty case labels. Putting any statement between the
                // two labels would require its own break.
                case ExceptionMessageCategory.NoDeviceChannel:
                    MessageDialog.Show(Resources.COM_CHECK_CONNECTED_DEVICE_TRY_AGAIN);
                    break;
                // NotSupport shows a general not-available text, unlike NotSupportChannel below,
                // which shows the text about recording not being supported.
                case ExceptionMessageCategory.NotSupport:
                    MessageDialog.Show(Resources.COM_SID_NOT_AVAILABLE);
                    break;
                // NotSupportSchedule only breaks. The user sees the loading indicator disappear
                // and no dialog.
                case ExceptionMessageCategory.NotSupportSchedule:
                    break;
                case ExceptionMessageCategory.NotSupportChannel:
                    MessageDialog.Show(Resources.COM_TV_SID_UNABLE_RECORD_NOT_SUPPORTED_MSG);
                    break;
                // This pair shows the same resource as the NoDevice pair above, so changing that
                // string changes the dialog for all four categories.
                case ExceptionMessageCategory.InvalidDeviceErrorChannel:
                case ExceptionMessageCategory.InvalidDeviceErrorSchedule:
                    MessageDialog.Show(Resources.COM_CHECK_CONNECTED_DEVICE_TRY_AGAIN);
                    break;
                // The channel and schedule variants of these failures share one message each.
                case ExceptionMessageCategory.UknownTVTimeChannel:
                // Both labels ask the user to set the date and time first.
                case ExceptionMessageCategory.UknownTVTimeSchedule:
                    MessageDialog.Show(Resources.MAPP_SET_DATE_TIME_FIRST_MSG);
                    break;
                case ExceptionMessageCategory.OtherModeChannel:
                case ExceptionMessageCategory.OtherModeSchedule:
                    MessageDialog.Show(Resources.COM_TV_SID_TV_IS_RUNNING_ANOTHER_TASK);
                    break;
                // An analog channel gets the text saying recording is available only on digital
                // channels.
                case ExceptionMessageCategory.AnalogChannel:
                    MessageDialog.Show(Resources.COM_TV_SID_RECORDING_AVAILABLE_DIGITAL_ONLY_MSG);
                    break;
                case ExceptionMessageCategory.ScrambledChannel:
                    MessageDialog.Show(Resources.COM_SID_CANNOT_START_RECORDING_DUE_TO_A_SCRAMBLED_SIGNAL);
                    break;
                // LockChannel and LockChannelSchedule show the same text through separate cases.
                case ExceptionMessageCategory.LockChannel:
                    MessageDialog.Show(Resources.COM_SID_CANNOT_START_RECORDING_BECAUSE_CURRENT_CHANNEL_IS_LOCKED);
                    break;
                case ExceptionMessageCategory.LockChannelSchedule:
                    MessageDialog.Show(Resources.COM_SID_CANNOT_START_RECORDING_BECAUSE_CURRENT_CHANNEL_IS_LOCKED);
                    break;
                case ExceptionMessageCategory.NoSignalChannel:
                    MessageDialog.Show(Resources.COM_SID_CAN_NOT_START_RECORDING_DUE_TO_NO_OR_WEAK_SIGNAL);
                    break;
                // NoSignalSchedule shows nothing, while NoSignalChannel just above shows the
                // no-or-weak-signal text.
                case ExceptionMessageCategory.NoSignalSchedule:
                    break;
                case ExceptionMessageCategory.ServiceNotAvailableChannel:
                    MessageDialog.Show(Resources.COM_SID_CANNOT_START_RECORDING_BECAUSE_THE_SERVICE_IS_NOT_AVAILABLE);
                    break;
                // Only the channel variant of the storage-full case is handled. Any other storage
                // category falls out of the switch with no dialog.
                case ExceptionMessageCategory.NoCapacityRecordingChannel:
                    MessageDialog.Show(Resources.COM_TV_SID_NOT_ENOUGH_STORAGE_SPACE_MSG);
                    break;
                // The six-hour figure is part of the resource text. No duration is checked here;
                // the category only selects which string to show.
                case ExceptionMessageCategory.InvalidEndTime:
                    MessageDialog.Show(Resources.COM_TV_SID_MAX_RECORDING_TIME_IS_6_HOURS);
                    break;
                case ExceptionMessageCategory.InvalidStartTime:
                    MessageDialog.Show(Resources.COM_TV_SID_SCHEDULED_TIME_IS_EARLIER_THAN_THE_CURRENT_TIME);
                    break;
                // Overlap, too many schedules and failure to stop a recording each map to their
                // own single message.
                case ExceptionMessageCategory.ConflictSchedule:
                    MessageDialog.Show(Resources.COM_THE_SCHEDULED_PROGRAMS_OVERLAP);
                    break;
                case ExceptionMessageCategory.MaxItemSchedule:
                    MessageDialog.Show(Resources.COM_MAXIMUM_NUMBER_EXCEEDED_MSG);
                    break;
                case ExceptionMessageCategory.StopRecordChannel:
                    MessageDialog.Show(Resources.COM_UNABLE_TO_STOP_RECORDING);
                    break;
                // Speaker distance and speaker level failures get separate texts, unlike the three
                // effect-mode categories below, which share one.
                case ExceptionMessageCategory.SpeakerDistanceHTS:
                    MessageDialog.Show(Resources.UnableSetupSpeakerDistance);
                    break;
                case ExceptionMessageCategory.SpeakerLevelHTS:
                    MessageDialog.Show(Resources.UnableSetupSpeakerLevel);
                    break;
                // All three sound-effect categories show the same effect-mode message.
                case ExceptionMessageCategory.SpeakerSoundEffect:
                    MessageDialog.Show(Resources.COM_UNABLE_SET_UP_EFFECT_MODE_MSG);
                    break;
                case ExceptionMessageCategory.SoundEffectHTS:
                    MessageDialog.Show(Resources.COM_UNABLE_SET_UP_EFFECT_MODE_MSG);
                    break;
                case ExceptionMessageCategory.SoundEffectSimpleModeHTS:
                    MessageDialog.Show(Resources.COM_UNABLE_SET_UP_EFFECT_MODE_MSG);
                    break;
                // DeleteSchedule uses its own resource rather than one of the general schedule
                // messages.
                case ExceptionMessageCategory.DeleteSchedule:
                    MessageDialog.Show(Resources.CantDeleteSchedule);
                    break;
                // UnknownError is an ordinary case and not a default branch. A category missing
                // from this switch therefore still shows no dialog, not this unknown-error text.
                case ExceptionMessageCategory.UnknownError:
                    MessageDialog.Show(Resources.COM_SID_AN_UNKNOWN_ERROR_HAS_OCCURRED);
                    break;

            }
        }
    }
}
