/*
 * Looks up Target prefabs loaded from the Resources folder Targets, and reads target ids out of
 * scanned strings.
 */
using UnityEngine;
using System.Linq;

public class Targets
{
	private static string			ResourcePath 					= "Targets";
	public static Target[]			Available 						= new Target[]{};
	
	/// <summary>
	/// Runs once, the first time the class is used.
	/// </summary>
	static							Targets							()
	{
		Available					= Resources.LoadAll(ResourcePath, typeof(Target)).Cast<Target>().ToArray();
	}
	
	public static	Target			Find							(int id)
	{
		foreach (var thisTarget in Available)
		{
			if (thisTarget.id == id)								return thisTarget;
		}
		return null;
	}
	
	public static	int				ParseQRForId					(string url)
	{
		// Takes the text after the last path separator as the id, so a string ending in
		// /targets/12 gives 12; a non-numeric ending throws.
		return	System.Convert.ToInt32				(System.IO.Path.GetFileName(url));
	}
	
	public static bool				IsValidQR					(string url)
	{
		return					url.Contains			("/targets/");
	}
	
}
