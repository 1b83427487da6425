/*
 * Declares the contract for home-theatre speaker control: reading the channel configuration and
 * the current layout, and reading or writing per-speaker distance, per-speaker level and the sound
 * effect. Each member reports success as a bool marshaled to native code as a single byte. Getters
 * return their data only through out parameters. Distances and levels travel as whole-set objects
 * of eight Int32 fields, so one call reads or writes every speaker together.
 */
using System;
using System.Runtime.InteropServices;

namespace IvyCoreBridge
{
    public interface ICHTSControl
    {
        /// <summary>
        /// HTS speaker settings
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetHTSSpeakerConfig(out uint speakerChannel, out uint speakerLFE);

        /// <summary>
        /// getting HTS speaker distance
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetHTSAllSpeakerDistance(out uint maxDistance, out HTSAllSpeakerDistance speakerDiatance);

        /// <summary>
        /// Pairs a single maxLevel value with the full eight-channel level set, in the same shape
        /// as the distance getter above.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetHTSAllSpeakerLevel(out uint maxLevel, out HTSAllSpeakerLevel speakerLevel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetHTSSoundEffect(out string soundEffect, out string[] vSoundEffect);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetHTSAllSpeakerDistance(HTSAllSpeakerDistance speakerDistance);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetHTSAllSpeakerLevel(HTSAllSpeakerLevel speakerLevel);

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetHTSSoundEffect(string soundEffect);

        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentHTSSpeakerLayout(out string speakerLayout);

        /// <summary>
        /// A reference type whose fields all start at zero, so a freshly constructed set reads as
        /// zero for every speaker until it is filled in.
        /// </summary>
        public class HTSAllSpeakerDistance
        {
            public Int32 frontLeft = 0;
            public Int32 frontRight = 0;
            public Int32 center = 0;
            public Int32 LFE = 0;
            public Int32 surroundLeft = 0;
            public Int32 surroundRight = 0;
            public Int32 surroundBackLeft = 0;
            public Int32 surroundBackRight = 0;
        };

        public class HTSAllSpeakerLevel
        {
            public Int32 frontLeft = 0;
            public Int32 frontRight = 0;
            public Int32 center = 0;
            public Int32 LFE = 0;
            public Int32 surroundLeft = 0;
            public Int32 surroundRight = 0;
            public Int32 surroundBackLeft = 0;
            public Int32 surroundBackRight = 0;
        };
    }
}
