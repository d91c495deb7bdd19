// Stand-in for the NGUI plug-in: the helpers that the app's scripts call.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of prefab under parent, at the parent's origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Destroys obj; a GameObject leaves its parent at once, so its siblings no longer count it.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	/// <summary>The first T on go or on one of its parents, nearest first.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>A camera that sees the layer, or null.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
		{
			if ((cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}
}
