/*
 * Extends the shared remote panel with title menu, source, subtitle and audio buttons, each
 * sending one key through the MBR device. The base constructor has already captured the connected
 * device and built the common commands. This constructor supplies mbrDevice, which those base
 * handlers also rely on.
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
    public class SideSlidePaneControlBDViewModel : SideSlidePanelMBR
    {

        private ICommand titleMenu;
        private ICommand home;
        private ICommand smartHub;
        private ICommand audioCommand;
        private ICommand subTitleCommand;
        private ICommand channelListCommand;

        public ICommand TitleMenu
        {
            get { return titleMenu; }
            set { titleMenu = value; }
        }

        public ICommand Home
        {
            get { return home; }
            set { home = value; }
        }

        public ICommand SmartHub
        {
            get { return smartHub; }
            set { smartHub = value; }
        }

        public ICommand AudioCommand
        {
            get { return audioCommand; }
            set { audioCommand = value; }
        }

        public ICommand SubTitleCommand
        {
            get { return subTitleCommand; }
            set { subTitleCommand = value; }
        }

        public ICommand ChannelListCommand
        {
            get { return channelListCommand; }
            set { channelListCommand = value; }
        }

        public SideSlidePaneControlBDViewModel(BaseMBRDevice mbrDevice)
        {
            this.mbrDevice = mbrDevice;

            home = new Command( OnHome );
            audioCommand = new Command( OnAudio );
            subTitleCommand = new Command( OnSubTitle );
            titleMenu = new Command( OnTitleMenu );
        }

        private void OnTitleMenu(object obj)
        {
            // Title menu and Home move the panel to tab 1 before sending their key; subtitle and
            // audio leave the tab as it is.
            SelectedTabIndex = 1;
            mbrDevice.SendKey(MBRIRKey.KEY_DISC_MENU);
        }

        private void OnHome(object obj)
        {
            SelectedTabIndex = 1;
            mbrDevice.SendKey( MBRIRKey.KEY_SOURCE ); // Source
        }

        private void OnSubTitle(object obj)
        {
            // These handlers call mbrDevice directly rather than MBRCommand, so they take the MBR
            // path even when the connected device's model year is 3.
            mbrDevice.SendKey( MBRIRKey.KEY_SUB_TITLE ); // Subtitle
        }

        private void OnAudio( object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_MTS); // Stereo
        }
    }
}
