using ValroVo.App.CustomElements;
using System.Windows;
using System.Windows.Controls;
using ValroVo.App.Helper;
using ValroVo.App.Models.Tv;
using ValroVo.App.ViewModels;
using ValroVo.App.Views.Pages;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for RecordChannellist.xaml.
    /// </summary>
    public partial class RecordChannelList
    {
        /// <summary>
        /// Loads the list's XAML content; named elements are usable only after this call.
        /// </summary>
        public RecordChannelList()
        {
            this.InitializeComponent();
        }
    }
}
