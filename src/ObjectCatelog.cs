/*
 * Loads every asset of type T under resourcesPath in Resources, cast to T.
 */
using System.Linq;
using UnityEngine;



public abstract class ObjectCatelog : EnhancedMonobehaviour
{
	public string resourcesPath = string.Empty;
	
	
	protected T[] FindResources<T>()
	{
		return (Resources.LoadAll(resourcesPath, typeof(T)).Cast<T>().ToArray());
	}
}
