/*
 * Exposes the custom remote's buttons, rebuilt from the saved layout setting only when an instance
 * is constructed. A layout saved by DesignerViewModel afterwards appears only in a newly created
 * instance.
 */
using System.Collections.ObjectModel;

namespace ValroVo.App.ViewModels
{
    public class CustomRemoteViewModel : BaseViewModel
    {

        private ObservableCollection<RemoteControlButtonViewModel> buttons;
        public ObservableCollection<RemoteControlButtonViewModel> Buttons
        {
            get
            {
                return buttons;
            }
            set
            {
                buttons = value;
                RisePropertyChanged("Buttons");
            }
        }

        public CustomRemoteViewModel()
        {
            Buttons = RemoteControlButtonViewModel.DeserializeLayout(Settings.Default.CustomRemoteLayout);
        }

        public override void Clear()
        {
        }
    }
}
