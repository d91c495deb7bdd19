/*
 * Event that also passes a bool. Trigger(bool) calls the bool subscribers first and then the
 * parameterless Trigger inherited from Event; null delegates are ignored on subscribe and
 * unsubscribe.
 */
namespace Lornedor
{
public class BoolEvent : Event
{
    public delegate void BoolDelegate(bool data);
	private event BoolDelegate _CustomDelegate = null;

    //----------------------------------------------------------------------------------------------// Event
    public void Subscribe(BoolDelegate thisDelegate)
    {
        if (thisDelegate == null) { return; }
        
        _CustomDelegate += thisDelegate;
    }
    public void Unsubscribe(BoolDelegate thisDelegate)
    {
        if (thisDelegate == null) { return; }
        
        _CustomDelegate -= thisDelegate;
    }
    public void Trigger(bool data)
    {
        if (_CustomDelegate != null) { _CustomDelegate(data); }

		Trigger();
    }
    //-----------------------------------------------// Subscribe/Unsubscribe
}
}
