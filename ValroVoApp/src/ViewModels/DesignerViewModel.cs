/*
 * Backs a drag-and-drop editor for the custom remote: a Toolbar of available buttons and a
 * Workspace loaded from the saved layout setting. Drop commands move a button between the two
 * collections and record where it was dropped. SaveLayoutCommand serializes only the Workspace
 * back into that setting.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using ValroVo.App.Helpers;

namespace ValroVo.App.ViewModels
{
    public class DesignerViewModel : BaseViewModel
    {
        private ObservableCollection<RemoteControlButtonViewModel> toolbar;
        public ObservableCollection<RemoteControlButtonViewModel> Toolbar
        {
            get
            {
                return toolbar;
            }
            set
            {
                toolbar = value;
                RisePropertyChanged("Toolbar");
            }
        }

        private ObservableCollection<RemoteControlButtonViewModel> workspace;
        public ObservableCollection<RemoteControlButtonViewModel> Workspace
        {
            get
            {
                return workspace;
            }
            set
            {
                workspace = value;
                RisePropertyChanged("Workspace");
            }
        }

        public ICommand AddToolbarItemCommand { get; private set; }
        public ICommand AddWorkspaceItemCommand { get; private set; }
        public ICommand SaveLayoutCommand { get; private set; }

        public DesignerViewModel()
        {
            AddToolbarItemCommand = new Command(OnAddToolbarItem);
            AddWorkspaceItemCommand = new Command(OnAddWorkspaceItem);
            SaveLayoutCommand = new Command(OnSaveLayout);

            // The Toolbar is rebuilt with these three buttons on every construction, independent
            // of what the deserialized Workspace contains.
            Toolbar = new ObservableCollection<RemoteControlButtonViewModel>
            {
                new RemoteControlButtonViewModel{StyleName="btnChDown",CommandName="ChannelDownCommand"},
                new RemoteControlButtonViewModel{StyleName="btnChUp",CommandName="ChannelUpCommand"},
                new RemoteControlButtonViewModel{StyleName="btnVolDown",CommandName="VolumeDownCommand"},
            };
            Workspace = RemoteControlButtonViewModel.DeserializeLayout(Settings.Default.CustomRemoteLayout);
        }

        /// <summary>
        /// Expects a Tuple whose first item is the dropped button and whose second is its drop
        /// Point; any other parameter type throws on the cast. Position is updated even when the
        /// button is not moved, so dropping a toolbar button back on the toolbar only repositions
        /// it. The button moves only if the workspace holds it.
        /// </summary>
        private void OnAddToolbarItem(object param)
        {
            var data = (Tuple<object, Point>)param;
            var btn = (RemoteControlButtonViewModel)data.Item1;
            btn.Position = data.Item2;
            if (workspace.Contains(btn))
            {
                workspace.Remove(btn);
                toolbar.Add(btn);
            }
        }

        /// <summary>
        /// Mirror of OnAddToolbarItem: it moves the button from the toolbar to the workspace only
        /// if the toolbar holds it, and updates Position either way.
        /// </summary>
        private void OnAddWorkspaceItem(object param)
        {
            var data = (Tuple<object, Point>)param;
            var btn = (RemoteControlButtonViewModel)data.Item1;
            btn.Position = data.Item2;
            if (toolbar.Contains(btn))
            {
                toolbar.Remove(btn);
                workspace.Add(btn);
            }
        }

        private void OnSaveLayout(object param)
        {
            // The setting saves itself when set; the custom remote reads it when it is next built.
            Settings.Default.CustomRemoteLayout = RemoteControlButtonViewModel.SerializeLayout(workspace);
        }

        public override void Clear()
        {
        }
    }
}
