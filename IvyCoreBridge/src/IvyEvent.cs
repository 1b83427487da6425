namespace IvyCoreBridge
{
    /// <summary>
    /// One event of the native core: its category, the event of that category (an IvyEvents enum
    /// value of the category) and the error code that goes with it.
    /// </summary>
    public class IvyEvent
    {
        public IvyEvents.EventsCategory type;
        public int ivyEvent;
        public int ivyError;

        public IvyEvent(IvyEvents.EventsCategory type, int ivyEvent, int ivyError)
        {
            this.type = type;
            this.ivyEvent = ivyEvent;
            this.ivyError = ivyError;
        }
    }
}
