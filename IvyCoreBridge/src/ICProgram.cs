using System.Reflection;

namespace IvyCoreBridge
{
    /// <summary>
    /// A programme of a channel's guide. Times are strings in the form yyyy-MM-ddTHH:mm:ss.
    /// </summary>
    [DefaultMember("Item")]
    public interface ICProgram : ICElement
    {
        new public enum Property
        {
            PROP_NULL = (int)ICElement.Property.PROP_NULL,
            DispCHName,
            DispCHnum,
            Title,
            DetailedInfo,
            BeginTime,
            EndTime
        };
    }
}
