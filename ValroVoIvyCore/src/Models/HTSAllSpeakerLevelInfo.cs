namespace ValroVo.IvyCore.Models
{
    /// <summary>
    /// Value-type record with one int per speaker position, laid out like
    /// HTSAllSpeakerDistanceInfo. A default instance reads as zero for every speaker, which looks
    /// the same as a real zero level. No unit, range or sign rule is fixed here.
    /// </summary>
    public struct HTSAllSpeakerLevelInfo
    {
        /// <summary>
        /// Front Left Speaker
        /// </summary>
        public int frontLeft;
        /// <summary>
        /// Front Right Speaker
        /// </summary>
        public int frontRight;
        /// <summary>
        /// Center Speaker
        /// </summary>
        public int center;

        /// <summary>
        /// Low Frequency Effect Speaker
        /// </summary>
        public int LFE;
        /// <summary>
        /// Surround Left Speaker
        /// </summary>
        public int surroundLeft;
        /// <summary>
        /// Surround Right Speaker
        /// </summary>
        public int surroundRight;
        /// <summary>
        /// Surround Back Left Speaker
        /// </summary>
        public int surroundBackLeft;
        /// <summary>
        /// Surround Back Right Speaker
        /// </summary>
        public int surroundBackRight;
    }
}
