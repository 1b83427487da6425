/*
 * Channel exception; the two-argument constructor sets the message through the base first, then
 * replaces the default category with the given one.
 */
using IvyCoreBridge;
using ValroVo.IvyCore.Helpers.Enums;

namespace ValroVo.IvyCore.Helpers.Exceptions
{
    public class ChannelException : IvyCoreException
    {
        public ChannelException(string message)
            : base(message)
        {

        }

        public ChannelException(ExceptionCategory category, string message) : this(message)
        {
            base.category = category;
        }
    }
}
