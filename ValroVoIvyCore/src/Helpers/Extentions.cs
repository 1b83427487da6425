/*
 * Converts values between the model types in ValroVo.IvyCore.Models and the IvyCoreBridge types,
 * in both directions. Paired enums are matched by member name: each value goes through ToString
 * and then Enum.Parse on the other enum type, so the two enums need matching names but not
 * matching numbers. Native objects that expose an indexed property bag (schedules, channels,
 * sources, programs) are read into flat managed objects. Each of those managed objects also keeps
 * the native object it came from, and the ToNative overloads hand that kept object back instead of
 * rebuilding it. Plain data types are copied field by field, and the sequence overloads are lazy
 * LINQ projections over the single-item converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using IvyCoreBridge;
using ValroVo.IvyCore.Models;

namespace ValroVo.IvyCore.Helpers
{
    /// <summary>
    /// Holds only static extension methods. Overloads named ToNative produce IvyCoreBridge types
    /// and overloads named ToManaged produce model types. Because so many overloads share these two
    /// names, the compiler picks one from the static type of the receiver, so a cast before a call
    /// decides which converter runs.
    /// </summary>
    internal static class Extentions
    {
        internal static ICMBRControl.MBRDeviceType ToNative(this MBRDeviceType deviceType)
        {
            // Maps by name. If the managed name has no member in the native enum, Enum.Parse
            // throws ArgumentException. A value with no defined name prints as its number, and
            // Enum.Parse accepts that numeric text, so the number passes through unchanged.
            return (ICMBRControl.MBRDeviceType)Enum.Parse(typeof(ICMBRControl.MBRDeviceType), deviceType.ToString());
        }

        internal static ICMBRControl.MBRIRKey ToNative(this MBRIRKey key)
        {
            // Same name-based mapping for IR keys; a key name missing from the native enum throws
            // ArgumentException.
            return (ICMBRControl.MBRIRKey)Enum.Parse(typeof(ICMBRControl.MBRIRKey), key.ToString());
        }

        internal static MBRDeviceType ToManaged(this ICMBRControl.MBRDeviceType deviceType)
        {
            // Inverse of the device-type mapping above, with the same ArgumentException rule for
            // unmatched names.
            return (MBRDeviceType)Enum.Parse(typeof(MBRDeviceType), deviceType.ToString());
        }

        internal static ICMBRControl.MBRDeviceList ToNative(this MBRDeviceListInfo mbrDeviceList)
        {
            // The arguments must follow the native constructor's order: source type, device type,
            // activity index, brand, model, ID. Both enums go through the name-based converters in
            // this class.
            return new ICMBRControl.MBRDeviceList(
                mbrDeviceList.SourceType.ToNative(),
                mbrDeviceList.DeviceType.ToNative(),
                mbrDeviceList.ActivityIndex,
                mbrDeviceList.BrandName,
                mbrDeviceList.ModelNumber,
                mbrDeviceList.ID
                );
        }

        internal static IEnumerable<MBRDeviceListInfo> ToManaged(this IEnumerable<ICMBRControl.MBRDeviceList> nativeMBRDevices)
        {
            // Lazy projection. Nothing is converted until the result is enumerated, and each
            // enumeration creates new MBRDeviceListInfo objects. A null sequence makes Select
            // throw ArgumentNullException at once.
            return nativeMBRDevices.Select(mbd => mbd.ToManaged());
        }

        internal static MBRDeviceListInfo ToManaged(this ICMBRControl.MBRDeviceList nativeMBRDevice)
        {
            // Reads the native fields back into a model object, mapping both enum fields by name.
            // The result keeps no reference to the native value.
            return new MBRDeviceListInfo()
            {
                ActivityIndex = nativeMBRDevice.activityIndex,
                BrandName = nativeMBRDevice.brandName,
                ID = nativeMBRDevice.ID,
                DeviceType = nativeMBRDevice.deviceType.ToManaged(),
                ModelNumber = nativeMBRDevice.modelNumber,
                SourceType = nativeMBRDevice.sourceType.ToManaged()
            };
        }

        internal static RemoteKey ToNative(this RemoconKey key)
        {
            // Maps RemoconKey to RemoteKey by member name; a name missing from RemoteKey throws
            // ArgumentException.
            return (RemoteKey)Enum.Parse(typeof(RemoteKey), key.ToString());
        }

        internal static DeviceInfo ToManaged(this TVInfo nativeDevice)
        {
            // Copies the fields one by one. DeviceType and Type are assigned directly, with no
            // enum mapping. There is no null guard, so a null TVInfo throws
            // NullReferenceException.
            return new DeviceInfo()
            {
                IP = nativeDevice.IP,
                Name = nativeDevice.Name,
                MAC = nativeDevice.MAC,
                ModelName = nativeDevice.ModelName,
                ModelYear = nativeDevice.ModelYear,
                DeviceType = nativeDevice.DeviceType,
                Type = nativeDevice.Type
            };
        }

        internal static ICSchedule.RecordType ToNative(this RecordType e)
        {
            // Record type mapped by name for ICSchedule.
            return (ICSchedule.RecordType)Enum.Parse(typeof(ICSchedule.RecordType), e.ToString());
        }

        internal static ICSchedule.ManualCycle ToNative(this ManualCycle e)
        {
            // Manual cycle mapped by name. A combined value prints as comma-separated names or as
            // a number, and Enum.Parse accepts either form.
            return (ICSchedule.ManualCycle)Enum.Parse(typeof(ICSchedule.ManualCycle), e.ToString());
        }

        internal static ICSchedule.RepeatType ToNative(this RepeatType e)
        {
            // Repeat type mapped by name for ICSchedule.
            return (ICSchedule.RepeatType)Enum.Parse(typeof(ICSchedule.RepeatType), e.ToString());
        }

        internal static RecordType ToManaged(this ICSchedule.RecordType e)
        {
            // Inverse record-type mapping, used when reading a schedule's record-type property.
            return (RecordType)Enum.Parse(typeof(RecordType), e.ToString());
        }

        internal static ManualCycle ToManaged(this ICSchedule.ManualCycle e)
        {
            // Inverse manual-cycle mapping, used after the schedule's cycles have been OR-ed
            // together.
            return (ManualCycle)Enum.Parse(typeof(ManualCycle), e.ToString());
        }

        internal static RepeatType ToManaged(this ICSchedule.RepeatType e)
        {
            // Inverse repeat-type mapping, used when reading a schedule's repeat property.
            return (RepeatType)Enum.Parse(typeof(RepeatType), e.ToString());
        }

        internal static IEnumerable<ICSchedule.ManualCycle> ToNative(this IEnumerable<ManualCycle> manualCycles)
        {
            // Lazy projection, so a name mismatch only throws when the result is enumerated.
            // ScheduleParams forces that with ToArray.
            return manualCycles.Select(c => c.ToNative());
        }

        /// <summary>
        /// Keeps the native schedule in currentSchedule, which is what the ScheduleInfo sequence
        /// ToNative returns. The scalar properties are read with no error handling, so a failing
        /// read throws out of this method. Each of the three timestamps is parsed in its own try
        /// block.
        /// </summary>
        internal static ScheduleInfo ToManaged(this ICSchedule schedule)
        {
            // Enum-valued properties come back as int, are cast to the native enum and then mapped
            // by name. An int with no named member becomes numeric text and keeps the same number
            // in the managed enum.
            var output = new ScheduleInfo
            {
                currentSchedule = schedule,
                DetailInfo = schedule[ICSchedule.Property.SCHEDULE_DETAIL_INFO].GetString(),
                RepeatType = ((ICSchedule.RepeatType)(schedule[ICSchedule.Property.SCHEDULE_REPEAT_ENUM].GetInt())).ToManaged(),
                RecordType = ((ICSchedule.RecordType)(schedule[ICSchedule.Property.SCHEDULE_RECORD_TYPE_ENUM].GetInt())).ToManaged(),
                SeriesID = schedule[ICSchedule.Property.SCHEDULE_SERIES_ID_ENUM].GetString(),
                IsRecorded = schedule[ICSchedule.Property.SCHEDULE_RECORD_BOOL].GetBool(),
                IsViewed = schedule[ICSchedule.Property.SCHEDULE_VIEW_BOOL].GetBool(),
                ProgramTitle = schedule[ICSchedule.Property.SCHEDULE_PROGRAM_TITLE].GetString(),
                IsOverlapped = schedule[ICSchedule.Property.SCHEDULE_OVERLAPPED_BOOL].GetBool(),
            };

            // The native cycles arrive as a list, but the managed side stores them as a single
            // value.
            var manualCycles = schedule.GetManualCycle();
            var manualRepeat = default(ICSchedule.ManualCycle);
            // Folds the cycles with bitwise OR. For example, cycles with values 1 and 4 give 5. An
            // empty list leaves the default value 0.
            foreach (var m in manualCycles) manualRepeat |= m;
            // Maps the combined value through its ToString text, which Enum.Parse reads whether it
            // is a comma-separated list of names or a plain number.
            output.ManualRepeat = manualRepeat.ToManaged();

            // The text must match "yyyy-MM-ddTHH:mm:ss" exactly under the invariant culture, and
            // the result has DateTimeKind.Unspecified because the pattern carries no offset. Any
            // failure, including an exception from the property read itself, is swallowed, and
            // Date keeps whatever value the new ScheduleInfo started with.
            try
            {
                output.Date = DateTime.ParseExact(
                    schedule[ICSchedule.Property.SCHEDULE_DATE].GetString(),
                    "yyyy-MM-ddTHH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            // This sits in a separate try block so that a bad Date does not stop StartTime from
            // being parsed. The same pattern and silent fallback apply.
            try
            {
                output.StartTime = DateTime.ParseExact(
                    schedule[ICSchedule.Property.SCHEDULE_START_TIME].GetString(),
                    "yyyy-MM-ddTHH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            // EndTime is parsed on its own as well, so any mix of the three timestamps can be
            // missing without an error reaching the caller.
            try
            {
                output.EndTime = DateTime.ParseExact(
                    schedule[ICSchedule.Property.SCHEDULE_END_TIME].GetString(),
                    "yyyy-MM-ddTHH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            // The result may therefore hold unparsed timestamps, and callers cannot tell these
            // from real values.
            return output;
        }

        /// <summary>
        /// Builds the native parameters for a new schedule. A null channel wrapper throws
        /// NullReferenceException when currentChannel is read. Both times use the same pattern that
        /// ToManaged parses, so fractional seconds are dropped. ToArray forces the lazy
        /// manual-cycle conversion here, so an unmatched cycle name throws inside this method.
        /// </summary>
        internal static ScheduleParams ToNative(this ScheduleParamsInfo schedule)
        {
            return new ScheduleParams
           {
               channel = schedule.channel.currentChannel,
               startTime = schedule.startTime.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
               endTime = schedule.endTime.ToString("yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
               manualRepeat = schedule.manualRepeat.ToNative().ToArray(),
               recordType = schedule.recordType.ToNative(),
               repeatType = schedule.repeatType.ToNative()
           };
        }

        internal static IEnumerable<ICSchedule> ToNative(this IEnumerable<ScheduleInfo> schedules)
        {
            // Returns the kept native schedules instead of rebuilding them, so these are the same
            // objects the ScheduleInfo items were read from. An item whose currentSchedule is null
            // contributes a null entry.
            return schedules.Select(s => s.currentSchedule);
        }

        internal static IEnumerable<ScheduleInfo> ToManaged(this IEnumerable<ICSchedule> schedules)
        {
            // A null from the bridge becomes an empty list, so callers can enumerate without a
            // null check. Non-null input is projected lazily, one schedule at a time.
            if (schedules == null)
                return new List<ScheduleInfo>();

            return schedules.Select(s => s.ToManaged());
        }

        // ICChannel

        internal static ICChannel.ChannelListSupportType ToNative(this ChannelListSupportType e)
        {
            // Maps the channel-list support type by name. ViewConfigInfo.ToNative uses this for
            // chListType.
            return (ICChannel.ChannelListSupportType)Enum.Parse(typeof(ICChannel.ChannelListSupportType), e.ToString());
        }

        internal static AntennaMode ToManaged(this ICChannel.AntennaMode e)
        {
            // Maps the native antenna mode by name. Reading a channel's antenna property uses
            // this.
            return (AntennaMode)Enum.Parse(typeof(AntennaMode), e.ToString());
        }
        internal static ICChannel.AntennaMode ToNative(this AntennaMode e)
        {
            // Maps the managed antenna mode back by name; a missing native name throws
            // ArgumentException.
            return (ICChannel.AntennaMode)Enum.Parse(typeof(ICChannel.AntennaMode), e.ToString());
        }

        internal static ChannelFavoriteFolder ToManaged(this ICChannel.ChannelFavoriteFolder e)
        {
            // Maps the favorite folder by name when a channel's folder property is read.
            return (ChannelFavoriteFolder)Enum.Parse(typeof(ChannelFavoriteFolder), e.ToString());
        }

        internal static ChannelFormat ToManaged(this ICChannel.ChannelFormat e)
        {
            // Maps the channel format by name when a channel's format property is read.
            return (ChannelFormat)Enum.Parse(typeof(ChannelFormat), e.ToString());
        }

        internal static ChannelListSupportType ToManaged(this ICChannel.ChannelListSupportType e)
        {
            // Maps the list support type by name. Both list-type conversion and view-config
            // conversion use this.
            return (ChannelListSupportType)Enum.Parse(typeof(ChannelListSupportType), e.ToString());
        }

        internal static ChannelType ToManaged(this ICChannel.ChannelType e)
        {
            // Maps the channel type by name when a channel's type property is read.
            return (ChannelType)Enum.Parse(typeof(ChannelType), e.ToString());
        }

        internal static ChannelInfo ToManaged(this ICChannel channel)
        {
            // Null in, null out. This lets the view-config conversion pass a missing channel
            // through as null.
            if (channel == null)
                return null;

            // Unlike the source conversion, nothing here is in a try block, so any failing read or
            // unmatched enum name throws to the caller. currentChannel is kept so that
            // ScheduleParams and ICViewConfig can hand the same native channel back.
            return new ChannelInfo()
            {
                currentChannel = channel,
                DisplayNumber = channel[ICChannel.Property.CHANNEL_DISPLAY_NUMBER].GetInt(),
                DisplayName = channel[ICChannel.Property.CHANNEL_DISPLAY_NAME].GetString(),
                Type = ((ICChannel.ChannelType)channel[ICChannel.Property.CHANNEL_TYPE_ENUM].GetInt()).ToManaged(),
                AntennaMode = ((ICChannel.AntennaMode)channel[ICChannel.Property.CHANNEL_ANTENNA_MODE_ENUM].GetInt()).ToManaged(),
                IsLocked = channel[ICChannel.Property.CHANNEL_LOCKED_BOOL].GetBool(),
                MajorNumber = channel[ICChannel.Property.CHANNEL_MAJOR_NUMBER].GetInt(),
                MinorNumber = channel[ICChannel.Property.CHANNEL_MINOR_NUMBER].GetInt(),
                ProgramNumber = channel[ICChannel.Property.CHANNEL_PROGRAM_NUMBER].GetInt(),
                Format = ((ICChannel.ChannelFormat)channel[ICChannel.Property.CHANNEL_FORMAT_ENUM].GetInt()).ToManaged(),
                IsFavorite = channel[ICChannel.Property.CHANNEL_FAVORITE_BOOL].GetBool(),
                FavoriteFolder = ((ICChannel.ChannelFavoriteFolder)channel[ICChannel.Property.CHANNEL_FOLDER_ENUM].GetInt()).ToManaged(),
                IsAdded = channel[ICChannel.Property.CHANNEL_ADDED_BOOL].GetBool(),
                IsSearched = channel[ICChannel.Property.CHANNEL_SEARCHED_BOOL].GetBool(),
                IsModifiedName = channel[ICChannel.Property.CHANNEL_MODIFIED_NAME_BOOL].GetBool(),
                IsHidden = channel[ICChannel.Property.CHANNEL_HIDDEN_BOOL].GetBool(),
                IsScrambled = channel[ICChannel.Property.CHANNEL_SCRAMBLED_BOOL].GetBool(),
                PredefinedChannelNumber = channel[ICChannel.Property.CHANNEL_PREDEFINED_CHANNEL_NUMBER].GetInt(),
                FolderOneOrder = channel[ICChannel.Property.CHANNEL_FOLDER_ONE_ORDER].GetInt(),
                FolderTwoOrder = channel[ICChannel.Property.CHANNEL_FOLDER_TWO_ORDER].GetInt(),
                FolderThreeOrder = channel[ICChannel.Property.CHANNEL_FOLDER_THREE_ORDER].GetInt(),
                FolderFourOrder = channel[ICChannel.Property.CHANNEL_FOLDER_FOUR_ORDER].GetInt(),
                FolderFiveOrder = channel[ICChannel.Property.CHANNEL_FOLDER_FIVE_ORDER].GetInt(),
                SatelliteId = channel[ICChannel.Property.CHANNEL_SATELLITE_ID].GetString(),
                IsAstraHDBouquetOne = channel[ICChannel.Property.CHANNEL_ASTRAHD_BOUQUET_ONE_BOOL].GetBool(),
                IsAstraHDBouquetTwo = channel[ICChannel.Property.CHANNEL_ASTRAHD_BOUQUET_TWO_BOOL].GetBool(),
                IsAstraHDBouquetThree = channel[ICChannel.Property.CHANNEL_ASTRAHD_BOUQUET_THREE_BOOL].GetBool(),
                IsAstraHDBouquetFour = channel[ICChannel.Property.CHANNEL_ASTRAHD_BOUQUET_FOUR_BOOL].GetBool()
            };
        }

        internal static IEnumerable<ChannelInfo> ToManaged(this IEnumerable<ICChannel> channelList)
        {
            // Has no null guard, unlike the schedule, program and list-type sequences, so a null
            // list throws ArgumentNullException. Null items become null ChannelInfo entries.
            return channelList.Select(ch => ch.ToManaged());
        }

        internal static ChannelListTypeInfo ToManaged(this ICChannelList.ChannelListType channelListType)
        {
            // Null in, null out. Only chListType_ needs enum mapping; the ID and the two names are
            // copied as they are.
            if (channelListType == null)
                return null;

            return new ChannelListTypeInfo
            {
                ChListType = channelListType.chListType_.ToManaged(),
                ChListTypeID = channelListType.chListTypeID_,
                ChListTypeName = channelListType.chListTypeName_,
                FavoriteName = channelListType.favoriteName_
            };
        }

        internal static IEnumerable<ChannelListTypeInfo> ToManaged(this IEnumerable<ICChannelList.ChannelListType> channelListTypes)
        {
            if (channelListTypes == null)
            {
                // A null list becomes an empty list rather than null.
                return new List<ChannelListTypeInfo>();
            }

            // Lazy projection; null items come out as null entries.
            return channelListTypes.Select(ch => ch.ToManaged());
        }

        //ICSource
        internal static ICSource.CloneViewOtherModeType ToNative(this CloneViewOtherModeType cloneViewOtherModeType)
        {
            // Maps the clone-view mode by name. ViewConfigInfo.ToNative uses this.
            return (ICSource.CloneViewOtherModeType)Enum.Parse(typeof(ICSource.CloneViewOtherModeType), cloneViewOtherModeType.ToString());
        }

        internal static ICSource.SourceDeviceCategory ToNative(this SourceDeviceCategory sourceDeviceCategory)
        {
            // Maps the device category by name toward the native enum.
            return (ICSource.SourceDeviceCategory)Enum.Parse(typeof(ICSource.SourceDeviceCategory), sourceDeviceCategory.ToString());
        }

        internal static ICSource.SourceFavoriteFolder ToNative(this SourceFavoriteFolder sourceFavoriteFolder)
        {
            // Maps the favorite folder by name toward the native source enum.
            return (ICSource.SourceFavoriteFolder)Enum.Parse(typeof(ICSource.SourceFavoriteFolder), sourceFavoriteFolder.ToString());
        }

        internal static ICSource.SourceNameType ToNative(this SourceNameType sourceNameType)
        {
            // Maps the name type by name toward the native enum.
            return (ICSource.SourceNameType)Enum.Parse(typeof(ICSource.SourceNameType), sourceNameType.ToString());
        }

        internal static ICSource.SourceType ToNative(this SourceType sourceType)
        {
            // Maps the source type by name toward the native enum.
            return (ICSource.SourceType)Enum.Parse(typeof(ICSource.SourceType), sourceType.ToString());
        }

        internal static CloneViewOtherModeType ToManaged(this ICSource.CloneViewOtherModeType cloneViewOtherModeType)
        {
            // Maps the clone-view mode by name back to the model enum.
            return (CloneViewOtherModeType)Enum.Parse(typeof(CloneViewOtherModeType), cloneViewOtherModeType.ToString());
        }

        internal static SourceType ToManaged(this ICSource.SourceType sourceType)
        {
            // Maps the source type by name when a source's type property is read.
            return (SourceType)Enum.Parse(typeof(SourceType), sourceType.ToString());
        }

        internal static SourceNameType ToManaged(this ICSource.SourceNameType sourceNameType)
        {
            // Maps the name type by name when a source's name-type property is read.
            return (SourceNameType)Enum.Parse(typeof(SourceNameType), sourceNameType.ToString());
        }

        internal static SourceDeviceCategory ToManaged(this ICSource.SourceDeviceCategory sourceDeviceCategory)
        {
            // Maps the device category by name when a source's category property is read.
            return (SourceDeviceCategory)Enum.Parse(typeof(SourceDeviceCategory), sourceDeviceCategory.ToString());
        }

        internal static SourceInfo ToManaged(this ICSource source)
        {
            // The whole body is in a try block, so a null source and any source whose properties
            // cannot be read or mapped both yield null. Callers cannot tell these two cases apart.
            try
            {
                if (source == null) return null;
                
                return new SourceInfo
                {
                    currentSource = source,
                    Type = ((ICSource.SourceType)source[ICSource.Property.SOURCE_TYPE_ENUM].GetInt()).ToManaged(),
                    NameType = ((ICSource.SourceNameType)source[ICSource.Property.SOURCE_NAME_TYPE_ENUM].GetInt()).ToManaged(),
                    DeviceCategory = ((ICSource.SourceDeviceCategory)source[ICSource.Property.SOURCE_DEVICE_CATEGORY_ENUM].GetInt()).ToManaged(),
                    SupportTVView = source[ICSource.Property.SOURCE_SUPPORT_TVVIEW_BOOL].GetBool(),
                    Connected = source[ICSource.Property.SOURCE_CONNECTED_BOOL].GetBool(),
                    DeviceName = source[ICSource.Property.SOURCE_DEVICE_NAME_STR].GetString(),
                    Id = source[ICSource.Property.SOURCE_ID_STR].GetString()
                };
            }
            catch 
            {
                return null;
            }
        }

        internal static IEnumerable<SourceInfo> ToManaged(this IEnumerable<ICSource> sourceList)
        {
            // Lazy projection. Because the item converter returns null on failure, the result can
            // contain null entries, and callers must check each item.
            return sourceList.Select(s => s.ToManaged());
        }

        //ICProgram

        internal static ProgramInfo ToManaged(this ICProgram program)
        {
            // Null in, null out.
            if (program == null)
                return null;

            // These scalar reads are unguarded; a failing read throws out of this method.
            var output = new ProgramInfo()
            {
                currentProgram = program,
                DisplayName = program[ICProgram.Property.DispCHName].GetString(),
                DisplayNumber = program[ICProgram.Property.DispCHnum].GetInt(),
                Title = program[ICProgram.Property.Title].GetString(),
                DetailedInfo = program[ICProgram.Property.DetailedInfo].GetString(),

            };

            // BeginTime is parsed into StartTime with the same exact pattern and invariant
            // culture. A failure is swallowed, and StartTime keeps its initial value.
            try
            {
                output.StartTime = DateTime.ParseExact(
                    program[ICProgram.Property.BeginTime].GetString(),
                    "yyyy-MM-ddTHH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            try
            {
                // EndTime is parsed separately, so it does not depend on whether StartTime parsed.
                output.EndTime = DateTime.ParseExact(
                    program[ICProgram.Property.EndTime].GetString(),
                    "yyyy-MM-ddTHH:mm:ss",
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            return output;
        }

        internal static IEnumerable<ProgramInfo> ToManaged(this IEnumerable<ICProgram> programList)
        {
            if (programList == null)
            {
                // A null list becomes an empty list.
                return new List<ProgramInfo>();
            }

            // Lazy projection; null items become null entries.
            return programList.Select(p => p.ToManaged());
        }

        internal static ICHTSControl.HTSAllSpeakerDistance ToNative(this HTSAllSpeakerDistanceInfo hts)
        {
            // Copies all eight speaker distances field for field. The ToManaged overload further
            // down mirrors this copy exactly.
            return new ICHTSControl.HTSAllSpeakerDistance
            {
                frontLeft = hts.frontLeft,
                frontRight = hts.frontRight,
                center = hts.center,
                LFE = hts.LFE,
                surroundLeft = hts.surroundLeft,
                surroundRight = hts.surroundRight,
                surroundBackLeft = hts.surroundBackLeft,
                surroundBackRight = hts.surroundBackRight
            };
        }

        internal static ICHTSControl.HTSAllSpeakerLevel ToNative(this HTSAllSpeakerLevelInfo hts)
        {
            // Copies the eight speaker levels the same way, one field to its same-named field.
            return new ICHTSControl.HTSAllSpeakerLevel
            {
                frontLeft = hts.frontLeft,
                frontRight = hts.frontRight,
                center = hts.center,
                LFE = hts.LFE,
                surroundLeft = hts.surroundLeft,
                surroundRight = hts.surroundRight,
                surroundBackLeft = hts.surroundBackLeft,
                surroundBackRight = hts.surroundBackRight
            };
        }

        internal static HTSAllSpeakerDistanceInfo ToManaged(this ICHTSControl.HTSAllSpeakerDistance hts)
        {
            // Copies the native distances back into the model object.
            return new HTSAllSpeakerDistanceInfo
            {
                frontLeft = hts.frontLeft,
                frontRight = hts.frontRight,
                center = hts.center,
                LFE = hts.LFE,
                surroundLeft = hts.surroundLeft,
                surroundRight = hts.surroundRight,
                surroundBackLeft = hts.surroundBackLeft,
                surroundBackRight = hts.surroundBackRight
            };
        }

        internal static HTSAllSpeakerLevelInfo ToManaged(this ICHTSControl.HTSAllSpeakerLevel hts)
        {
            // Copies the native levels back into the model object.
            return new HTSAllSpeakerLevelInfo
            {
                frontLeft = hts.frontLeft,
                frontRight = hts.frontRight,
                center = hts.center,
                LFE = hts.LFE,
                surroundLeft = hts.surroundLeft,
                surroundRight = hts.surroundRight,
                surroundBackLeft = hts.surroundBackLeft,
                surroundBackRight = hts.surroundBackRight
            };
        }

        internal static SupportChannelLock ToManaged(this ICDevice.SupportChannelLock supportChannelLock)
        {
            // Maps the channel-lock support value by name.
            return (SupportChannelLock)Enum.Parse(typeof(SupportChannelLock), supportChannelLock.ToString());
        }

        internal static PossibleChannelInfo ToManaged(this ICDevice.PossibleChannelInfo possibleChannelInfo)
        {
            // Maps the channel-info support value by name.
            return (PossibleChannelInfo)Enum.Parse(typeof(PossibleChannelInfo), possibleChannelInfo.ToString());
        }

        //ICDeviceInfo

        internal static DeviceIvyInfo ToManaged(this ICDeviceInfo device)
        {
            // Copies the device capabilities. Only SupportChannelInfo and SupportChannelLock need
            // enum mapping. There is no null guard, so a null device throws
            // NullReferenceException.
            return new DeviceIvyInfo()
            {
                AnalogMax = device.analogMax,
                AnalogMin = device.analogMin,
                AudioChannels = device.audioChannels,
                AudioFormat = device.audioFormat,
                AudioSamplingRate = device.audioSamplingRate,
                CopyMax = device.copyMax,
                CopyMin = device.copyMin,
                DigitalMax = device.digitalMax,
                DigitalMin = device.digitalMin,
                IsJapaneseTarget = device.isJapaneseTarget,
                NumberOfRecord = device.numberOfRecord,
                PlayerContainer = device.playerContainer,
                SupportAntennaMode = device.supportAntennaMode,
                SupportBluetooth = device.supportBluetooth,
                SupportChannelDelete = device.supportChannelDelete,
                SupportChannelInfo = device.supportChannelInfo.ToManaged(),
                SupportChannelLock = device.supportChannelLock.ToManaged(),
                SupportDRMType = device.supportDRMType,
                SupportDTV = device.supportDTV,
                SupportEditNumMode = device.supportEditNumMode,
                SupportGetAvailableActions = device.supportGetAvailableActions,
                SupportGUICloneView = device.supportGUICloneView,
                SupportPredefinedChannel = device.supportPredefinedChannel,
                SupportPVR = device.supportPVR,
                SupportRegionalVariant = device.supportRegionalVariant,
                SupportStream = device.supportStream,
                SupportTVVersion = device.supportTVVersion,
                VideoFormat = device.videoFormat,
                XResolution = device.xResolution,
                YResolution = device.yResolution
            };
        }

        internal static IvyCoreBridge.ViewMode ToNative(this ViewModeInfo viewMode)
        {
            // Maps the view mode by name toward the bridge enum.
            return (IvyCoreBridge.ViewMode)Enum.Parse(typeof(IvyCoreBridge.ViewMode), viewMode.ToString());
        }

        internal static IvyCoreBridge.ForceViewType ToNative(this ForceViewTypeInfo forceView)
        {
            // Maps the forced view type by name toward the bridge enum.
            return (IvyCoreBridge.ForceViewType)Enum.Parse(typeof(IvyCoreBridge.ForceViewType), forceView.ToString());
        }

        internal static IvyCoreBridge.DRMType ToNative(this DRMTypeInfo drmType)
        {
            // Maps the DRM type by name toward the bridge enum.
            return (IvyCoreBridge.DRMType)Enum.Parse(typeof(IvyCoreBridge.DRMType), drmType.ToString());
        }

        internal static IvyCoreBridge.ViewAuxInfo ToNative(this ViewAuxInfoInfo viewAuxInfo)
        {
            // Maps the auxiliary view info by name toward the bridge enum.
            return (IvyCoreBridge.ViewAuxInfo)Enum.Parse(typeof(IvyCoreBridge.ViewAuxInfo), viewAuxInfo.ToString());
        }

        internal static IvyCoreBridge.TVCommnMode ToNative(this TVCommnModeInfo tvCommnMode)
        {
            // Maps the TV communication mode by name toward the bridge enum.
            return (IvyCoreBridge.TVCommnMode)Enum.Parse(typeof(IvyCoreBridge.TVCommnMode), tvCommnMode.ToString());
        }

        internal static ViewModeInfo ToManaged(this IvyCoreBridge.ViewMode viewMode)
        {
            // Maps the view mode back by name.
            return (ViewModeInfo)Enum.Parse(typeof(ViewModeInfo), viewMode.ToString());
        }

        internal static ForceViewTypeInfo ToManaged(this IvyCoreBridge.ForceViewType forceView)
        {
            // Maps the forced view type back by name.
            return (ForceViewTypeInfo)Enum.Parse(typeof(ForceViewTypeInfo), forceView.ToString());
        }

        internal static DRMTypeInfo ToManaged(this IvyCoreBridge.DRMType drmType)
        {
            // Maps the DRM type back by name.
            return (DRMTypeInfo)Enum.Parse(typeof(DRMTypeInfo), drmType.ToString());
        }

        internal static ViewAuxInfoInfo ToManaged(this IvyCoreBridge.ViewAuxInfo viewAuxInfo)
        {
            // Maps the auxiliary view info back by name.
            return (ViewAuxInfoInfo)Enum.Parse(typeof(ViewAuxInfoInfo), viewAuxInfo.ToString());
        }

        internal static TVCommnModeInfo ToManaged(this IvyCoreBridge.TVCommnMode tvCommnMode)
        {
            // Maps the communication mode back by name.
            return (TVCommnModeInfo)Enum.Parse(typeof(TVCommnModeInfo), tvCommnMode.ToString());
        }

        internal static ViewConfigInfo ToManaged(this ICViewConfig viewConfig)
        {
            // Null in, null out.
            if (viewConfig == null)
                return null;

            // The channel and source pointers go through converters that return null for null
            // input. The source converter also returns null when reading fails, so sourcePtr can
            // be null even when the native pointer was set. Any enum name mismatch in the other
            // fields throws.
            return new ViewConfigInfo()
            {
                channelPtr = viewConfig.channelPtr.ToManaged(),
                chListType = viewConfig.chListType.ToManaged(),
                chListTypeID = viewConfig.chListTypeID,
                cloneViewOtherModeType = viewConfig.cloneViewOtherModeType.ToManaged(),
                drmType = viewConfig.drmType.ToManaged(),
                forceView = viewConfig.forceView.ToManaged(),
                programTitle = viewConfig.programTitle,
                sourcePtr = viewConfig.sourcePtr.ToManaged(),
                viewAuxInfo = viewConfig.viewAuxInfo.ToManaged(),
                viewMode = viewConfig.viewMode.ToManaged(),
                viewURL = viewConfig.viewURL
            };
        }

        internal static ICViewConfig ToNative(this ViewConfigInfo viewConfig)
        {
            // Null in, null out.
            if (viewConfig == null)
                return null;

            // Hands back the native channel and source that the wrappers kept, instead of building
            // new ones, so a ViewConfigInfo made by ToManaged round-trips to the same native
            // objects. Null wrappers become null pointers.
            return new ICViewConfig()
            {
                channelPtr = viewConfig.channelPtr == null ? null : viewConfig.channelPtr.currentChannel,
                chListType = viewConfig.chListType.ToNative(),
                chListTypeID = viewConfig.chListTypeID,
                cloneViewOtherModeType = viewConfig.cloneViewOtherModeType.ToNative(),
                drmType = viewConfig.drmType.ToNative(),
                forceView = viewConfig.forceView.ToNative(),
                programTitle = viewConfig.programTitle,
                sourcePtr = viewConfig.sourcePtr == null ? null : viewConfig.sourcePtr.currentSource,
                viewAuxInfo = viewConfig.viewAuxInfo.ToNative(),
                viewMode = viewConfig.viewMode.ToNative(),
                viewURL = viewConfig.viewURL
            };
        }
    }
}
