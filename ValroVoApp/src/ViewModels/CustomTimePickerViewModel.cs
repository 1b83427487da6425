/*
 * Drives a popup that edits a time of day and hands the result to a caller-supplied callback. The
 * constructor builds a TimePickerModel from the culture, picks AM or PM from the starting hour,
 * lays out the columns and then sets Time. Every later change to Time goes through SetDisplayView,
 * which refreshes the hour, minute and title texts and, in EnglishView, pulls the hour back into
 * the checked half of the day. Ok closes the popup and passes Time to the callback, while Cancel
 * only closes it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using ValroVo.App.Helpers;
using ValroVo.App.Models;

namespace ValroVo.App.ViewModels
{
    internal class CustomTimePickerViewModel : BaseViewModel
    {
        /// <summary>
        /// DesignatorSideIndex values for a designator placed before or after the time. DecoreView
        /// chooses between them from the model's DesignatorSide.
        /// </summary>
        private const int SIDE_LEFT = 0;
        private const int SIDE_RIGHT = 3;
        private Action<DateTime> CallBack;
        private CultureInfo Culture;
        /// <summary>
        /// Column widths set by DecoreView. Both columns get the long width when no designator is
        /// shown. In EnglishView, the side holding the designator gets zero and the other side gets
        /// the short width.
        /// </summary>
        private const int COLUMN_WIDTH_ZERO = 0;
        private const int COLUMN_WIDTH_SHORT = 46;
        private const int COLUMN_WIDTH_LONG = 66;

        #region Properties
        private string timePickerTitle;

        private DateTime time;
        public DateTime Time
        {
            get { return time; }
            // Assigning Time always reruns SetDisplayView, which may assign Time again with a
            // corrected hour. That nested call sees an hour already in the checked half, so the
            // recursion stops after one level and the texts end up matching the corrected time.
            set
            {
                time = value;
                SetDisplayView();
            }
        }

        public string TimePickerTitle
        {
            get { return timePickerTitle; }
            set
            {
                timePickerTitle = value;
                RisePropertyChanged("TimePickerTitle");
            }
        }
        private TimePickerModel TimeModel;

        /// <summary>
        /// Nullable flags for the AM and PM choices. They stay null in FrenchView, where
        /// SetDisplayView makes no half-day correction. The equality check skips notification when
        /// the value is unchanged.
        /// </summary>
        private bool? isAMChecked;
        public bool? IsAMChecked
        {
            get { return isAMChecked; }
            set
            {
                if (isAMChecked == value)
                    return;

                isAMChecked = value;
                RisePropertyChanged("IsAMChecked");
            }
        }

        private bool? isPMChecked;
        public bool? IsPMChecked
        {
            get { return isPMChecked; }
            set
            {
                if (isPMChecked == value)
                    return;

                isPMChecked = value;
                RisePropertyChanged("IsPMChecked");
            }
        }

        private int designatorSideIndex;
        public int DesignatorSideIndex
        {
            get { return designatorSideIndex; }
            set
            {
                designatorSideIndex = value;
                RisePropertyChanged("DesignatorSideIndex");
            }
        }

        private Visibility designatorVisible;
        public Visibility DesignatorVisible
        {
            get { return designatorVisible; }
            set
            {
                designatorVisible = value;
                RisePropertyChanged("DesignatorVisible");
            }
        }

        private int leftTimeColumnWidth;
        public int LeftTimeColumnWidth
        {
            get { return leftTimeColumnWidth; }
            set
            {
                leftTimeColumnWidth = value;
                RisePropertyChanged("LeftTimeColumnWidth");
            }
        }

        private int rightTimeColumnWidth;
        public int RightTimeColumnWidth
        {
            get { return rightTimeColumnWidth; }
            set
            {
                rightTimeColumnWidth = value;
                RisePropertyChanged("RightTimeColumnWidth");
            }
        }

        private string timeSeparator;

        public string TimeSeparator
        {
            get { return timeSeparator; }
            set
            {
                timeSeparator = value;
                RisePropertyChanged("TimeSeparator");
            }
        }

        private string amDesignator;
        public string AMDesignator
        {
            get { return amDesignator; }
            set
            {
                amDesignator = value;
                RisePropertyChanged("AMDesignator");
            }
        }

        private string pmDesignator;
        public string PMDesignator
        {
            get { return pmDesignator; }
            set
            {
                pmDesignator = value;
                RisePropertyChanged("PMDesignator");
            }
        }

        private string displayHour;
        public string DisplayHour
        {
            get { return displayHour; }
            set
            {
                displayHour = value;
                RisePropertyChanged("DisplayHour");
            }
        }

        private string displayMinute;
        public string DisplayMinute
        {
            get { return displayMinute; }
            set
            {
                displayMinute = value;
                RisePropertyChanged("DisplayMinute");
            }
        }

        private ICommand hourCommand;
        public ICommand HourCommand
        {
            get { return hourCommand; }
            set { hourCommand = value; }
        }

        private ICommand minuteCommand;
        public ICommand MinuteCommand
        {
            get { return minuteCommand; }
            set { minuteCommand = value; }
        }

        private ICommand designatorCommand;
        public ICommand DesignatorCommand
        {
            get { return designatorCommand; }
            set { designatorCommand = value; }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { cancelCommand = value; }
        }

        private ICommand okCommand;
        public ICommand OkCommand
        {
            get { return okCommand; }
            set { okCommand = value; }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Steps the hour by one, wrapping 23 to 0 and 0 to 23; the date, minute and second are
        /// kept. In EnglishView the Time setter then corrects the half: with AM checked, 11 plus
        /// one gives 12 and becomes 0, and with PM checked, 12 minus one gives 11 and becomes 23. A
        /// string that does not parse as UnitChangeDirections leaves Time alone, and a non-string
        /// parameter throws on the cast.
        /// </summary>
        private void OnHourChangeHandler(object obj)
        {
            UnitChangeDirections dir;

            if (Enum.TryParse<UnitChangeDirections>((String)obj, out dir))
            {
                int hour = Time.Hour;
                if (dir == UnitChangeDirections.PlusOne)
                {
                    hour++;
                }
                if (dir == UnitChangeDirections.MinusOne)
                {
                    hour--;
                }
                if (hour > 23)
                {
                    hour = 0;
                }
                if (hour < 0)
                {
                    hour = 23;
                }
                Time = new DateTime(Time.Year, Time.Month, Time.Day, hour, Time.Minute, Time.Second);
            }
        }

        /// <summary>
        /// Steps the minute with its own wrap, 59 to 0 and 0 to 59, without carrying into the hour,
        /// so 10:59 plus one gives 10:00.
        /// </summary>
        private void OnMinuteChangeHandler(object obj)
        {
            UnitChangeDirections dir;

            if (Enum.TryParse<UnitChangeDirections>((String)obj, out dir))
            {
                int minute = Time.Minute;
                if (dir == UnitChangeDirections.PlusOne)
                {
                    minute++;
                }
                if (dir == UnitChangeDirections.MinusOne)
                {
                    minute--;
                }
                if (minute > 59)
                {
                    minute = 0;
                }
                if (minute < 0)
                {
                    minute = 59;
                }
                Time = new DateTime(Time.Year, Time.Month, Time.Day, Time.Hour, minute, Time.Second);
            }
        }

        /// <summary>
        /// Undefined and unparsable values are ignored. SetDisplayView is called directly because
        /// Time is not reassigned here. It applies the new half to the current Time, so switching
        /// to PM at 09:15 makes it 21:15.
        /// </summary>
        private void OnDesignatorChangeHandler(object obj)
        {
            DesignatorValues designator;

            if (Enum.TryParse<DesignatorValues>((String)obj, out designator))
            {
                if (designator != DesignatorValues.Undefined)
                {
                    SetDestignator(designator);
                    SetDisplayView();
                }
            }
        }

        /// <summary>
        /// Closes the popup without calling the callback, so the edited Time is dropped. The
        /// parameter must be the popup's FrameworkElement, or nothing happens.
        /// </summary>
        private void OnCancelHandler(object obj)
        {
            FrameworkElement Element = obj as FrameworkElement;

            if (Element != null)
            {
                MainViewModel.Instance.ClosePopup(Element);
            }
        }

        /// <summary>
        /// The popup is closed before the callback receives Time. If the parameter is not a
        /// FrameworkElement, neither step runs.
        /// </summary>
        private void OnOkHandler(object obj)
        {
            FrameworkElement Element = obj as FrameworkElement;

            if (Element != null)
            {
                MainViewModel.Instance.ClosePopup(Element);
                CallBack.Invoke(Time);
            }
        }

        /// <summary>
        /// Copies the separator and designator texts from the model and sets designator visibility
        /// and column widths once, at construction. In EnglishView the model's side is always
        /// LeftSide or RightSide, so one of the two inner branches runs.
        /// </summary>
        private void DecoreView()
        {
            TimeSeparator = TimeModel.TimeSeparator;
            AMDesignator = TimeModel.AMDesignator;
            PMDesignator = TimeModel.PMDesignator;

            // Define initial Widths of colmns
            if (TimeModel.TimeFormat == TimeViews.FrenchView)
            {
                DesignatorVisible = Visibility.Collapsed;
                LeftTimeColumnWidth = COLUMN_WIDTH_LONG;
                RightTimeColumnWidth = COLUMN_WIDTH_LONG;
            }

            if (TimeModel.TimeFormat == TimeViews.EnglishView)
            {
                DesignatorVisible = Visibility.Visible;
                if (TimeModel.DesignatorSide == DesignatorSides.LeftSide)
                {
                    DesignatorSideIndex = SIDE_LEFT;
                    LeftTimeColumnWidth = COLUMN_WIDTH_ZERO;
                    RightTimeColumnWidth = COLUMN_WIDTH_SHORT;
                }
                if (TimeModel.DesignatorSide == DesignatorSides.RightSide)
                {
                    DesignatorSideIndex = SIDE_RIGHT;
                    LeftTimeColumnWidth = COLUMN_WIDTH_SHORT;
                    RightTimeColumnWidth = COLUMN_WIDTH_ZERO;
                }
            }
        }

        /// <summary>
        /// Formats with the picker's culture, so for 14:05 with '%h' and 'mm' the texts are '2' and
        /// '05'. The texts are set before the half-day check, and the check's own Time assignment
        /// recomputes them.
        /// </summary>
        private void SetDisplayView()
        {
            DisplayHour = Time.ToString(TimeModel.HourPattern, Culture);
            DisplayMinute = Time.ToString(TimeModel.MinutePattern, Culture);
            TimePickerTitle = Time.ToString(TimeModel.ShortTimePattern, Culture);

            if (TimeModel.TimeFormat == TimeViews.EnglishView)
            {
                if (IsAMChecked == true)
                {
                    if (Time.Hour >= 12)
                        Time = new DateTime(Time.Year, Time.Month, Time.Day, Time.Hour - 12, Time.Minute, Time.Second);
                }
                if (IsPMChecked == true)
                {
                    if (Time.Hour < 12)
                        Time = new DateTime(Time.Year, Time.Month, Time.Day, Time.Hour + 12, Time.Minute, Time.Second);
                }
            }
        }

        /// <summary>
        /// Sets both flags together so that exactly one is true after AM or PM. Any other value
        /// leaves the flags as they were.
        /// </summary>
        private void SetDestignator(DesignatorValues designator)
        {
            if (designator == DesignatorValues.AM)
            {
                IsAMChecked = true;
                IsPMChecked = false;
            }
            if (designator == DesignatorValues.PM)
            {
                IsAMChecked = false;
                IsPMChecked = true;
            }
        }

        #endregion
        public override void Clear()
        {
        }

        /// <summary>
        /// Order matters here. TimeModel must exist before Time is set, because the setter formats
        /// with it. The designator is chosen from the hour first (11 or less gives AM, 12 or more
        /// gives PM), so the first SetDisplayView leaves the hour unchanged. Time is assigned
        /// through the property so that the display texts are filled.
        /// </summary>
        public CustomTimePickerViewModel(DateTime date, CultureInfo culture, Action<DateTime> callBack)
        {
            CallBack = callBack;
            Culture = culture;
            TimeModel = new TimePickerModel(culture.DateTimeFormat);

            if (TimeModel.TimeFormat == TimeViews.EnglishView)
            {
                if (date.Hour <= 11)
                {
                    SetDestignator(DesignatorValues.AM);
                }
                else
                {
                    SetDestignator(DesignatorValues.PM);
                }
            }

            DecoreView();
            Time = date;

            HourCommand = new Command(OnHourChangeHandler);
            MinuteCommand = new Command(OnMinuteChangeHandler);
            DesignatorCommand = new Command(OnDesignatorChangeHandler);
            OkCommand = new Command(OnOkHandler);
            CancelCommand = new Command(OnCancelHandler);
        }
    }

}
