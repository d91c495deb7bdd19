/*
 * Groups AudioSample components by GameObject name into shared Subscriptions. Each sample
 * subscribes its PlayOnce on Awake and unsubscribes on OnDestroy, so publishing the Subscription
 * returned by Find(name) plays every live sample with that name.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Audio/Lornedor/Sample")]
public class AudioSample : EnhancedMonobehaviour {	
	private static Dictionary<string, Subscription> _subscriptions	= new Dictionary<string, Subscription>( );
	private static void Subscribe( AudioSample thisSample )		
	{
		if( !_subscriptions.ContainsKey( thisSample.name ) ) { _subscriptions.Add( thisSample.name, new Subscription( ) ); }
								_subscriptions[thisSample.name].Subscribe( thisSample.PlayOnce );
	}
	private static void Unsubscribe( AudioSample thisSample ) 
	{
		if( !_subscriptions.ContainsKey( thisSample.name ) ) { _subscriptions.Add( thisSample.name, new Subscription( ) ); }
								_subscriptions[thisSample.name].Unsubscribe( thisSample.PlayOnce );
	}
	public static Subscription Find( string thisSampleName ) {
		// Entries are created lazily, so Find works even before any sample with that name has
		// woken.
		if( !_subscriptions.ContainsKey( thisSampleName ) ) { _subscriptions.Add( thisSampleName, new Subscription( ) ); }
											return( _subscriptions[thisSampleName] );
	}

	void Awake		( ) { Subscribe( this ); }
	void OnDestroy	( ) { Unsubscribe( this ); }

	public void Play		( ) { }
	public void Stop		( ) { }
	public void PlayOnce	( ) { 
		// With no child AudioSources nothing plays. Otherwise Randomize.Integer(Length) picks one
		// source, and that source plays its own clip once.
		if( AudioSources.Length <= 0 ) { return; }
		AudioSource source	= AudioSources[ Randomize.Integer( AudioSources.Length ) ];
					source.PlayOneShot( source.clip );
	}
}
