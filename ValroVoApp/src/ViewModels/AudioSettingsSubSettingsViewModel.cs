/*
 * Backs an audio sub-settings popup: the constructor keeps the model it is given and a clone of
 * it, the view edits the clone, and OK hands both copies to the ReturnCallBack subscribers before
 * closing the popup. Close drops the clone without notifying anyone. The third command only shows
 * a notice dialog.
 */
using log4net;
using ValroVo.App.Controls.MessageDialog;
using ValroVo.App.Helpers;
using ValroVo.App.Models;
using ValroVo.App.Properties;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Devices;
using ValroVo.IvyCore.Managers;
using System;
using System.Windows;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    public class AudioSettingsSubSettingsViewModel : BaseViewModel
    {
        #region Properties
        /// <summary>
        /// This is the clone that the view edits. CurrentModel keeps the instance that was passed
        /// in, so the subscriber can compare the two or copy one into the other.
        /// </summary>
        public AudioSettingsModel TempModel { get; set; }
        private AudioSettingsModel CurrentModel { get; set; }
        public Action<object> UpdateUnits { get; set; }
        /// <summary>
        /// OnOk raises this with the original model first and the edited clone second.
        /// </summary>
        private event Action<AudioSettingsModel, AudioSettingsModel> _returnCallback;

        public event Action<AudioSettingsModel, AudioSettingsModel> ReturnCallBack
        {
            add { _returnCallback += value; }
            remove { _returnCallback -= value; }
        }
        #endregion

        #region Commands

        private ICommand closeSubwooferCommand;

        public ICommand CloseSubwooferCommand
        {
            get { return closeSubwooferCommand; }
            set { closeSubwooferCommand = value; }
        }

        private ICommand okSubwooferCommand;

        public ICommand OkSubwooferCommand
        {
            get { return okSubwooferCommand; }
            set { okSubwooferCommand = value; }
        }

        private ICommand demensionSubwooferCommand;

        public ICommand DemensionSubwooferCommand
        {
            get { return demensionSubwooferCommand; }
            set { demensionSubwooferCommand = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// This constructor leaves both models and all three commands null.
        /// </summary>
        public AudioSettingsSubSettingsViewModel()
        {

        }

        public AudioSettingsSubSettingsViewModel(AudioSettingsModel model)
        {
            this.CurrentModel = model;
            // Cloning sends the edits to TempModel, so closing without OK leaves CurrentModel
            // exactly as it was.
            this.TempModel = (AudioSettingsModel)model.Clone();

            this.closeSubwooferCommand = new Command(OnClose);
            okSubwooferCommand = new Command(OnOk);
            demensionSubwooferCommand = new Command(OnDemension);
        }
        #endregion

        #region Methods
        #region ICommand Methods
        private void OnClose(Object obj)
        {
            // The command parameter must be the popup's FrameworkElement, because it is cast
            // directly.
            MainViewModel.Instance.ClosePopup((FrameworkElement)obj);
        }
        private void OnOk(Object obj)
        {
            // This is called directly, so a ReturnCallBack handler must be added before the OK
            // command runs. The popup closes only after that handler returns.
            _returnCallback(this.CurrentModel, this.TempModel);

            OnClose(obj);
        }

        private void OnDemension(Object obj)
        {
            MainViewModel.Instance.ShowPopup(new Controls.MessageDialog.OkPopUp("Not avaible", false, null));
        }
        #endregion

        public override void Clear()
        {
        }
        #endregion       
    }
}
