/*
 * Holds one device's addresses, port, model, type codes and feature flags as public fields, and
 * reports its name through ToString.
 */
using System;

namespace ValroVo.IvyCore.Models
{
    public struct DeviceInfo
    {
        public string BluetoothMAC;
        public int DeviceType;
        public string IP;
        public string MAC;
        public bool MHP;
        public string ModelName;
        public int ModelYear;
        public string Name;
        public int Port;
        public int SupportFunction;
        public bool TTX;
        public int Type;
        public string UPnPType;
        /// <summary>
        /// Being nullable, this keeps unknown apart from false; a new struct starts with it null.
        /// </summary>
        public Nullable<bool> SupportedIvyCore;

        /// <summary>
        /// The name, as a device list shows it.
        /// </summary>
        public override string ToString()
        {
            // Returns null if Name was never set, since a default struct leaves it null.
            return Name;
        }
    }
}
