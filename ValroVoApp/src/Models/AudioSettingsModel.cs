/*
 * Holds one speaker's audio settings for binding: a current distance and level that raise change
 * notifications, fixed minimum and maximum bounds set once in the constructor, and a measuring
 * unit. The unit starts from the saved application setting, and the view can pick another one from
 * the enum's full list. Clone gives a copy of all the values in one step.
 */
using System;
using ValroVo.IvyCore.Helpers.Enums;
using ValroVo.App.Helpers;

namespace ValroVo.App.Models
{
    public class AudioSettingsModel : BaseModel, ICloneable
    {
        private int curDistance;
        private int curLevel;
        private int maxDistance;
        private int minDistance;
        private int maxLevel;
        private int minLevel;
        private SoundSpeakerType audioType;
        private Units selectedUnit;

        /// <summary>
        /// Parameters come as level max and min, then distance max and min, which is not the order
        /// of the fields, so callers must match them by position with care. SelectedUnit is set
        /// through its property, so a notification is already raised during construction.
        /// </summary>
        public AudioSettingsModel(SoundSpeakerType _audioType, int _curDistance, int _curLevel, int _maxLevel, int _minLevel, int _maxDistance, int _minDistance)
        {
            
            SelectedUnit = Settings.Default.UnitsDimenssion;
            this.audioType = _audioType;
            this.curDistance = _curDistance;
            this.curLevel = _curLevel;
            this.maxDistance = _maxDistance;
            this.minDistance = _minDistance;
            this.maxLevel = _maxLevel;
            this.minLevel = _minLevel;
        }

        public int CurDistance
        {
            get { return curDistance; }
            // The value is stored as given and is not clamped to MinDistance..MaxDistance;
            // CurLevel likewise ignores MinLevel and MaxLevel.
            set
            {
                this.curDistance = value; this.RisePropertyChanged("CurDistance");
            }
        }

        public int CurLevel
        {
            get { return curLevel; }
            set
            {
                this.curLevel = value; this.RisePropertyChanged("CurLevel");
            }
        }

        public int MaxDistance
        {
            get { return maxDistance; }
        }

        public int MinDistance
        {
            get { return minDistance; }
        }

        public int MaxLevel
        {
            get { return maxLevel; }
        }

        public int MinLevel
        {
            get { return minLevel; }
        }

        public SoundSpeakerType AudioType
        {
            get { return audioType; }
        }

        public string AudioTitle
        {
            get
            {
                return ConvertAudioTypeToString.getNameOfSpeaker(audioType);
            }
        }

        public Units[] UnitList
        {
            get
            {
                // Enum.GetValues builds a new array on each read, ordered by the enum's underlying
                // values.
                return (Units[])Enum.GetValues(typeof(Units));
            }
        }

        public Units SelectedUnit
        {
            get { return selectedUnit; }
            set
            {
                selectedUnit = value;
                this.RisePropertyChanged("SelectedUnit");
            }
        }

        public object Clone()
        {
           
            // MemberwiseClone copies each field as it is and runs no constructor, so the copy
            // keeps this instance's SelectedUnit instead of reading the setting again.
            return this.MemberwiseClone();
        }
    }
}
