/*
 * Runs QR scanning, target loading and touch marking in a scene joined by Program.StartScene, with
 * Host supplying the camera image, the touches and the frames. Each test starts the scene, which
 * binds url and targetId to the FSM and records each text QRScanner publishes in found.
 * CameraShows writes the image the camera reads, Scan advances frames until the scanner stops, and
 * Hold and Pinch drive touches. TargetLoader swaps targets on a later frame, so tests run a frame
 * between a load and any check on Target.Current. Marks are checked both as children of the target
 * and as database rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using HutongGames.PlayMaker;
using ST.Database;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ScanAndMarkTests : SceneTest
{
	/// <summary>
	/// xUnit makes a new instance of the class for each test, so found and the two Fsm variables
	/// start empty every time.
	/// </summary>
	readonly List<string> found = new List<string>();
	readonly FsmString url = new FsmString();
	readonly FsmInt targetId = new FsmInt();

	/// <summary>
	/// The scene as example/Program.cs joins it; the texts published are kept in found (marked when
	/// published off the main thread).
	/// </summary>
	PlayMakerFSM StartScene()
	{
		var fsm = Program.StartScene(url, targetId);
		Reinitialize(typeof(Targets));
		var main = Thread.CurrentThread;
		// The prefix marks texts published from another thread, so an exact match on a found text
		// also shows it was published on the main thread.
		QRScanner.Event_QRFound.Subscribe((Action<string>)(text => found.Add(Thread.CurrentThread == main ? text : "off the main thread: " + text)));
		return fsm;
	}

	/// <summary>The camera shows a binary PGM of the text's QR code, or blank paper when text is null.</summary>
	void CameraShows(string text)
	{
		const int size = 200;
		// A null code leaves every pixel at 255, which gives a blank white image.
		var code = text == null ? null : new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, size, size);
		// Bytes run row by row: byte i is column i % size of row i / size, dark modules 0 and the
		// rest 255.
		var pixels = Enumerable.Range(0, size * size).Select(i => (byte)(code != null && code[i % size, i / size] ? 0 : 255));
		Directory.CreateDirectory(dataPath);
		Host.cameraImage = Path.Combine(dataPath, "camera.pgm");
		// A binary PGM is the P5 header of width, height and maximum grey value, followed by one
		// raw byte per pixel.
		File.WriteAllBytes(Host.cameraImage, Encoding.ASCII.GetBytes("P5 " + size + " " + size + " 255\n").Concat(pixels).ToArray());
	}

	/// <summary>Frames, with time for the scanner's worker thread between them, until the scanner ends.</summary>
	static void Scan(int frames = 300)
	{
		// Stops early once the scanner ends. The sleep gives the worker thread time to decode
		// between frames.
		for (int i = 0; i < frames && QRScanner.IsActive(); i++) { Host.Frame(); Thread.Sleep(10); }
	}

	static void Hold(int finger, Vector2 at, float seconds)
	{
		Host.TouchDown(finger, at);
		// The hold lasts the seconds rounded up to whole frames of Host.timeStep.
		Host.Frames((int)Math.Ceiling(seconds / Host.timeStep));
		Host.TouchUp(finger);
		// The extra frame lets the scene handle the lift.
		Host.Frame();
	}

	/// <summary>Two fingers 100 pixels apart on the screen's middle row; then the second moves to x.</summary>
	static void Pinch(float x)
	{
		Host.TouchDown(1, new Vector2(270, 480));
		Host.TouchDown(2, new Vector2(370, 480));
		Host.Frame();
		Host.TouchMove(2, new Vector2(x, 480));
		Host.Frame();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Compares within a distance of 0.001 instead of exactly, to allow for float rounding.
		Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", was " + actual);
	}

	static Transform[] Marks(Target target)
	{
		return target.transform.Cast<Transform>().Where(child => child.name == "Mark").ToArray();
	}

	[Fact]
	public void ScanningATargetsCodeLoadsThatTargetInPlaceOfTheOldOneThroughTheFsm()
	{
		var fsm = StartScene();
		var view = new GameObject("QR View");
		var texture = view.AddComponent<UITexture>();
		view.AddComponent<UI_QRTexture>().texture = texture;
		TargetLoader.Load(1);
		Host.Frame();
		var old = Target.Current;
		CameraShows("http://scan.example/targets/2");

		// The QR view shows the scanner's texture from the frame after Begin.
		QRScanner.Begin();
		Host.Frame();
		Assert.NotNull(texture.mainTexture);
		Assert.Same(QRScanner.Texture(), texture.mainTexture);
		Scan();
		Assert.False(QRScanner.IsActive());
		// Once a code is found, the scanner stops and its object is gone from the scene.
		Assert.Null(Object.FindObjectOfType(typeof(QRScanner)));
		Assert.Equal(new[] { "http://scan.example/targets/2" }, found);
		// The found text takes the FSM to Load with target id 2.
		Assert.Equal("Load", fsm.Fsm.ActiveStateName);
		Assert.Equal(2, targetId.Value);

		// Over the next frames no more texts arrive, and the loader puts target 2 in the old
		// target's place. The old one compares equal to null through Unity's check for destroyed
		// objects.
		Host.Frames(3);
		Assert.Single(found);
		Assert.Equal(2, Target.Current.id);
		Assert.NotNull(Target.Current.transform.parent.GetComponent<TargetLoader>());
		Assert.True(old == null);
		Assert.Single(Object.FindObjectsOfType(typeof(Target)));
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void EachReaderFindsNothingOnBlankPaperAndDecodesTheCodeWhenScanningBeginsAgain(RuntimePlatform platform)
	{
		Application.platform = platform;
		StartScene();
		CameraShows(null);
		QRScanner.Begin();
		// On blank paper the scanner stays active after 30 frames and publishes nothing.
		Scan(30);
		Assert.True(QRScanner.IsActive());
		Assert.Empty(found);
		QRScanner.End();
		// End stops the camera texture, and Begin can then start a new scan.
		Assert.False(((WebCamTexture)QRScanner.Texture()).isPlaying);

		CameraShows("http://scan.example/targets/3");
		QRScanner.Begin();
		Scan();
		Assert.False(QRScanner.IsActive());
		Assert.Equal(new[] { "http://scan.example/targets/3" }, found);
	}

	[Theory]
	[InlineData("http://scan.example/targets/9", 9)]
	[InlineData("http://scan.example/other/2", 0)]
	public void ACodeOfAnUnknownTargetOrWithoutTargetsInItsAddressSendsTheInvalidEventAndLoadsNothing(string text, int id)
	{
		var fsm = StartScene();
		// Publishes the text directly, without the camera. An unknown target still sets its id,
		// while an address without targets sets 0; both lead to Unknown.
		QRScanner.Event_QRFound.Publish(text);
		Assert.Equal(id, targetId.Value);
		Assert.Equal("Unknown", fsm.Fsm.ActiveStateName);
		Host.Frame();
		Assert.Null(Target.Current);
	}

	[Fact]
	public void TargetLoaderSwapsOnItsNextUpdateTheLastIdWinsAndAnUnknownIdLeavesNoTarget()
	{
		StartScene();
		TargetLoader.Load(3);
		// Neither load applies at once. On the next update only the last id, 1, is loaded.
		TargetLoader.Load(1);
		Assert.Null(Target.Current);
		Host.Frame();
		var first = Target.Current;
		Assert.Equal(1, first.id);

		// An unknown id removes the current target and loads none in its place.
		TargetLoader.Load(9);
		Host.Frame();
		Assert.Null(Target.Current);
		Assert.True(first == null);
		Assert.Empty(Object.FindObjectsOfType(typeof(Target)));
	}

	[Fact]
	public void HeldTouchesMarkTheLoadedTargetWhileDragAndPinchMoveItWithinItsClamps()
	{
		var database = Program.StartDatabase();
		StartScene();
		var counter = new GameObject("Hole Count");
		// Kept inactive while its components are added, so UI_HoleCountDisplay already has its
		// label when the object becomes active.
		counter.SetActive(false);
		var label = counter.AddComponent<UILabel>();
		counter.AddComponent<UI_HoleCountDisplay>().label = label;
		counter.SetActive(true);
		var reset = new GameObject("Reset Target");
		reset.AddComponent<Action_Target>();
		// The Alert set near the end of the test resets the target through this Reset Target
		// object.
		new GameObject("On Alert").AddComponent<Trigger_Alert>().transform.parent = reset.transform;
		TargetLoader.Load(1);
		Host.Frame();
		var target = Target.Current;

		// Screen (400, 600) is world (80, 120): the screen is 640 x 960 pixels around the camera.
		Hold(1, new Vector2(400, 600), 0.2f);
		// Neither this too-short hold nor the hold made while marking is off leaves a mark, as the
		// single mark checked below shows.
		Hold(1, new Vector2(200, 300), 0.05f);
		MarkManager.MarkingEnabled = false;
		Hold(1, new Vector2(200, 300), 0.2f);
		MarkManager.MarkingEnabled = true;
		Near(new Vector3(80, 120), Marks(target).Single().localPosition);
		var mark = Mark.FindByStage(database, Stage.Selected.id).Single();
		Assert.Equal(new[] { 80f, 120f }, new[] { mark.x, mark.y });
		var session = Session.Find(database, Stage.Find(database, mark.stage).session);
		Assert.Equal(1, session.target);
		Assert.Equal("Default", Profile.Find(database, session.profile).name);
		Assert.Equal("1", HoleManager.DisplayCount.value);
		Assert.Equal("1", label.text);

		// Fingers 100 apart moving to 150 apart zoom by 1.5 around their centre, world (25, 0).
		Pinch(420);
		Near(Vector3.one * 1.5f, target.transform.localScale);
		// Scaling by 1.5 about world x 25 moves the target's origin to 25 - 1.5 × 25 = -12.5.
		Near(new Vector3(-12.5f, 0), target.transform.localPosition);
		Host.TouchUp(1);
		Host.TouchUp(2);
		Host.Frame();

		// At scale 1.5 of 1..3 a pan reaches a quarter of panMax (300, 450).
		Host.TouchDown(1, new Vector2(320, 480));
		Host.Frames(5);
		Host.TouchMove(1, new Vector2(1320, 1480));
		Host.Frames(5);
		Host.TouchUp(1);
		Host.Frame();
		// Scale 1.5 lies (1.5 - 1) / (3 - 1) = 0.25 of the way from the lowest to the highest
		// scale.
		Near(new Vector3(75, 112.5f), target.transform.localPosition);
		Assert.Single(Marks(target));

		Hold(1, new Vector2(400, 600), 0.2f);
		// World (80, 120) taken relative to the target at (75, 112.5) and scale 1.5 is local ((80
		// - 75) / 1.5, (120 - 112.5) / 1.5).
		Near(new Vector3(5 / 1.5f, 7.5f / 1.5f), Marks(target)[1].localPosition);
		Assert.Equal(2, Mark.FindByStage(database, Stage.Selected.id).Count);
		Assert.Equal("2", label.text);

		// An Alert named Reset puts the target back at the origin and unit scale.
		Alert.Curret = new Alert("Reset", "Put the target back");
		Near(Vector3.zero, target.transform.localPosition);
		Near(Vector3.one, target.transform.localScale);
	}

	[Fact]
	public void PinchingStaysWithinTheScaleClampsAndTheSecondFingerPansWhenTheFirstLifts()
	{
		StartScene();
		TargetLoader.Load(1);
		Host.Frame();
		var target = Target.Current;
		// 100 apart growing to 1100 apart would zoom 11 times, but the scale stops at 3.
		Pinch(1370);
		Near(Vector3.one * 3, target.transform.localScale);
		Host.TouchMove(2, new Vector2(280, 480));
		Host.Frame();
		// Moving the finger back to 10 apart would shrink below 1, so the scale stops at 1 and the
		// target returns to the origin.
		Near(Vector3.one, target.transform.localScale);
		Near(Vector3.zero, target.transform.localPosition);

		Host.TouchMove(2, new Vector2(1370, 480));
		Host.Frame();
		Host.TouchUp(1);
		Host.Frame();
		// With the first finger lifted, the second finger pans, and the very large move stops at
		// the negative pan limits.
		Host.TouchMove(2, new Vector2(-2000, -2000));
		Host.Frame();
		Assert.Equal(Target.TouchMode.Pan, target.touchMode);
		Near(new Vector3(-300, -450), target.transform.localPosition);
	}

	[Fact]
	public void ATargetLoadedInPlaceOfAnotherTakesTheMarks()
	{
		var database = Program.StartDatabase();
		StartScene();
		TargetLoader.Load(1);
		Host.Frame();
		TargetLoader.Load(2);
		Host.Frame();
		Hold(1, new Vector2(400, 600), 0.2f);
		Assert.Single(Marks(Target.Current));
		// After the swap, the hold marks the newly loaded target, and the mark is stored under the
		// default stage with a count of one.
		Assert.Single(Mark.FindByStage(database, Stage.GetDefault().id));
		Assert.Equal("1", HoleManager.DisplayCount.value);
	}
}
