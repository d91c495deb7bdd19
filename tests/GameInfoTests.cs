/*
 * Checks the game and build information read from XML under the data path and the version strings
 * built from it. It also checks the Trigger_Game and Action_Game pair that acts on the lite or
 * full product and opens the full version's address. Tests that point Application.dataPath
 * elsewhere rely on Dispose to put back the path captured when the class was built.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game.GameInfo;
using static Trigger_Game;

public class GameInfoTests : SceneTest
{
	class Recorded : EventAction
	{
		public int runs;
		protected override void OnExecute() { runs++; }
	}

	/// <summary>
	/// Captured at construction, before any test changes the path.
	/// </summary>
	readonly string shippedData = Application.dataPath;

	public override void Dispose()
	{
		Application.dataPath = shippedData;
		base.Dispose();
	}

	[Fact]
	public void TheLiteBuildsUpgradeButtonOpensTheFullVersionAddressOfItsGameInfo()
	{
		Assert.Equal(new[] { "Full", "General Application", "dv 0.000.000" },
			new[] { Game.GameInformation.productType.ToString(), Game.GameInformation.title, Game.BuildInformation.VersionDisplay() });
		// After the defaults are checked, GameInfo.xml and BuildInfo.xml are written under
		// Resources/Game, the data path is pointed there, and Game is reinitialized to read them.
		string folder = Directory.CreateDirectory(Path.Combine(dataPath, "Resources", "Game")).FullName;
		File.WriteAllText(Path.Combine(folder, "GameInfo.xml"), "<GameInfo><productType>Lite</productType><fullurl>http://example.com/full</fullurl></GameInfo>");
		File.WriteAllText(Path.Combine(folder, "BuildInfo.xml"), "<BuildInfo><major>1</major><minor>2</minor><build>34</build><buildType>Release</buildType></BuildInfo>");
		Application.dataPath = dataPath;
		Reinitialize(typeof(Game));
		// Major 1, minor 2 and build 34 pad minor and build to three digits. A release shows only
		// major and minor after "v", while the bundle version keeps the build.
		Assert.Equal(new[] { "v 1.002", "1.002.034", "1.002" },
			new[] { Game.BuildInformation.VersionDisplay(), Game.BuildInformation.BundleVersion(), Game.BuildInformation.BundleVersionShort() });

		var button = new GameObject("Full Version Button");
		button.AddComponent<Action_Game>();
		var trigger = new GameObject("Lite Trigger").AddComponent<Trigger_Game>();
		trigger.transform.parent = button.transform;
		trigger.triggerType = TriggerType.GameLite;
		// On the first frame the lite trigger runs the button's action, which opens the fullurl
		// read from the file.
		Host.Frame();
		Assert.Equal("http://example.com/full", Host.openedURL);
	}

	[Fact]
	public void AReleaseCandidatesVersionDisplayShowsRcAndTheBuild()
	{
		var build = new Game.BuildInfo { major = 1, minor = 2, build = 34, buildType = Game.BuildInfo.BuildTypes.ReleaseCandidate };
		// A release candidate shows the build as well, unlike a release.
		Assert.Equal("rc 1.002.034", build.VersionDisplay());
	}

	[Theory]
	[InlineData(ProductType.Full, TriggerType.GameFull, false, TriggerStartType.OnStart, 0, 1)]
	[InlineData(ProductType.Lite, TriggerType.GameFull, false, TriggerStartType.OnStart, 0, 0)]
	[InlineData(ProductType.Lite, TriggerType.GameFull, true, TriggerStartType.OnAwake, 1, 1)]
	[InlineData(ProductType.Lite, TriggerType.GameLite, false, TriggerStartType.OnAwake, 1, 1)]
	[InlineData(ProductType.Full, TriggerType.GameLite, false, TriggerStartType.OnAwake, 0, 0)]
	public void AGameTriggerRunsItsParentsActionsOnceForTheMatchingProduct(ProductType product, TriggerType type, bool invert, TriggerStartType start, int runsOnAwake, int runsAfterStart)
	{
		Game.GameInformation.productType = product;
		var parent = new GameObject("Parent");
		parent.SetActive(false);
		var action = parent.AddComponent<Recorded>();
		var child = new GameObject("Trigger");
		child.transform.parent = parent.transform;
		var trigger = child.AddComponent<Trigger_Game>();
		trigger.triggerType = type;
		trigger.invertTrigger = invert;
		trigger.triggerstartType = start;
		// OnAwake triggers run the action as the parent activates, and OnStart ones on the first
		// frame. Each case runs it at most once, and invertTrigger makes GameFull fire for the
		// lite product.
		parent.SetActive(true);
		Assert.Equal(runsOnAwake, action.runs);
		Host.Frame();
		Assert.Equal(runsAfterStart, action.runs);
	}

	[Theory]
	[InlineData(ProductType.Lite, "", null)]
	[InlineData(ProductType.Full, "http://example.com/full", null)]
	public void TheFullVersionActionOpensTheAddressOnlyForTheLiteProductWithOne(ProductType product, string address, string opened)
	{
		Game.GameInformation.productType = product;
		Game.GameInformation.fullurl = address;
		// Neither case opens anything: the lite product has an empty address, and the full product
		// has no upgrade to open.
		new GameObject("Upgrade").AddComponent<Action_Game>().Execute();
		Assert.Equal(opened, Host.openedURL);
	}
}
