/*
 * Each getter calls the native Get for a NativeHts snapshot and copies the fields it needs. When
 * Get fails, numbers come back as 0 and objects as null. Setters pack their eight speaker values
 * into an array in a fixed order and pass back the native result.
 */
namespace IvyCoreBridge
{
    internal partial class ICHTSControlImpl
    {
        #region ICHTSControl Members

        public unsafe bool GetHTSSpeakerConfig(out uint speakerChannel, out uint speakerLFE)
        {
            NativeHts hts;
            bool result = m_impl->Get(out hts);
            // On failure the outs are still assigned, as zeros, because out parameters need a
            // value on every path.
            speakerChannel = result ? hts.Channels : 0;
            speakerLFE = result ? hts.Lfe : 0;
            return result;
        }

        public unsafe bool GetHTSAllSpeakerDistance(out uint maxDistance, out ICHTSControl.HTSAllSpeakerDistance speakerDiatance)
        {
            NativeHts hts;
            bool result = m_impl->Get(out hts);
            maxDistance = result ? hts.MaxDistance : 0;
            speakerDiatance = null;
            if (result)
            {
                // The index order is front left, front right, center, LFE, surround left, surround
                // right, surround back left, surround back right, the same order
                // SetHTSAllSpeakerDistance sends. An array of fewer than eight entries throws
                // IndexOutOfRangeException.
                int[] d = hts.Distances;
                speakerDiatance = new ICHTSControl.HTSAllSpeakerDistance { frontLeft = d[0], frontRight = d[1], center = d[2], LFE = d[3], surroundLeft = d[4], surroundRight = d[5], surroundBackLeft = d[6], surroundBackRight = d[7] };
            }
            return result;
        }

        public unsafe bool GetHTSAllSpeakerLevel(out uint maxLevel, out ICHTSControl.HTSAllSpeakerLevel speakerLevel)
        {
            NativeHts hts;
            bool result = m_impl->Get(out hts);
            maxLevel = result ? hts.MaxLevel : 0;
            speakerLevel = null;
            if (result)
            {
                int[] l = hts.Levels;
                speakerLevel = new ICHTSControl.HTSAllSpeakerLevel { frontLeft = l[0], frontRight = l[1], center = l[2], LFE = l[3], surroundLeft = l[4], surroundRight = l[5], surroundBackLeft = l[6], surroundBackRight = l[7] };
            }
            return result;
        }

        public unsafe bool GetHTSSoundEffect(out string soundEffect, out string[] vSoundEffect)
        {
            NativeHts hts;
            bool result = m_impl->Get(out hts);
            soundEffect = result ? hts.Effect : null;
            // The array is cloned, so changing the returned array leaves the snapshot's own array
            // unchanged.
            vSoundEffect = result ? (string[])hts.Effects.Clone() : null;
            return result;
        }

        public unsafe bool SetHTSAllSpeakerDistance(ICHTSControl.HTSAllSpeakerDistance d)
        {
            // The array order here must match the indexes that GetHTSAllSpeakerDistance reads
            // back.
            return m_impl->SetDistances(new[] { d.frontLeft, d.frontRight, d.center, d.LFE, d.surroundLeft, d.surroundRight, d.surroundBackLeft, d.surroundBackRight });
        }

        public unsafe bool SetHTSAllSpeakerLevel(ICHTSControl.HTSAllSpeakerLevel l)
        {
            // Uses the same eight-slot order as GetHTSAllSpeakerLevel.
            return m_impl->SetLevels(new[] { l.frontLeft, l.frontRight, l.center, l.LFE, l.surroundLeft, l.surroundRight, l.surroundBackLeft, l.surroundBackRight });
        }

        public unsafe bool SetHTSSoundEffect(string soundEffect)
        {
            return m_impl->SetEffect(soundEffect);
        }

        public unsafe bool GetCurrentHTSSpeakerLayout(out string speakerLayout)
        {
            NativeHts hts;
            bool result = m_impl->Get(out hts);
            speakerLayout = result ? hts.Layout : null;
            return result;
        }
        #endregion

        private unsafe void ReleaseImpl()
        {
            m_impl = null;
        }
    }
}
