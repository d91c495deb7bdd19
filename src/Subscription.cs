using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

/// <summary>
/// A publish/subscribe event. A plain subscriber takes no argument; a subscriber of one parameter
/// (any delegate type, such as a method group OnClick(int)) hears each Publish(value) whose value
/// its parameter takes. Publish(value) calls those first, then the plain ones. Each publish runs
/// over the subscribers of the moment, so a handler may subscribe or unsubscribe meanwhile.
/// </summary>
public class Subscription {
	private event Action	_Delegate	= null;
	private List<Delegate>	_Typed		= new List<Delegate>( );

	public void Subscribe	( Action thisDelegate ) {
		// A null delegate is ignored, so it never changes the subscriber list.
		if( thisDelegate == null ) { return; }
		_Delegate	+= thisDelegate;
	}
	public void Unsubscribe	( Action thisDelegate ) {
		if( thisDelegate == null ) { return; }
		_Delegate	-= thisDelegate;
	}
	public void Subscribe	( Delegate thisDelegate ) {
		if( thisDelegate == null ) { return; }
		_Typed.Add( thisDelegate );
	}
	public void Unsubscribe	( Delegate thisDelegate ) {
		// As with an event, the last matching subscription is removed.
		int index	= _Typed.LastIndexOf( thisDelegate );
		if( index >= 0 ) { _Typed.RemoveAt( index ); }
	}

	public void Publish ( ) {
		Action plain	= _Delegate;
		if( plain != null ) { plain( ); }
	}
	/// <summary>
	/// A null value reaches the subscribers whose parameter takes a T.
	/// </summary>
	public void Publish<T> ( T value ) {
		foreach( Delegate thisDelegate in _Typed.ToArray( ) ) {
			Type parameter	= Parameter( thisDelegate );
			if( value == null ? !parameter.IsAssignableFrom( typeof(T) ) : !parameter.IsInstanceOfType( value ) ) { continue; }
			try						{ thisDelegate.DynamicInvoke( value ); }
			catch( TargetInvocationException e )	{ ExceptionDispatchInfo.Capture( e.InnerException ).Throw( ); }
		}
		Publish( );
	}

	// The type of the one parameter that a subscriber with a value takes.
	private static Type Parameter ( Delegate thisDelegate ) {
		return( thisDelegate.GetType( ).GetMethod( "Invoke" ).GetParameters( )[0].ParameterType );
	}
}
