using System;

namespace IvyCoreBridge
{
    /// <summary>
    /// One property value of an element, or one filter entry of a list request. The native value
    /// holds an int, a bool and a string side by side; the getters read the one the property's
    /// name tells (ENUM and numbers: GetInt, BOOL: GetBool, the rest: GetString).
    /// </summary>
    public class IvyProperty
    {
        private Int32 intValue;
        private bool boolValue;
        private String stringValue;

        public IvyProperty(Int32 intValue, bool boolValue, Int32 type, String stringValue)
        {
            this.intValue = intValue;
            this.boolValue = boolValue;
            this.stringValue = stringValue;
        }

        public Int32 GetInt()
        {
            return intValue;
        }

        public bool GetBool()
        {
            return boolValue;
        }

        public String GetString()
        {
            return stringValue;
        }
    }
}
