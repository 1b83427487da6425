/*
 * Backs the set-top box side panel with commands that the view binds to, on top of the shared keys
 * in SideSlidePanelMBR. The constructor assigns mbrDevice first and then builds each command once.
 * Commands created with RemoconKeyVisibility can execute only when the base class found ModelYear
 * 3 on the connected device. Menu and SmartHub go through MBRCommand, which sends a RemoconKey
 * through baseDevice or an MBRIRKey through mbrDevice depending on that model year. Status and
 * Recommend always use baseDevice, and every other key always uses mbrDevice.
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
    /// <summary>
    /// Panel for set-top boxes. Several of its keys can execute only on 2013 models.
    /// </summary>
    public class SideSlidePaneControlSTBViewModel : SideSlidePanelMBR
    {
        /// <summary>
        /// Each backing field is assigned once in the constructor. The public setters let the view
        /// replace a command, and a replaced command loses its CanExecute predicate unless the new
        /// one supplies it.
        /// </summary>
        private ICommand menu;
        private ICommand smartHub;
        private ICommand dash;
        private ICommand preChannel;
        private ICommand vod;
        private ICommand guide;
        private ICommand status;
        private ICommand recommend;
        private ICommand record;
        private ICommand play;
        private ICommand stop;
        private ICommand pause;
        private ICommand forward;
        /// <summary>
        /// forward_ and rewind_ are separate commands that send KEY_FF_ and KEY_REWIND_, distinct
        /// from the codes sent by forward and rewind.
        /// </summary>
        private ICommand forward_;
        private ICommand rewind;
        private ICommand rewind_;

        public ICommand Menu
        {
            get { return menu; }
            set { menu = value; }
        }

        public ICommand SmartHub
        {
            get { return smartHub; }
            set { smartHub = value; }
        }

        public ICommand Dash
        {
            get { return dash; }
            set { dash = value; }
        }

        public ICommand PreChannel
        {
            get { return preChannel; }
            set { preChannel = value; }
        }

        public ICommand Vod
        {
            get { return vod; }
            set { vod = value; }
        }

        public ICommand Guide
        {
            get { return guide; }
            set { guide = value; }
        }

        public ICommand Status
        {
            get { return status; }
            set { status = value; }
        }

        public ICommand Recommend
        {
            get { return recommend; }
            set { recommend = value; }
        }

        public ICommand Record
        {
            get { return record; }
            set { record = value; }
        }

        public ICommand Play
        {
            get { return play; }
            set { play = value; }
        }

        public ICommand Stop
        {
            get { return stop; }
            set { stop = value; }
        }

        public ICommand Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        public ICommand Forward
        {
            get { return forward; }
            set { forward = value; }
        }

        public ICommand Forward_
        {
            get { return forward_; }
            set { forward_ = value; }
        }

        public ICommand Rewind
        {
            get { return rewind; }
            set { rewind = value; }
        }

        public ICommand Rewind_
        {
            get { return rewind_; }
            set { rewind_ = value; }
        }

        public SideSlidePaneControlSTBViewModel(BaseMBRDevice mbrDevice)
        {
            // Must be set here, because the base constructor leaves mbrDevice unassigned.
            this.mbrDevice = mbrDevice;

            // Commands built with RemoconKeyVisibility are disabled on devices that are not 2013
            // models.
            menu = new Command(OnMenu, RemoconKeyVisibility);
            smartHub = new Command(OnSmartHub, RemoconKeyVisibility);
            // Dash, PreChannel and the transport commands get no CanExecute predicate, so they
            // stay enabled whatever the model year.
            dash = new Command(OnDash);
            preChannel = new Command(OnPreChannel);
            vod = new Command(OnVod, RemoconKeyVisibility);
            guide = new Command(OnGuide, RemoconKeyVisibility);
            status = new Command(OnStatus, RemoconKeyVisibility);
            recommend = new Command(OnRecommend, RemoconKeyVisibility);
            record = new Command(OnRecord);
            play = new Command(OnPlay);
            stop = new Command(OnStop);
            pause = new Command(OnPause);
            forward = new Command(OnForward);
            forward_ = new Command(OnForward_);
            rewind = new Command(OnRewind);
            rewind_ = new Command(OnRewind_);
        }

        private void OnMenu(object obj)
        {
            // The tab switch happens before the key is sent, in the same order as the base
            // OnTools.
            SelectedTabIndex = 1;
            // On a ModelYear 3 device this sends REMOCON_MENU through baseDevice. Any other model
            // year sends KEY_MENU through mbrDevice.
            MBRCommand( MBRIRKey.KEY_MENU, RemoconKey.REMOCON_MENU);
        }

        /// <summary>
        /// The same key is KEY_CONTENTS on the MBRIRKey path and REMOCON_CONTENTS on the RemoconKey
        /// path.
        /// </summary>
        private void OnSmartHub(object obj)
        {
            SelectedTabIndex = 1;
            MBRCommand(MBRIRKey.KEY_CONTENTS, RemoconKey.REMOCON_CONTENTS);
        }

        private void OnDash(object obj)
        {
            // KEY_PLUS100 always goes through mbrDevice, with no RemoconKey alternative.
            mbrDevice.SendKey( MBRIRKey.KEY_PLUS100 );
        }

        private void OnPreChannel(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_PRECH );
        }

        /// <summary>
        /// Vod is only executable on 2013 models, yet it sends SOURCE through mbrDevice.
        /// </summary>
        private void OnVod(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_SOURCE );
        }

        private void OnGuide(object obj)
        {
            // Guide executes only when RemoconKeyVisibility allows it, but it still sends
            // KEY_GUIDE through mbrDevice rather than through MBRCommand.
            mbrDevice.SendKey( MBRIRKey.KEY_GUIDE );
        }

        /// <summary>
        /// Status and Recommend go through baseDevice as INFO and GUIDE. They are enabled only on
        /// 2013 models.
        /// </summary>
        private void OnStatus(object obj)
        {
            // This command executes only when isSupport2013 is true. That is the same condition
            // under which MBRCommand would pick baseDevice.
            baseDevice.SendKey( RemoconKey.REMOCON_INFO );
        }

        private void OnRecommend(object obj)
        {
            // Recommend sends REMOCON_GUIDE through baseDevice, while OnGuide sends KEY_GUIDE
            // through mbrDevice.
            baseDevice.SendKey( RemoconKey.REMOCON_GUIDE );
        }

        private void OnRecord(object obj)
        {
            // Record and the playback keys below have no RemoconKey counterpart here, so each
            // sends one fixed MBRIRKey code on every model year.
            mbrDevice.SendKey(MBRIRKey.KEY_REC);
        }

        private void OnPlay(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_PLAY );
        }

        private void OnStop(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_STOP );
        }

        private void OnPause(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_PAUSE );
        }

        private void OnForward(object obj)
        {
            // OnForward and OnForward_ differ only in the key code they send.
            mbrDevice.SendKey(MBRIRKey.KEY_FF);
        }

        private void OnForward_(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_FF_ );
        }

        private void OnRewind(object obj)
        {
            // OnRewind and OnRewind_ differ only in the key code they send.
            mbrDevice.SendKey( MBRIRKey.KEY_REWIND );
        }

        private void OnRewind_(object obj)
        {
            mbrDevice.SendKey( MBRIRKey.KEY_REWIND_ );
        }
    }
}
