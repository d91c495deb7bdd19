using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the app does on a fresh start: an empty scene, time 0, its own persistent
/// data folder, and the app's static state made anew (as the engine's domain reload does).
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "st-tests-" + Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		Host.Reset();
		Host.cameraImage = null;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.persistentDataPath = dataPath;
		Reinitialize();
	}

	public virtual void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	/// <summary>Clears the static fields of the app's classes and runs their static initialisers again.</summary>
	protected static void Reinitialize(params Type[] types)
	{
		if (types.Length == 0) types = typeof(Target).Assembly.GetTypes();
		types = types.Where(t => !t.ContainsGenericParameters).ToArray();
		foreach (var field in types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
			if (!field.IsLiteral) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		foreach (var type in types)
			if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
	}
}
