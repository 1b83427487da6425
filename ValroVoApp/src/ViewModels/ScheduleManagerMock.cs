/*
 * Keeps schedules for the app in memory, in one private list of 36 sample ScheduleInfo entries
 * that each new instance builds for itself, so two instances never share entries. ScheduleList
 * hands out that list directly. ChangeSchedule appends to it, and DeleteSchedule and
 * DeleteRecordedItem remove from it, so all four work on the same state, and any caller holding
 * the list sees each change at once. The two add methods, PlayRecordedItemAtTV and the update
 * event do nothing. GetConflictScheduleList and GetChannelFromSchedule return fixed results that
 * never read the list. No call order is required, and nothing here locks the list, so calls from
 * more than one thread are not coordinated.
 */
using System;
using System.Collections.Generic;
using ValroVo.IvyCore;
using ValroVo.IvyCore.Abstract;
using ValroVo.IvyCore.Helpers;
using ValroVo.IvyCore.Models;
using System.Xml.Serialization;

namespace ValroVo.App.ViewModels
{
    /// <summary>
    /// Schedule service that keeps everything in memory in this instance's own list. Adds and
    /// deletes change only that list, and no change is ever reported to listeners.
    /// </summary>
    class ScheduleManagerMock : IScheduleBehavior
    {
        #region IScheduleBehavior Members
        /// <summary>
        /// Does nothing: the schedule and programme passed in are dropped and the list stays as it
        /// is.
        /// </summary>
        void IScheduleBehavior.AddScheduleWithProgram(ScheduleParamsInfo scheduleParams, ProgramInfo program)
        {
            
        }

        /// <summary>
        /// Does nothing: the list stays as it is.
        /// </summary>
        void IScheduleBehavior.AddSchedule(ScheduleParamsInfo scheduleParams)
        {
        }

        /// <summary>
        /// Ignores scheduleParams and appends the given schedule without removing any entry.
        /// Passing an instance that is already listed leaves it in the list twice.
        /// </summary>
        void IScheduleBehavior.ChangeSchedule(ScheduleInfo schedule, ScheduleParamsInfo scheduleParams)
        {
           
            // List.Add puts the entry at the end, after the 36 samples, so it does not join the
            // group of twelve its flags would suggest. A screen that shows the list in its stored
            // order shows the changed schedule last. Each call raises the count by one: from the
            // initial 36, two calls give 38, even when both pass the same object. Because nothing
            // is removed, the entry that was meant to be changed keeps its old values next to the
            // appended one, unless the caller passes that same instance after editing it in place.
            schheduleList.Add(schedule);
            
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        void IScheduleBehavior.PlayRecordedItemAtTV(ScheduleInfo schedule)
        {
        }

        /// <summary>
        /// Removes each given item from the same list DeleteSchedule uses, so recorded and
        /// scheduled entries are not kept apart. Passing the list returned by ScheduleList makes
        /// the loop throw InvalidOperationException, because that list is changed while it is being
        /// enumerated.
        /// </summary>
        void IScheduleBehavior.DeleteRecordedItem(List<ScheduleInfo> schedules)
        {
            // An empty list removes nothing. An item not found is skipped without error. Only the
            // first match of each item is removed.
            foreach (var item in schedules)
            {
                // List.Remove finds the first element equal to item under ScheduleInfo's default
                // equality. If Equals is not overridden, only the same instance matches, and a
                // copy with identical fields removes nothing. The later entries shift down one
                // place, so each removal walks the list; removing k items from n entries costs
                // about k times n comparisons. If schedules holds the same object twice, the
                // second pass removes a second copy when the list holds one, and otherwise finds
                // nothing. A null element in schedules is looked up like any other value and
                // removes nothing unless the list holds a null.
                schheduleList.Remove(item);
            }

            // Control returns with no result, so a caller that needs to know how many entries went
            // must compare the count of ScheduleList before and after. For example, removing two
            // listed items and one unknown item takes the count from 36 to 34 without any sign
            // that the third was missing.
            return;
        }

        /// <summary>
        /// Behaves the same as DeleteRecordedItem, including the exception when given the list
        /// returned by ScheduleList.
        /// </summary>
        void IScheduleBehavior.DeleteSchedule(List<ScheduleInfo> schedules)
        {
            // A null schedules argument makes foreach throw NullReferenceException before anything
            // is removed. A separate list, such as a selection copied out of ScheduleList, is
            // enumerated without trouble, because only the private list changes during the loop.
            // Items are removed in the order schedules gives them, and a failure part way, such as
            // the exception from enumerating the live list, leaves the entries already removed
            // gone.
            foreach (var item in schedules)
            {
                // Worked example: with the initial 36 entries, passing a list that holds the first
                // and the last sample leaves 34, and the former second entry, dated 3 July, moves
                // to index 0. Since the same list backs recorded and scheduled items, deleting a
                // recorded item through this method or through DeleteRecordedItem gives the same
                // result.
                schheduleList.Remove(item);
            }
        }

        /// <summary>
        /// Ignores the schedule and builds a new channel with the same fixed values on each call.
        /// Callers cannot tell schedules apart by their channel, and changes to the returned object
        /// do not carry over to the next call.
        /// </summary>
        ChannelInfo IScheduleBehavior.GetChannelFromSchedule(ScheduleInfo schedule)
        {
            // Every property here is a constant: DisplayNumber, MajorNumber and MinorNumber are
            // all 25, ProgramNumber is 13, FolderOneOrder 13 and FolderFiveOrder 23. The channel
            // is digital DTV on satellite, marked favourite in folder one, scrambled, and not
            // locked, hidden, renamed or searched. Other ChannelInfo members keep whatever the
            // constructor gives them. A fresh object is built on each call, so two calls never
            // return the same reference, and whether they compare equal depends on ChannelInfo's
            // Equals. The schedule argument is never read, so even null gets this channel.
            return new ChannelInfo()
            { 
                            AntennaMode = AntennaMode.SATELLITE, 
                            DisplayName = "cha", 
                            DisplayNumber = 25, 
                            FavoriteFolder = ChannelFavoriteFolder.FAVORITE_ONE, 
                            FolderFiveOrder = 23, 
                            FolderOneOrder = 13, 
                            Format = ChannelFormat.CHANNEL_DIGITAL, 
                            IsAstraHDBouquetOne = true, 
                            IsFavorite = true, 
                            IsLocked = false, 
                            IsModifiedName = false, 
                            IsScrambled = true, 
                            IsSearched = false, 
                            IsHidden = false, 
                            MajorNumber = 25, 
                            MinorNumber = 25, 
                            ProgramNumber = 13, 
                            Type = ChannelType.CHANNEL_TYPE_DTV,
            };
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before
        /// enumerating.
        /// </summary>
        List<ScheduleInfo> IScheduleBehavior.GetConflictScheduleList()
        {
            // The result does not come from the list. Every sample entry is marked IsOverlapped
            // false, although the list holds three entries for 3 June, all from 13:51 to 17:51,
            // and likewise for each other date. A caller that writes foreach over this result, or
            // reads Count, gets NullReferenceException, so test for null first, for example with
            // "?? new List<ScheduleInfo>()".
            return null;
        }


        /// <summary>
        /// Sample data of 36 entries, each running 13:51 to 17:51 (four hours). Each group of
        /// twelve has five dates on the 3rd of June through October, then June 4 to June 10. The
        /// first twelve are not recorded and are viewed, except June 4. The second twelve are
        /// recorded with RecordType TIMER_RECORDING. In the last twelve, the first six are TIMER_RECORDING and the
        /// last six are SERIES_RECORDING. The long strings test how long titles and details are shown.
        /// </summary>
        private List<ScheduleInfo> schheduleList = new List<ScheduleInfo>
        { 
         new ScheduleInfo()
            {
                // Every entry sets all seven days in ManualRepeat, including those whose
                // RepeatType is ONCE, so a screen that shows repeat days shows the full week for
                // each. In each group of twelve, RepeatType is MANUAL for 3 July, 3 September, 3
                // October, 4 June and 5 June, and ONCE for the other seven dates. Only the first
                // entry of each group uses long strings; the rest use the short texts. The list is
                // not in date order: 3 October is followed by 4 June. These DateTime values are
                // built without a kind, so they are DateTimeKind.Unspecified.
                Date = new DateTime(2013, 06, 03, 13, 51, 00), 
                DetailInfo = "Detail information string sdfad fasdfsdfsafd saffffffffff fasdfasdf asdfasdfsdfsdfs", 
                EndTime = new DateTime(2013, 06, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false,
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title sadfaaaaaaaaaaaafsdafasdfasgadnbdsgnbgnfgnfnfgnfgnfgnf", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID sagsregaergggggggggggggg  sdfgsdfsgfdsg sdfg sdfg sdfg gndtyjdty jtjt dyj"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 07, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 07, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 08, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 08, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 09, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 09, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 10, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 10, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            }, 
            
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 04, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 04, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 05, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 05, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 06, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 06, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 07, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 07, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 08, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 08, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 09, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 09, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 10, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 10, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = false, 
                IsViewed = true, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 03, 13, 51, 00), 
                DetailInfo = "Detail information string     srgaer eathrsht rth st rh srth rghrt raregae atheth aerth eath", 
                EndTime = new DateTime(2013, 06, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title aerg erg srgaer eathrsht rth st rh srth rghrt raregae atheth aerth eathaerg ", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID srgaer eathrsht rth st rh srth rghrt raregae atheth aerth eath"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 07, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 07, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 08, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 08, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 09, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 09, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 10, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 10, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            }, 
            
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 04, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 04, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 05, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 05, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 06, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 06, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 07, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 07, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 08, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 08, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 09, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 09, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 10, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 10, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 03, 13, 51, 00), 
                DetailInfo = "Detail information string srgaer eathrsht rth st rh srth rghrt raregae atheth aerth eath", 
                EndTime = new DateTime(2013, 06, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title srgaer eathrsht rth st rh srth rghrt raregae atheth aerth eath", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID srgaer eathrsht rth st rh srth rghrt raregae atheth aerth eath"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 07, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 07, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 08, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 08, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 09, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 09, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 10, 03, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 10, 03, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            }, 
            
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 04, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 04, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.TIMER_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 05, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 05, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.SERIES_RECORDING, 
                RepeatType = RepeatType.MANUAL, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 06, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 06, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.SERIES_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 07, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 07, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.SERIES_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            },
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 08, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 08, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.SERIES_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 09, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 09, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.SERIES_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }, 
            new ScheduleInfo()
            {
                Date = new DateTime(2013, 06, 10, 13, 51, 00), 
                DetailInfo = "Detail information string", 
                EndTime = new DateTime(2013, 06, 10, 17, 51, 00), 
                IsOverlapped = false, 
                IsRecorded = true, 
                IsViewed = false, 
                ManualRepeat = ManualCycle.SUNDAY | ManualCycle.MONDAY | ManualCycle.TUESDAY | ManualCycle.WEDNESDAY | ManualCycle.THURSDAY | ManualCycle.FRIDAY | ManualCycle.SATURDAY, 
                ProgramTitle = "Program title", 
                RecordType = RecordType.SERIES_RECORDING, 
                RepeatType = RepeatType.ONCE, 
                SeriesID = "Series ID"
            }       };

        /// <summary>
        /// Returns the live list, not a copy, so changes the caller makes are seen by this
        /// instance, and removals here are seen by the caller.
        /// </summary>
        List<ScheduleInfo> IScheduleBehavior.ScheduleList
        {
            // The getter has no side effects and can be read any number of times. It returns the
            // same list object for the life of the instance, because the field is only assigned by
            // its initializer. The list is never null but becomes empty once every entry has been
            // deleted.
            get
            {
                // A caller that enumerates this list and calls ChangeSchedule, DeleteSchedule or
                // DeleteRecordedItem inside that loop gets InvalidOperationException on the next
                // step, because those calls change the list. Copy it first, for example with new
                // List<ScheduleInfo>(list), when deleting a selection. The count starts at 36 and
                // then follows the adds and removes.
                return schheduleList;
            }
        }
        /// <summary>
        /// Subscriptions are discarded, so the event is never raised. Screens must reread
        /// ScheduleList after an add or delete.
        /// </summary>
        event DeviceEvent IScheduleBehavior.ScheduleListUpdated
        {
            // The handler is dropped without being stored, so subscribing a null handler, or the
            // same handler twice, has no effect and does not throw. No subscriber is ever called,
            // whatever ChangeSchedule or the delete methods do to the list.
            add { }
            // Unsubscribing does nothing either, so removing a handler that was never added does
            // not throw. Since no handler is kept, this instance holds no reference to subscribers
            // and does not keep them alive.
            remove { }
        }
        #endregion
    }
}
