/*
 * Maps a channel type to the localized name of its antenna in two steps: a switch first turns the
 * type into an AntennaMode, then an AntennaModel built with that mode supplies the display name.
 * Most modes pair a plain channel type with its _EXTSRC variant, so an external-source channel
 * reports the same antenna as the plain type.
 */
using ValroVo.App.Models;
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Helpers
{
    public static class ChannelTypeAntennaTypeConverter
    {
        /// <summary>
        /// Localized name of the antenna a channel type is received through. Terrestrial types
        /// give Air, cable types Cable, the S-type digital one Satellite, each operator type its
        /// operator, and an external-source type the antenna of its plain type; any other type
        /// gives the unknown-antenna name.
        /// </summary>
        public static string GetAntennaTypeFromChannelType(ChannelType channelType)
        {
            // Every branch of the switch, the default included, assigns this, so no starting value
            // is needed.
            AntennaMode antennaMode;
            // Cases that share a mode are stacked so they fall through to one assignment, which C#
            // allows because the stacked labels have no statements between them.
            switch (channelType)
            {
                // The plain, analog and digital terrestrial types, their P-prefixed variants and
                // the terrestrial external source all give AIR.
                case ChannelType.CHANNEL_TYPE_TV:
                case ChannelType.CHANNEL_TYPE_ATV:
                case ChannelType.CHANNEL_TYPE_DTV:
                case ChannelType.CHANNEL_TYPE_PATV:
                case ChannelType.CHANNEL_TYPE_PDTV:
                case ChannelType.CHANNEL_TYPE_AIR_EXTSRC:
                    antennaMode = AntennaMode.AIR;
                    break;
                // CHANNEL_TYPE_CDTV, for example, falls through to CABLE, and AntennaModel then
                // returns the cable name.
                case ChannelType.CHANNEL_TYPE_CATV:
                case ChannelType.CHANNEL_TYPE_CDTV:
                case ChannelType.CHANNEL_TYPE_CABLE_EXTSRC:
                    antennaMode = AntennaMode.CABLE;
                    break;
                // Only the SDTV type and the satellite external source map to the generic
                // SATELLITE mode; each type below gets a mode of its own name instead.
                case ChannelType.CHANNEL_TYPE_SDTV:
                case ChannelType.CHANNEL_TYPE_SATELLITE_EXTSRC:
                    antennaMode = AntennaMode.SATELLITE;
                    break;
                // From here on, each case pair is one plain type and its _EXTSRC twin, and both
                // give the mode of the same name.
                case ChannelType.CHANNEL_TYPE_FREESAT:
                case ChannelType.CHANNEL_TYPE_FREESAT_EXTSRC:
                    antennaMode = AntennaMode.FREESAT;
                    break;
                case ChannelType.CHANNEL_TYPE_CANALDIGITALSAT:
                case ChannelType.CHANNEL_TYPE_CANALDIGITALSAT_EXTSRC:
                    antennaMode = AntennaMode.CANALDIGITALSAT;
                    break;
                case ChannelType.CHANNEL_TYPE_TIVUSAT:
                case ChannelType.CHANNEL_TYPE_TIVUSAT_EXTSRC:
                    antennaMode = AntennaMode.TIVUSAT;
                    break;
                case ChannelType.CHANNEL_TYPE_CD_TVV:
                case ChannelType.CHANNEL_TYPE_CD_TVV_EXTSRC:
                    antennaMode = AntennaMode.CD_TVV;
                    break;
                case ChannelType.CHANNEL_TYPE_BS:
                case ChannelType.CHANNEL_TYPE_BS_EXTSRC:
                    antennaMode = AntennaMode.BS;
                    break;
                case ChannelType.CHANNEL_TYPE_CS:
                case ChannelType.CHANNEL_TYPE_CS_EXTSRC:
                    antennaMode = AntennaMode.CS;
                    break;
                case ChannelType.CHANNEL_TYPE_ASTRA_HD_PLUS:
                case ChannelType.CHANNEL_TYPE_ASTRA_HD_PLUS_EXTSRC:
                    antennaMode = AntennaMode.ASTRA_HD_PLUS;
                    break;
                case ChannelType.CHANNEL_TYPE_TNTSAT:
                case ChannelType.CHANNEL_TYPE_TNTSAT_EXTSRC:
                    antennaMode = AntennaMode.TNTSAT;
                    break;
                case ChannelType.CHANNEL_TYPE_DIGITAL_PLUS:
                case ChannelType.CHANNEL_TYPE_DIGITAL_PLUS_EXTSRC:
                    antennaMode = AntennaMode.DIGITAL_PLUS;
                    break;
                case ChannelType.CHANNEL_TYPE_CYFRA_PLUS:
                case ChannelType.CHANNEL_TYPE_CYFRA_PLUS_EXTSRC:
                    antennaMode = AntennaMode.CYFRA_PLUS;
                    break;
                case ChannelType.CHANNEL_TYPE_DSMART:
                case ChannelType.CHANNEL_TYPE_DSMART_EXTSRC:
                    antennaMode = AntennaMode.DSMART;
                    break;
                case ChannelType.CHANNEL_TYPE_DIGITURK:
                case ChannelType.CHANNEL_TYPE_DIGITURK_EXTSRC:
                    antennaMode = AntennaMode.DIGITURK;
                    break;
                case ChannelType.CHANNEL_TYPE_SKYD:
                case ChannelType.CHANNEL_TYPE_SKYD_EXTSRC:
                    antennaMode = AntennaMode.SKYD;
                    break;
                case ChannelType.CHANNEL_TYPE_FRANSAT:
                case ChannelType.CHANNEL_TYPE_FRANSAT_EXTSRC:
                    antennaMode = AntennaMode.FRANSAT;
                    break;
                // CI_OP_1 and CI_OP_2 map to separate modes rather than one shared mode.
                case ChannelType.CHANNEL_TYPE_CI_OP_1:
                case ChannelType.CHANNEL_TYPE_CI_OP_1_EXTSRC:
                    antennaMode = AntennaMode.CI_OP_1;
                    break;
                case ChannelType.CHANNEL_TYPE_CI_OP_2:
                case ChannelType.CHANNEL_TYPE_CI_OP_2_EXTSRC:
                    antennaMode = AntennaMode.CI_OP_2;
                    break;
                case ChannelType.CHANNEL_TYPE_NNK:
                case ChannelType.CHANNEL_TYPE_NNK_EXTSRC:
                    antennaMode = AntennaMode.NNK;
                    break;
                case ChannelType.CHANNEL_TYPE_ORF:
                case ChannelType.CHANNEL_TYPE_ORF_EXTSRC:
                    antennaMode = AntennaMode.ORF;
                    break;
                // SKYLINK is the last listed pair; a channel type without a case here reaches the
                // default.
                case ChannelType.CHANNEL_TYPE_SKYLINK:
                case ChannelType.CHANNEL_TYPE_SKYLINK_EXTSRC:
                    antennaMode = AntennaMode.SKYLINK;
                    break;
                // Any type not listed falls here, including an out-of-range integer cast to
                // ChannelType.
                default:
                    antennaMode = AntennaMode.UNKNOWN_ANTENNA;
                    break;
            }

            // AntennaModel holds the one mode-to-name table, so the name is taken from it.
            return new AntennaModel() { AntennaMode = antennaMode }.AntennaName;
        }
    }
}
