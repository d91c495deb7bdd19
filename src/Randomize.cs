using System;

/// <summary>
/// Shared random numbers. Both return a value from 0 up to, but not including, max (0 for a max
/// of 0).
/// </summary>
public static class Randomize {
	private static Random _Random	= new Random( );

	public static float Float ( float max ) {
		// 24 random bits fill a float's mantissa exactly, so the fraction stays below 1.
		return( _Random.Next( 1 << 24 ) / (float)( 1 << 24 ) * max );
	}
	public static int Integer ( int max ) { return( _Random.Next( max ) ); }
}
