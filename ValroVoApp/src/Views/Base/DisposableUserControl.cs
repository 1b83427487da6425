using System;
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Views.Base
{
    /// <summary>
    /// A control whose view model is cleared when the control is disposed, as
    /// MainViewModel.ClosePopup does for a closed popup.
    /// </summary>
    public class DisposableUserControl : UserControl, IDisposable
    {
        /// <summary>
        /// A DataContext that is not a BaseViewModel is left alone.
        /// </summary>
        public void Dispose()
        {
            var viewModel = DataContext as BaseViewModel;
            if (viewModel != null)
            {
                viewModel.Clear();
            }
        }
    }
}
