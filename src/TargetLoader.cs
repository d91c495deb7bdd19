/*
 * Instantiates the requested target under this object, replacing the current one. Load only stores
 * the id; the next Update does the swap and resets IdToLoad to -1, so only the last id requested
 * before that frame is loaded.
 */
using UnityEngine;

[AddComponentMenu("Scripts/TargetLoader")]
public class TargetLoader : EnhancedMonobehaviour
{
	static							int			IdToLoad						= -1;
	
	void							Update									()
	{
		if (IdToLoad < 0)											return;
		LoadId								(IdToLoad);
		IdToLoad							= -1;
	}
	
	public static void				Load									(int id)
	{
		IdToLoad							= id;
	}
	
	void							LoadId									(int id)
	{
		UnloadCurrent						();
		var								target							= Targets.Find(id);
		
		// An unknown id still unloads the current target, which leaves none loaded.
		if (target == null)									{	return;				}
		target								= Instantiate(target) as Target;
		target.Transform.parent				= Transform;
		target.Transform.ResetLocal			();
		
		
		Target.Current						= target;
		
		
	}
	
	void							UnloadCurrent							()
	{
		if (Target.Current == null)							{	return;				}
		
		Destroy								(Target.Current.gameObject);
		Target.Current						= null;
	}
	
}
