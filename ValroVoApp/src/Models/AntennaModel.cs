/*
 * Holds one AntennaMode value for binding and turns it into a localized display name. Setting
 * AntennaMode raises change notifications for both the mode and AntennaName, so a view bound to
 * the name refreshes even though AntennaName has no field of its own. The name is looked up from
 * the resource strings on every read.
 */
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class AntennaModel : BaseModel
    {
        private AntennaMode antennaMode;

        /// <summary>
        /// The setter raises both notifications on every assignment, even when the value is
        /// unchanged. AntennaName must be raised here because it has no setter of its own, and
        /// without that line bound name text would keep showing the previous mode.
        /// </summary>
        public AntennaMode AntennaMode
        {
            get { return antennaMode; }
            set
            {
                antennaMode = value;
                RisePropertyChanged("AntennaMode");
                RisePropertyChanged("AntennaName");
            }
        }

        /// <summary>
        /// Maps each listed mode to its resource string at read time, so the text is whatever the
        /// resource property returns at that moment. Any enum value without a case here falls to
        /// the unknown-antenna text.
        /// </summary>
        public string AntennaName
        {
            get
            {
                switch (antennaMode)
                {
                    case AntennaMode.AIR:
                        return Properties.Resources.COM_SID_AIR;
                    case AntennaMode.ASTRA_HD_PLUS:
                        return Properties.Resources.COM_SID_ASTRA_HD_PLUS;
                    case AntennaMode.BS:
                        return Properties.Resources.COM_SID_BS;
                    case AntennaMode.CABLE:
                        return Properties.Resources.COM_SID_CABLE;
                    case AntennaMode.CANALDIGITALSAT:
                        return Properties.Resources.COM_SID_CANAL_DIGITAL_SAT;
                    case AntennaMode.CD_TVV:
                        return Properties.Resources.COM_SID_CD_TVV_TELESAT;
                    case AntennaMode.CI_OP_1:
                        return Properties.Resources.CI_OP_1;
                    case AntennaMode.CI_OP_2:
                        return Properties.Resources.CI_OP_2;
                    case AntennaMode.CS:
                        return Properties.Resources.COM_SID_CS;
                    case AntennaMode.CYFRA_PLUS:
                        return Properties.Resources.COM_TV_SID_CYFRA_PLUS;
                    case AntennaMode.DIGITAL_PLUS:
                        return Properties.Resources.COM_TV_SID_DIGITAL_PLUS;
                    case AntennaMode.DIGITURK:
                        return Properties.Resources.COM_TV_SID_DIGITURK;
                    case AntennaMode.DSMART:
                        return Properties.Resources.COM_TV_SID_DSMART;
                    case AntennaMode.FRANSAT:
                        return Properties.Resources.COM_TV_SID_FRANSAT;
                    case AntennaMode.FREESAT:
                        return Properties.Resources.COM_SID_FREESAT;
                    case AntennaMode.NNK:
                        return Properties.Resources.COM_TV_SID_NNK;
                    case AntennaMode.ORF:
                        return Properties.Resources.COM_ORF;
                    case AntennaMode.POD:
                        return Properties.Resources.COM_TV_SID_POD;
                    case AntennaMode.SATELLITE:
                        return Properties.Resources.COM_SID_SATELLITE;
                    case AntennaMode.SKYD:
                        return Properties.Resources.COM_TV_SID_SKYD;
                    case AntennaMode.SKYLINK:
                        return Properties.Resources.SKYLINK;
                    case AntennaMode.TIVUSAT:
                        return Properties.Resources.COM_SID_TIVU;
                    case AntennaMode.TNTSAT:
                        return Properties.Resources.COM_SID_TNTSAT;
                    case AntennaMode.FREEVIEWNZ_SAT:
                        return Properties.Resources.FREEVIEWNZ_SAT;
                    // Calling ToString on a string returns the same text, so this branch yields
                    // the unknown-antenna resource just as the other cases return theirs.
                    default: return Properties.Resources.COM_TV_SID_UNKNOWN_ANTENNA.ToString();
                }
            }
        }
    }
}
