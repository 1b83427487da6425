/*
 * Reads a culture's DateTimeFormatInfo and reduces its short time pattern to what a time picker
 * needs: separate hour and minute format strings, the separator, the AM/PM texts, and whether a
 * designator is shown and on which side. The constructor runs ParseFormat first and then copies
 * the culture's separator and designators over the defaults it set. All state is read-only after
 * construction.
 */
using System;
using System.Globalization;
using System.Linq;
using ValroVo.App.Helpers;

namespace ValroVo.App.Models
{
    //Time format model
    internal class TimePickerModel
    {
        private const char DESIGNATOR_CHAR = 't';
        private string shortTimePattern;
        private string hourPattern;
        private string minutePattern;
        private string timeSeparator;
        private string amDesignator;
        private string pmDesignator;
        private TimeViews timeFormat;
        private DesignatorSides designatorSide;

        #region Properties
        public string ShortTimePattern
        {
            get
            { return shortTimePattern; }
        }

        public string HourPattern
        {
            get { return hourPattern; }
        }

        public string MinutePattern
        {
            get { return minutePattern; }
        }

        public string TimeSeparator
        {
            get { return timeSeparator; }
        }

        public string AMDesignator
        {
            get { return amDesignator; }
        }

        public string PMDesignator
        {
            get { return pmDesignator; }
        }

        public TimeViews TimeFormat
        {
            get { return timeFormat; }
        }

        public DesignatorSides DesignatorSide
        {
            get { return designatorSide; }
        }
        #endregion

        /// <summary>
        /// Classifies the pattern by ordered substring checks, so lowercase 'hh' beats 'h'.
        /// Contains is case-sensitive, so 'H' counts only when no lowercase 'h' is present, and
        /// with no hour letter at all the default '%h' stays. For 'h:mm tt' this gives '%h', 'mm',
        /// EnglishView and RightSide; for 'HH:mm' it gives 'HH', 'mm', FrenchView and None.
        /// </summary>
        private void ParseFormat(string formatPattern)
        {
            // default time views
            designatorSide = DesignatorSides.RightSide;
            timeFormat = TimeViews.EnglishView;
            hourPattern = "%h";
            minutePattern = "mm";
            timeSeparator = ":";
            amDesignator = "AM";
            pmDesignator = "PM";

            formatPattern = formatPattern.Trim();

            // Define hour pattern
            if (formatPattern.Contains("hh"))
            {
                hourPattern = "hh";
            }
            else if (formatPattern.Contains("h"))
            {
                // Single-letter formats get a '%' prefix because DateTime.ToString treats a lone
                // letter as a standard format specifier rather than a custom one.
                hourPattern = "%h";
            }
            else if (formatPattern.Contains("HH"))
            {
                hourPattern = "HH";
            }
            else if (formatPattern.Contains("H"))
            {
                hourPattern = "%H";
            }

            if (formatPattern.Contains("mm"))
            {
                minutePattern = "mm";
            }
            else if (formatPattern.Contains("m"))
            {
                minutePattern = "%m";
            }

            if (formatPattern.Contains(DESIGNATOR_CHAR))
            {
                timeFormat = TimeViews.EnglishView;
                //Define designator side
                if (formatPattern[0] == DESIGNATOR_CHAR)
                {
                    designatorSide = DesignatorSides.LeftSide;
                }

                if (formatPattern[formatPattern.Length - 1] == DESIGNATOR_CHAR)
                {
                    designatorSide = DesignatorSides.RightSide;
                }
            }
            //Check for french view
            else
            {
                timeFormat = TimeViews.FrenchView;
                designatorSide = DesignatorSides.None;
            }
        }

        public TimePickerModel(DateTimeFormatInfo formatInfo)
        {
            ParseFormat(formatInfo.ShortTimePattern);

            shortTimePattern = formatInfo.ShortTimePattern;
            timeSeparator = formatInfo.TimeSeparator;
            amDesignator = formatInfo.AMDesignator;
            pmDesignator = formatInfo.PMDesignator;
        }
    }
}
