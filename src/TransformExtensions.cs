/*
 * Transform helpers for creating children, copying or resetting local pose, and listing children.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TransformExtensions {
	public static Transform CreateChild( this Transform source, string thisName ) {
		Transform obj = new GameObject( thisName ).transform;		
		// Parent is set first, so the local values that follow place the child exactly at the
		// parent's origin with the parent's orientation.
		obj.parent = source;
		obj.localPosition = Vector3.zero;
		obj.localRotation = Quaternion.identity;
		obj.localScale = Vector3.one;
		return obj;
	}
	
	public static Transform CreateChild( this Transform source ) {
		return source.CreateChild( "Child" );
	}
	
	public static void MimicLocal( this Transform source, Transform target ) {
		// A null target leaves source unchanged.
		if ( target == null ) return;
		
		source.localPosition = target.localPosition;
		source.localRotation = target.localRotation;
		source.localScale = target.localScale;
	}
	
	public static void ResetLocal( this Transform source ) {
		source.localPosition = Vector3.zero;
		source.localRotation = Quaternion.identity;
		source.localScale = Vector3.one;
	}

	/// <summary>
	/// Unlike ResetLocal, the scale is left as it is.
	/// </summary>
	public static void ResetLocalSpatial( this Transform source ) {
		source.localPosition = Vector3.zero;
		source.localRotation = Quaternion.identity;
	}

	public static List<Transform> ChildList( this Transform source ) {
		List<Transform> returnList = new List<Transform>();
		// Takes a snapshot of the direct children only, so callers can reparent or destroy them
		// while walking the list.
		foreach ( Transform child in source ) returnList.Add( child );
		return returnList;
	}
}
