namespace Lornedor
{
public class Event
{
    public delegate void EventDelegate();
	private event EventDelegate _Delegate = null;

    //----------------------------------------------------------------------------------------------// Event
    public void Subscribe(EventDelegate thisDelegate)
    {
        // A null delegate is ignored, so it never changes the subscriber list.
        if (thisDelegate == null) { return; }
        
        _Delegate += thisDelegate;
    }
    /// <summary>
    /// Calls the subscribers of the moment, so one may subscribe meanwhile.
    /// </summary>
    public void Trigger()
    {
        if (_Delegate != null) { _Delegate(); }
    }
    //-----------------------------------------------// Subscribe
}
}
