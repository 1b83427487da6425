/*
 * Managed program record that keeps its native program handle next to the display name, number,
 * title, times and details.
 */
using System;
using IvyCoreBridge;

namespace ValroVo.IvyCore.Models
{
    public class ProgramInfo
    {
        internal ICProgram currentProgram;

        public String DisplayName;
        public int DisplayNumber;
        public String Title;
        public DateTime StartTime;
        public DateTime EndTime;
        public String DetailedInfo;

        public ProgramInfo()
        {
        }

    }
}
