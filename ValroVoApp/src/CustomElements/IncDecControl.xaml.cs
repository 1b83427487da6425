using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using ValroVo.App.ViewModels;

namespace ValroVo.App.CustomElements
{
    /// <summary>
    /// Interaction logic for IncDecControl.xaml: a date or a time between a minus and a plus
    /// button. ControlState says which; a time opens the time picker when it is clicked.
    /// </summary>
    public partial class IncDecControl : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime), typeof(IncDecControl),
            new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDisplayChanged));

        public static readonly DependencyProperty ControlStateProperty = DependencyProperty.Register("ControlState", typeof(ControlState), typeof(IncDecControl),
            new PropertyMetadata(ControlState.Undefined, OnDisplayChanged));

        /// <summary>
        /// Only loads the XAML layout; the value is shown once it or the state is set.
        /// </summary>
        public IncDecControl()
        {
            InitializeComponent();
        }

        public DateTime Value
        {
            get { return (DateTime)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public ControlState ControlState
        {
            get { return (ControlState)GetValue(ControlStateProperty); }
            set { SetValue(ControlStateProperty, value); }
        }

        private static void OnDisplayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IncDecControl control = (IncDecControl)d;
            control.ValueButton.Content = control.ControlState == ControlState.TimeViewer ? control.Value.ToString("t") : control.Value.ToString("d");
        }

        /// <summary>
        /// A date moves by a day and a time by a minute.
        /// </summary>
        private void Step(int direction)
        {
            Value = ControlState == ControlState.TimeViewer ? Value.AddMinutes(direction) : Value.AddDays(direction);
        }

        private void OnDecrease(object sender, RoutedEventArgs e)
        {
            Step(-1);
        }

        private void OnIncrease(object sender, RoutedEventArgs e)
        {
            Step(1);
        }

        /// <summary>
        /// The picked time comes back through the picker's callback when its OK closes it.
        /// </summary>
        private void OnValueClick(object sender, RoutedEventArgs e)
        {
            if (ControlState != ControlState.TimeViewer)
            {
                return;
            }

            CustomTimePickerControl picker = new CustomTimePickerControl();
            picker.DataContext = new CustomTimePickerViewModel(Value, CultureInfo.CurrentCulture, time => Value = time);
            MainViewModel.Instance.ShowPopup(picker);
        }
    }

    /// <summary>
    /// Whether the inc/dec control edits a date or a time; Undefined is the default value.
    /// </summary>
    public enum ControlState
    {
        Undefined,
        DateViewer,
        TimeViewer
    }
}
