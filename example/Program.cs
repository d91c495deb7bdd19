// The start: a console host that does what the engine and the app's scene would, through the
// stand-ins, and nothing of the app's own logic. It builds the scene's objects, scans the camera
// image for a target's QR code through the app's FSM actions, plays the taps given on the command
// line on the loaded target, and prints what the app stored. The tests build their scenes through
// StartDatabase and StartScene.
using System;
using System.IO;
using System.Threading;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using SimpleSQL;
using UnityEngine;

public static class Program
{
	static int Main(string[] args)
	{
		if (args.Length == 0 || !File.Exists(args[0]))
		{
			Console.Error.WriteLine("usage: example <camera image: binary PGM or PPM> [x,y ...]   (taps in screen pixels)");
			return 2;
		}
		Application.persistentDataPath = Environment.GetEnvironmentVariable("ST_DATA") ?? Path.Combine(Application.dataPath, "data");
		Host.cameraImage = args[0];
		var database = StartDatabase();
		var url = new FsmString();
		var targetId = new FsmInt();
		StartScene(url, targetId);

		QRScanner.Begin();
		for (int frame = 0; frame < 500 && QRScanner.IsActive(); frame++) { Host.Frame(); Thread.Sleep(10); }
		if (QRScanner.IsActive())
		{
			QRScanner.End();
			Console.WriteLine("No QR code found in " + args[0]);
			return 1;
		}
		Host.Frames(2);
		Console.WriteLine("Scanned: " + url.Value);
		if (Target.Current == null) Console.WriteLine("The code names no known target (id " + targetId.Value + ").");
		else Console.WriteLine("Loaded target " + Target.Current.id);

		// Each tap stays down for 0.2 s.
		for (int i = 1; i < args.Length; i++)
		{
			string[] xy = args[i].Split(',');
			Host.TouchDown(i, new Vector2(float.Parse(xy[0]), float.Parse(xy[1])));
			Host.Frames((int)Math.Ceiling(0.2f / Host.timeStep));
			Host.TouchUp(i);
			Host.Frame();
		}

		var stage = ST.Database.Stage.Selected;
		var marks = stage == null ? new System.Collections.Generic.List<ST.Database.Mark>() : ST.Database.Mark.FindByStage(database, stage.id);
		Console.WriteLine(marks.Count + " marks stored" + (stage == null ? "." : " for stage " + stage.id + ":"));
		foreach (var mark in marks) Console.WriteLine("  mark " + mark.id + " at (" + mark.x + ", " + mark.y + ")");
		Host.Reset();
		return 0;
	}

	/// <summary>The scene's database: SimpleSQLManager with the shipped schema, and DatabaseUpgrader.</summary>
	public static SimpleSQLManager StartDatabase()
	{
		var database = new GameObject("Database").AddComponent<SimpleSQLManager>();
		database.schema = (TextAsset)Resources.Load("Database/Schema", typeof(TextAsset));
		var upgrader = new GameObject("Upgrader");
		upgrader.SetActive(false);
		upgrader.AddComponent<DatabaseUpgrader>().database = database;
		upgrader.SetActive(true);
		return database;
	}

	/// <summary>
	/// The rest of the scene, and its first frame: a camera on which a world unit is a screen pixel,
	/// the loader, touchpad and marks, targets 1 to 3 under the Resources path "Targets", and the FSM
	/// that takes the scanned text into url and its id into targetId.
	/// </summary>
	public static PlayMakerFSM StartScene(FsmString url, FsmInt targetId)
	{
		new GameObject("Camera").AddComponent<Camera>().orthographicSize = Screen.height / 2f;
		new GameObject("Target Loader").AddComponent<TargetLoader>();
		new GameObject("Touchpad").AddComponent<NguiTouchpad>();
		new GameObject("Marks").AddComponent<MarkManager>();
		for (int id = 1; id <= 3; id++)
		{
			var prefab = Host.Prefab("Target " + id).AddComponent<Target>();
			prefab.id = id;
			prefab.scaleMax = Vector3.one * 3f;
			Host.Register("Targets/Target " + id, prefab.gameObject);
		}

		// The FSM: scanned text into ParseTargetId, then TargetAvailability, then LoadTarget.
		var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Scan");
		fsm.Fsm.AddState("Check", new ParseTargetId { targetUrl = url, targetId = targetId },
			new TargetAvailability { targetId = targetId, validEvent = new FsmEvent("Valid"), invalidEvent = new FsmEvent("Invalid") });
		fsm.Fsm.AddState("Load", new LoadTarget { targetId = targetId });
		fsm.Fsm.AddState("Unknown");
		fsm.Fsm.AddTransition("Scan", "QRFound", "Check");
		fsm.Fsm.AddTransition("Check", "Valid", "Load");
		fsm.Fsm.AddTransition("Check", "Invalid", "Unknown");
		QRScanner.Event_QRFound.Subscribe((Action<string>)(text => { url.Value = text; fsm.SendEvent("QRFound"); }));

		Host.Frame();
		return fsm;
	}
}
