/*
 * Extends the shared remote panel with a menu key and a sound mode key, both sent through the MBR
 * device passed to the constructor, which the base class handlers also use.
 */
using log4net;
using ValroVo.App.Helpers;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ValroVo.App.ViewModels
{
    public class SideSlidePaneControlHTSViewModel : SideSlidePanelMBR
    {
        private ICommand home;
        private ICommand soundMode;

        public ICommand Home
        {
            get { return home; }
            set { home = value; }
        }

        public ICommand SoundMode
        {
            get { return soundMode; }
            set { soundMode = value; }
        }

        public SideSlidePaneControlHTSViewModel(BaseMBRDevice mbrDevice)
        {
            this.mbrDevice = mbrDevice;

            home = new Command( OnHome );
            soundMode = new Command( OnSoundMode );
        }

        private void OnHome(object obj)
        {
            // Both handlers switch the panel to tab 1 and then send their key directly, bypassing
            // the model-year routing in MBRCommand.
            SelectedTabIndex = 1;
            mbrDevice.SendKey(MBRIRKey.KEY_MENU); // Menu
        }

        private void OnSoundMode(object obj)
        {
            SelectedTabIndex = 1;
            mbrDevice.SendKey( MBRIRKey.KEY_SOUND_MODE ); // Audio_Device
        }
    }
}
