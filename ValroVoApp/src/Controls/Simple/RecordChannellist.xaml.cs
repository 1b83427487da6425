/*
 * Constructor-only code-behind for the record channel list: it loads the XAML-defined content and
 * adds no logic of its own.
 */
using ValroVo.App.CustomElements;
using System.Windows;
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls.Simple
{
    /// <summary>
    /// Interaction logic for RecordChannellist.xaml.
    /// </summary>
    public partial class RecordChannelList
    {
        public RecordChannelList()
        {
            this.InitializeComponent();
        }
    }
}
