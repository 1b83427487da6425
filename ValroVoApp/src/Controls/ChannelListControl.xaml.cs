/*
 * Code-behind for a channel list that keeps the selected channel in view. It scrolls the list box
 * to its selected item on the first selection change, and again each time the view model raises
 * its static sort event. Touch manipulation boundary feedback is marked handled.
 */
using System.Windows.Controls;
using System.Windows.Input;
using ValroVo.App.Views.Base;
using ValroVo.App.ViewModels;

namespace ValroVo.App.Controls
{
    public partial class ChannelListControl
    {
        /// <summary>
        /// Set to false after the first selection change, so only that initial selection scrolls.
        /// Later selections made by the user leave the scroll position alone.
        /// </summary>
        private bool firstTime = true;

        public ChannelListControl()
        {
            InitializeComponent();
            this.ChannelListBox.SelectionChanged += this.ChannelListBox_SelectionChanged;
            // The static sort event is held only while the control is shown, so a closed control
            // is not kept alive by it.
            this.Loaded += (s, e) => ChannelListViewModel.ChannelListSorted += this.ChannelListSorted;
            this.Unloaded += (s, e) => ChannelListViewModel.ChannelListSorted -= this.ChannelListSorted;
        }

        private void ChannelListSorted(object obj)
        {
            this.ChannelListBox.ScrollIntoView(this.ChannelListBox.SelectedItem);
        }

        private void ChannelListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.firstTime)
            {
                this.ChannelListBox.ScrollIntoView(this.ChannelListBox.SelectedItem);
                this.firstTime = false;
            }
        }

        private void ChannelListBorder_ManipulationBoundaryFeedback_1(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }
    }
}
