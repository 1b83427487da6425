/*
 * Backs the home-theater audio screen: it shows one button per speaker with its distance and
 * level, plus the list of sound effects, and sends the user's changes to the HTS service taken
 * from baseDevice.HtsManager. The constructor subscribes to four service events, builds the
 * commands and fills both lists, and those events later refresh the lists through the dispatcher.
 * Changing the effect or editing a speaker runs as named work on threadPoolManager. The loading
 * overlay is shown, the service is called, ForceUpdate is run, and the state is read back so the
 * view shows what the device reports. Clear detaches the event handlers that the constructor
 * attached.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers.ThreadPoolManager;
using ValroVo.App.Models;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Controls;
using System.Windows;
using ValroVo.IvyCore.Helpers.Exceptions;
using ValroVo.IvyCore.Models;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.App.Properties;
using System.Diagnostics;
using log4net;
using ValroVo.IvyCore.Managers;
using ValroVo.App.Controls.MessageDialog;

namespace ValroVo.App.ViewModels
{
    public class AudioSettingsViewModel : BaseDeviceViewModel
    {
        private readonly ILog logger = Logger.GetLogger;

        /// <summary>
        /// Every read of speakers or effects and every write to the device goes through this
        /// service.
        /// </summary>
        private IHtsControlBehavior htsService;
        /// <summary>
        /// Set by OnEffectMode and used by OnCloseEffectModeCommand to close that popup; while it
        /// is null, closing does nothing.
        /// </summary>
        private AudioEffectModeControl effectModeControl;
        /// <summary>
        /// Each job is first registered under a name with AddAsyncWork and then started with
        /// RunByName using the same name.
        /// </summary>
        private ThreadPoolManager threadPoolManager;

        private ObservableCollection<AudioSettingsModel> audioSettingsButtonCollection;
        public ObservableCollection<AudioSettingsModel> AudioSettingsButtonCollection
        {
            get { return audioSettingsButtonCollection; }
            // Notifies only when a different instance is assigned; UpdateHtsSpeaker always assigns
            // a new collection, so every refresh reaches the bindings.
            set
            {
                if (value != audioSettingsButtonCollection)
                {
                    audioSettingsButtonCollection = value;
                    RisePropertyChanged("AudioSettingsButtonCollection");
                }
            }
        }

        private string[] soundEffects;
        public string[] SoundEffects
        {
            get { return soundEffects; }
            set
            {
                soundEffects = value;
                RisePropertyChanged("SoundEffects");
                RisePropertyChanged("IsAvaliableSoundEffects");
            }
        }

        private string selectedSoundEffect;
        public string SelectedSoundEffect
        {
            get
            {
                return selectedSoundEffect;
            }
            set
            {
                selectedSoundEffect = value;
                RisePropertyChanged("SelectedSoundEffect");
            }
        }

        /// <summary>
        /// Label text built from the current selection, for example "Movie" gives "SFE(Movie) On ";
        /// a null selection formats as "SFE() On ".
        /// </summary>
        public string SelectedSoundEffectBtn
        {
            get
            {
                string returnValue = "";
                try
                {
                    returnValue = string.Format("SFE({0}) On ", selectedSoundEffect);
                }
                catch
                {
                    returnValue = "";
                }
                return returnValue;
            }
        }

        private AudioSettingsModel selectedAudioSettingBtn;
        public AudioSettingsModel SelectedAudioSettingBtn
        {
            get { return selectedAudioSettingBtn; }
            set
            {
                selectedAudioSettingBtn = value;
                RisePropertyChanged("SelectedAudioSettingBtn");
            }
        }

        /// <summary>
        /// Called with null when ForceUpdate fails during an effect change, so the owner can close
        /// its own popup; if none is set, that step is skipped.
        /// </summary>
        public Action<object> PopUpCloseCallBack { get; set; }

        #region command

        private ICommand changeSoundEffectCommand;
        public ICommand ChangeSoundEffectCommand
        {
            get { return changeSoundEffectCommand; }
            set { changeSoundEffectCommand = value; }
        }

        private ICommand showEffectModeCommand;
        public ICommand ShowEffectModeCommand
        {
            get { return showEffectModeCommand; }
            set { showEffectModeCommand = value; }
        }

        private ICommand showAudioSubMenuCommand;
        public ICommand ShowAudioSubMenuCommand
        {
            get { return showAudioSubMenuCommand; }
            set { showAudioSubMenuCommand = value; }
        }

        private ICommand okCommand;
        public ICommand OkCommand
        {
            get { return okCommand; }
            set { okCommand = value; }
        }

        private ICommand closeEffectModeCommand;
        public ICommand CloseEffectModeCommand
        {
            get { return closeEffectModeCommand; }
            set { closeEffectModeCommand = value; }
        }


        private ICommand returnToMainCommand;
        public ICommand ReturnToMainCommand
        {
            get { return returnToMainCommand; }
            set { returnToMainCommand = value; }
        }
        #endregion

        public AudioSettingsViewModel()
        {
            // baseDevice comes from the base class and must already hold the HTS manager here,
            // because every later call uses htsService.
            htsService = baseDevice.HtsManager;
            htsService.HtsAudioEffectChanged += UpdateHtsAudioEffect;
            htsService.HtsSpeakerDistanceChanged += UpdateHtsSpeaker;
            htsService.HtsSpeakerLevelChanged += UpdateHtsSpeaker;
            htsService.HtsSpeakerLayoutChanged += UpdateHtsSpeakerLayout;

            threadPoolManager = new ThreadPoolManager(Settings.Default.InterfaceLanguage, true);

            changeSoundEffectCommand = new Command(OnChangeSoundEffect);
            showEffectModeCommand = new Command(OnEffectMode);
            showAudioSubMenuCommand = new Command(OnSubMenu);
            okCommand = new Command(OnOk);
            // Returning to the main screen reuses OnOk, so it also closes whatever element is
            // passed as the command parameter.
            returnToMainCommand = new Command(OnOk);
            closeEffectModeCommand = new Command(OnCloseEffectModeCommand);

            AudioSettingsButtonCollection = new ObservableCollection<AudioSettingsModel>();

            // Loads the speakers and, through UpdateHtsSpeakerLayout, the effect list and current
            // effect, so the screen is filled before any event arrives.
            UpdateHtsSpeaker();
            UpdateHtsSpeakerLayout();
        }

        /// <summary>
        /// A string parameter becomes the new selection; any other parameter keeps the current one
        /// and re-sends it.
        /// </summary>
        private void OnChangeSoundEffect(object obj)
        {
            if (obj is string)
                SelectedSoundEffect = (obj as string);

            // The job reads the selectedSoundEffect field when it runs, not when it is queued. It
            // shows the overlay, sets the effect, forces an update, re-reads the state, hides the
            // overlay and closes the popup.
            threadPoolManager.AddAsyncWork(
                    new Action(() =>
                    {
                        MainViewModel.Instance.LoadingRise();
                        try
                        {
                            htsService.SetHTSSoundEffect(selectedSoundEffect);
                        }
                        catch (IvyCoreException ex)
                        {
                            MessageDialogForExceptions(ex);
                            MainViewModel.Instance.LoadingHide();
                        }
                        catch (Exception e)
                        {
                            logger.Error(e);
                            MainViewModel.Instance.LoadingHide();
                        }

                        try
                        {
                            htsService.ForceUpdate();
                        }
                        catch (IvyCoreException ex)
                        {
                            MessageDialogForExceptions(ex);
                            OnCloseEffectModeCommand(null);   //Close Popup
                            if (PopUpCloseCallBack != null)
                                PopUpCloseCallBack(null);
                            MainViewModel.Instance.LoadingHide();
                        }
                        catch (Exception)
                        {
                            ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NotSupport);

                            OnCloseEffectModeCommand(null);   //Close Popup
                            if (PopUpCloseCallBack != null)
                                PopUpCloseCallBack(null);
                            MainViewModel.Instance.LoadingHide();
                        }

                        // Re-reads the list and the current effect from the service, so the
                        // selection shown is the device's value and not only the requested one.
                        UpdateHtsAudioEffect();

                        MainViewModel.Instance.LoadingHide();

                        OnCloseEffectModeCommand(null);   //Close Popup

                    }), "ChangeSoundEffect");
            threadPoolManager.RunByName("ChangeSoundEffect");
        }

        private void OnCloseEffectModeCommand(object obj)
        {
            if (effectModeControl != null)
                MainViewModel.Instance.ClosePopup(effectModeControl);
        }

        private void UpdateHtsSpeaker()
        {
            // The list is built off the UI thread and only the finished collection is swapped in
            // on the dispatcher, so bound views never see a half-filled list.
            ObservableCollection<AudioSettingsModel> speakerButtons = new ObservableCollection<AudioSettingsModel>();
            // Each SoundInfoList entry becomes one button with its current distance and level and
            // the service's shared min and max limits.
            htsService.SoundInfoList.ForEach(s =>
            {
                speakerButtons.Add(new AudioSettingsModel(s.SpeakerType, s.CurrentDistance, s.CurrentLevel, this.htsService.MaxLevel, this.htsService.MinLevel, this.htsService.MaxDistance, this.htsService.MinDistance));
            });
            // Invoke waits until the new collection has been assigned on the dispatcher thread.
            MainDispatcher.Invoke(
            new Action(() =>
            {
                this.AudioSettingsButtonCollection = speakerButtons;
            }));
        }

        private void UpdateHtsAudioEffect()
        {
            // Marshalled to the dispatcher because this runs from service events and from worker
            // jobs.
            MainDispatcher.Invoke(new Action(() =>
            {
                this.SoundEffects = htsService.SoundEffects;
                this.SelectedSoundEffect = htsService.CurrentSoundEffect;
            }));
        }

        private void UpdateHtsSpeakerLayout()
        {
            // A layout change only re-reads the effect list and current effect; the speaker list
            // is not rebuilt here.
            UpdateHtsAudioEffect();
        }

        private void OnOk(object obj)
        {
            // The command parameter must be a FrameworkElement, since any other type fails this
            // cast.
            MainViewModel.Instance.ClosePopup((FrameworkElement)obj);
        }

        /// <summary>
        /// Writes the speaker's distance and level into the field of both aggregates that matches
        /// its AudioType. Types that are not listed leave both unchanged, and if two entries share
        /// a type, the one handled later wins.
        /// </summary>
        private void setCurrentDistanceLevelByType(AudioSettingsModel speaker, ref HTSAllSpeakerDistanceInfo distance, ref HTSAllSpeakerLevelInfo levelinfo)
        {
            switch (speaker.AudioType)
            {
                case SoundSpeakerType.frontLeft:
                    distance.frontLeft = speaker.CurDistance;
                    levelinfo.frontLeft = speaker.CurLevel;
                    break;
                case SoundSpeakerType.frontRight:
                    distance.frontRight = speaker.CurDistance;
                    levelinfo.frontRight = speaker.CurLevel;
                    break;
                case SoundSpeakerType.surroundBackLeft:
                    distance.surroundBackLeft = speaker.CurDistance;
                    levelinfo.surroundBackLeft = speaker.CurLevel;
                    break;
                case SoundSpeakerType.surroundBackRight:
                    distance.surroundBackRight = speaker.CurDistance;
                    levelinfo.surroundBackRight = speaker.CurLevel;
                    break;
                case SoundSpeakerType.center:
                    distance.center = speaker.CurDistance;
                    levelinfo.center = speaker.CurLevel;
                    break;
                case SoundSpeakerType.surroundLeft:
                    distance.surroundLeft = speaker.CurDistance;
                    levelinfo.surroundLeft = speaker.CurLevel;
                    break;
                case SoundSpeakerType.surroundRight:
                    distance.surroundRight = speaker.CurDistance;
                    levelinfo.surroundRight = speaker.CurLevel;
                    break;
                case SoundSpeakerType.LFE:
                    distance.LFE = speaker.CurDistance;
                    levelinfo.LFE = speaker.CurLevel;
                    break;
                default:
                    break;
            }

        }

        public void OnEffectMode(object obj)
        {
            logger.Debug("Start Open Audio Sub Menu Effect Mode");
            // For example, a model with ModelYear 3 that reports no layout is refused, and so is
            // any model whose layout string equals the name of HtsLayout.Simple.
            if ((string.IsNullOrEmpty(htsService.CurrentSpeakerLayout) && baseDevice.DeviceInfo.ModelYear >= 3) //if can not take HTSSpeakerLayout. And This Model is more then 2013 TV
                || htsService.CurrentSpeakerLayout == HtsLayout.Simple.ToString())        // || 2.0Ch : alredy effect mode setting
            {
                MessageDialog.Show(Properties.Resources.COM_UNABLE_SET_UP_EFFECT_MODE_MSG);
                return;
            }

            // Each opening creates a new control bound to this view model and replaces the stored
            // reference that the close command uses.
            effectModeControl = new AudioEffectModeControl() { DataContext = this };
            MainViewModel.Instance.ShowPopup(effectModeControl);
            logger.Debug("End Open Audio Sub Menu Effect Mode");

        }

        public void OnSubMenu(object obj)
        {
            logger.Debug("Start Open Audio Buttons Sub Menu");

            AudioSettingsSubSettingsControl popup = new AudioSettingsSubSettingsControl();

            // The parameter must be the AudioSettingsModel of the pressed button; the editor gets
            // its own view model and returns its result through ReturnCallBack.
            AudioSettingsSubSettingsViewModel context = new AudioSettingsSubSettingsViewModel((AudioSettingsModel)obj);
            context.ReturnCallBack += context_ReturnCallBack;
            popup.DataContext = context;

            MainViewModel.Instance.ShowPopup(popup);
            logger.Debug("End Open Audio Buttons Sub Menu");

        }

        /// <summary>
        /// Applies an edit from the sub-menu. It swaps the edited model into the list, makes every
        /// button use the chosen unit, and sends the distances and levels of all speakers. It then
        /// forces an update and reloads both lists from the service.
        /// </summary>
        void context_ReturnCallBack(AudioSettingsModel originalModel, AudioSettingsModel editedModel)
        {
            threadPoolManager.AddAsyncWork(
                new Action(() =>
                {
                    MainViewModel.Instance.LoadingRise();

                    //for device distance change
                    //re-check new unit to current unit
                    MainDispatcher.Invoke(new Action(() =>
                    {
                        // The entry equal to originalModel is replaced by editedModel, and every
                        // entry then takes editedModel's unit. The chosen unit is stored in
                        // settings so it stays the same for all speakers and across sessions. This
                        // runs on the dispatcher because the collection is bound to the view.
                        AudioSettingsButtonCollection[AudioSettingsButtonCollection.IndexOf(originalModel)] = editedModel;
                        AudioSettingsButtonCollection.ToList().ForEach(audio => audio.SelectedUnit = editedModel.SelectedUnit);
                        Settings.Default.UnitsDimenssion = editedModel.SelectedUnit;   //save settied option

                    }));



                    // The aggregates are built from the whole list after the dispatcher step has
                    // finished, so every speaker is sent and not only the edited one.
                    HTSAllSpeakerDistanceInfo distance = new HTSAllSpeakerDistanceInfo();
                    HTSAllSpeakerLevelInfo level = new HTSAllSpeakerLevelInfo();
                    audioSettingsButtonCollection.ToList().ForEach(s => { setCurrentDistanceLevelByType(s, ref distance, ref level); });   // Update HTS All Speaker Distance & Level

                    try
                    {
                        // Distance is sent before level; if the distance call throws, the level is
                        // not sent.
                        htsService.SetHTSAllSpeakerDistance(distance);      //Distance
                        htsService.SetHTSAllSpeakerLevel(level);        //Level
                    }
                    catch (IvyCoreException ex)
                    {
                        MessageDialogForExceptions(ex);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e);
                    }
                    finally
                    {
                        // Runs whether or not the writes failed, so the view is reloaded from the
                        // device either way.
                        try
                        {
                            htsService.ForceUpdate();
                        }
                        catch (IvyCoreException ex)
                        {
                            MessageDialogForExceptions(ex);
                        }
                        catch (Exception e)
                        {
                            logger.Error(e);
                        }
                        UpdateHtsAudioEffect();
                        UpdateHtsSpeaker();
                    }

                    // Overlay is hidden here on success; MessageDialogForExceptions also hides it
                    // on a reported error.
                    MainViewModel.Instance.LoadingHide();

                }), "context_ReturnCallBack");
            threadPoolManager.RunByName("context_ReturnCallBack");
        }

        /// <summary>
        /// Hides the overlay before the message is shown and maps each error category to its
        /// message; unlisted categories show the not-supported message.
        /// </summary>
        private void MessageDialogForExceptions(IvyCoreException ex)
        {
            MainViewModel.Instance.LoadingHide();
            switch (ex.Category)
            {
                case ExceptionCategory.Not_Support_Error:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NotSupport);
                    break;
                case ExceptionCategory.HtsCanNotSetSpeakerDistance:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.SpeakerDistanceHTS);
                    break;
                case ExceptionCategory.HtsCanNotSetSpeakerLevel:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.SpeakerLevelHTS);
                    break;
                case ExceptionCategory.HtsCanNotSetSoundEffect:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.SpeakerSoundEffect);
                    break;
                default:
                    ErrorMessages.ShowErrorMessage(ExceptionMessageCategory.NotSupport);
                    break;
            }
        }

        public override void Clear()
        {
            // Detaches the same four handlers the constructor attached; until this runs, the
            // service keeps this instance reachable and keeps calling it.
            htsService.HtsAudioEffectChanged -= UpdateHtsAudioEffect;
            htsService.HtsSpeakerDistanceChanged -= UpdateHtsSpeaker;
            htsService.HtsSpeakerLevelChanged -= UpdateHtsSpeaker;
            htsService.HtsSpeakerLayoutChanged -= UpdateHtsSpeakerLayout;
        }
    }
}
