/*
 * Checks the NGUI interface parts and the PlayMaker glue between them: buttons and key bindings,
 * labels and monitor labels, the static dialog, list and collection events, platform switches,
 * panel stretching, localization and small FSM actions. Most tests build the objects by hand and
 * drive input and frames through Host. They then read back label text, FSM states and the events
 * each FSM received. The input focus flag is static, so Dispose clears it for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using JALDATIX.Platforms;
using JALDATIX.Playmaker;
using JALDATIX.UI.Lists;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class InterfaceTests : SceneTest
{
	/// <summary>
	/// Overrides the refresh hook so the test can see that the label refreshes through its widget.
	/// </summary>
	class ReloadedLabel : JALDATIX.UI.Label { protected override void OnRefresh() { text = "reloaded"; } }

	/// <summary>
	/// Exposes the protected text value so the test can write and read it.
	/// </summary>
	class TextOf : NGUI_Text { public string Value { get { return textValue; } set { textValue = value; } } }

	class Messages : MonoBehaviour
	{
		/// <summary>
		/// Records the press and click messages sent to its object, in order.
		/// </summary>
		public readonly List<string> got = new List<string>();
		void OnPress(bool down) { got.Add(down ? "press" : "release"); }
		void OnClick() { got.Add("click"); }
	}

	public override void Dispose()
	{
		UICamera.inputHasFocus = false;
		base.Dispose();
	}

	/// <summary>A monitor label whose label is set before its Awake, as the scene sets it.</summary>
	static T Monitor<T>(string name, bool refreshOnAwake = true) where T : UI_TextMonitor
	{
		var go = new GameObject(name);
		go.SetActive(false);
		var monitor = go.AddComponent<T>();
		monitor.label = go.AddComponent<UILabel>();
		// With refreshOnAwake false the label stays empty until the first change.
		monitor.refreshOnAwake = refreshOnAwake;
		go.SetActive(true);
		return monitor;
	}

	static PlayMakerFSM Fsm(string name) { return new GameObject(name).AddComponent<PlayMakerFSM>(); }

	[Fact]
	public void AKeyBoundButtonAsksThroughTheFsmAndTheDialogShowsItsMessageUntilItIsConfirmed()
	{
		var dialog = Monitor<UI_Dialog>("Dialog Label");
		var title = new GameObject("Title").AddComponent<UILabel>();
		var fsm = Fsm("Profiles");
		fsm.Fsm.AddState("Idle");
		// Entering Asking writes "Delete" into the title, which shows that the transition ran.
		fsm.Fsm.AddState("Asking", new SetLabelText { gameObject = new FsmOwnerDefault { GameObject = title.gameObject }, text = "Delete" });
		fsm.Fsm.AddState("Shown");
		fsm.Fsm.AddState("Deleted");
		fsm.Fsm.AddTransition("Idle", "btnDelete", "Asking");
		fsm.Fsm.AddTransition("Asking", "DialogShow", "Shown");
		fsm.Fsm.AddTransition("Shown", "DialogConfirm", "Deleted");
		fsm.Fsm.AddTransition("Shown", "DialogCancel", "Idle");
		var button = new GameObject("Delete Button");
		button.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
		button.AddComponent<NGUI_FSM_Button>().eventName = "btnDelete";
		Host.Frame();

		// The key goes down on one frame and up on a later one, so the binding presses and clicks
		// the button, which sends btnDelete.
		Host.KeyDown(KeyCode.Return);
		Host.Frame();
		Host.KeyUp(KeyCode.Return);
		Host.Frame();
		// Show broadcasts DialogShow, moving the FSM from Asking to Shown, and the dialog label
		// takes the message set before it.
		UI_Dialog.Message = "Delete this profile?";
		UI_Dialog.Show();
		Assert.Equal(new[] { "Delete", "Delete this profile?", "Shown" }, new[] { title.text, dialog.label.text, fsm.Fsm.ActiveStateName });
		UI_Dialog.Confirm();
		Assert.Equal("Deleted", fsm.Fsm.ActiveStateName);
	}

	[Fact]
	public void MonitorLabelsShowTheirDataOnAwakeAndOnEachChangeUntilTheyAreDestroyed()
	{
		UI_Dialog.Message = "Ready";
		HoleManager.DisplayCount.Add();
		var dialog = Monitor<UI_Dialog>("Dialog");
		var holes = Monitor<UI_HoleCountDisplay>("Holes");
		var quiet = Monitor<UI_Dialog>("Quiet", false);
		Assert.Equal(new[] { "Ready", "1", "" }, new[] { dialog.label.text, holes.label.text, quiet.label.text });

		UI_Dialog.Message = "Aim";
		HoleManager.DisplayCount.Add();
		Assert.Equal(new[] { "Aim", "2", "Aim" }, new[] { dialog.label.text, holes.label.text, quiet.label.text });
		// Setting the same message again does not rewrite the label, so the typed text stays.
		quiet.label.text = "typed";
		UI_Dialog.Message = "Aim";
		Assert.Equal("typed", quiet.label.text);

		// Destroy takes effect at the end of the frame. After it, neither the new message nor the
		// restarted count reaches the destroyed monitors' labels.
		Object.Destroy(dialog);
		Object.Destroy(holes);
		Host.Frame();
		UI_Dialog.Message = "Fire";
		HoleManager.DisplayCount.Restart();
		Assert.Equal(new[] { "Aim", "2", "Fire" }, new[] { dialog.GetComponent<UILabel>().text, holes.GetComponent<UILabel>().text, quiet.label.text });
	}

	[Fact]
	public void TheDialogBroadcastsShowConfirmAndCancelAsTheirOwnEventsToEveryFsm()
	{
		var fsms = new[] { Fsm("Menu"), Fsm("Dialog") };
		UI_Dialog.Show();
		UI_Dialog.Cancel();
		UI_Dialog.Confirm();
		// Every FSM gets all three events in the order they were raised.
		foreach (var fsm in fsms) Assert.Equal(new[] { "DialogShow", "DialogCancel", "DialogConfirm" }, fsm.Fsm.ReceivedEvents);
	}

	[Fact]
	public void LabelActionsWriteAndReadTheirTargetsLabelAndChangeNothingWhenTheTargetHasNone()
	{
		var fsm = Fsm("Title");
		var label = fsm.gameObject.AddComponent<UILabel>();
		// Left empty, the target resolves to the FSM's own object, which holds the label.
		var target = new FsmOwnerDefault();
		var words = new FsmString("Profiles");
		var read = new FsmString();
		fsm.Fsm.AddState("Show", new SetLabelText { gameObject = target, text = words }, new GetLabelText { gameObject = target, text = read });
		// The self transition lets "again" re-enter Show and run both actions once more.
		fsm.Fsm.AddTransition("Show", "again", "Show");
		Host.Frame();
		Assert.Equal(new[] { "Profiles", "Profiles" }, new[] { label.text, read.Value });

		// Pointed at an object without a label, the set action leaves the old text and the get
		// action leaves "kept" in place.
		target.GameObject = new GameObject("No Label");
		words.Value = "lost";
		read.Value = "kept";
		fsm.SendEvent("again");
		Assert.Equal(new[] { "Profiles", "kept" }, new[] { label.text, read.Value });
	}

	[Fact]
	public void LabelsAndDisplaysReadAndWriteThroughTheirWidgetsAsTheFramesRun()
	{
		var reloaded = new GameObject("Reloaded");
		var widget = reloaded.AddComponent<UILabel>();
		reloaded.AddComponent<ReloadedLabel>();
		var bare = new GameObject("Bare").AddComponent<JALDATIX.UI.Label>();
		var named = new GameObject("Name").AddComponent<TextOf>();
		var notes = new GameObject("Notes").AddComponent<UI_NotesDisplay>();
		notes.label = notes.gameObject.AddComponent<UILabel>();
		var slider = new GameObject("Fields").AddComponent<UI_FieldList>();
		// Twelve is set so the test can see the field list bring the value down to 10 on its first
		// frame.
		slider.sliderValue = 12;
		ST.Database.Session.Notes = "Windy";
		Host.Frame();

		Assert.Equal(new[] { "reloaded", "", "Windy" }, new[] { widget.text, bare.text, notes.label.text });
		Assert.Equal(10, slider.sliderValue);
		// A label with no widget behind it reads empty and drops whatever is written to it.
		bare.text = "ignored";
		named.Value = "Rifle";
		Assert.Equal(new[] { "", "" }, new[] { bare.text, named.Value });
	}

	[Fact]
	public void EventComponentsSendTheirEventToTheirFsmOrElseToEveryFsm()
	{
		var one = Fsm("One");
		var other = Fsm("Other");
		// This component has its FSM set and sends only to it; the list, button and event
		// components below have none and broadcast to every FSM.
		var input = new GameObject("Input").AddComponent<InputSubmitted>();
		input.fsm = one;
		input.SendMessage("OnSubmit", null);
		new GameObject("List").AddComponent<SelectListSelected>().SendMessage("Select", new GameObject("Item").AddComponent<SelectItem>());
		var next = new GameObject("Next").AddComponent<NGUI_FSM_Button>();
		next.eventName = "btnNext";
		next.SendMessage("OnClick", null);
		// A button without an event name sends nothing.
		new GameObject("Silent").AddComponent<NGUI_FSM_Button>().SendMessage("OnClick", null);
		// With nothing set, the component's event is named "Event".
		new GameObject("Event").AddComponent<PlaymakerEvent>().Trigger();
		Assert.Equal(new[] { "InputSubmitted", "ListItemSelected", "btnNext", "Event" }, one.Fsm.ReceivedEvents);
		Assert.Equal(new[] { "ListItemSelected", "btnNext", "Event" }, other.Fsm.ReceivedEvents);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, true, false)]
	[InlineData(RuntimePlatform.IPhonePlayer, false, true)]
	public void PlatformPartsWorkOnlyOnTheirPlatforms(RuntimePlatform platform, bool backSent, bool iOSShown)
	{
		// Releasing Escape sends btnBack only on Android. iOSActive keeps its object active only
		// on iPhone, and the inverted one does the opposite.
		Application.platform = platform;
		var menu = Fsm("Menu");
		new GameObject("Back").AddComponent<AndroidBackEvent>().fsm = menu;
		var iOS = new GameObject("iOS").AddComponent<iOSActive>();
		var other = new GameObject("Other").AddComponent<iOSActive>();
		other.invert = true;
		Host.KeyUp(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(backSent ? new[] { "btnBack" } : new string[0], menu.Fsm.ReceivedEvents);
		Assert.Equal(new[] { iOSShown, !iOSShown }, new[] { iOS.gameObject.activeSelf, other.gameObject.activeSelf });
	}

	[Fact]
	public void AKeyBindingPressesAndClicksItsButtonUnlessAnInputHasTheFocus()
	{
		var panel = new GameObject("Panel");
		var button = new GameObject("Close");
		button.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
		var activate = button.AddComponent<UIButtonActivate>();
		activate.target = panel;
		activate.state = false;
		var got = button.AddComponent<Messages>().got;
		// Key down then key up over two frames give press, release and click, and the
		// UIButtonActivate on the same object sets the panel inactive.
		Host.KeyDown(KeyCode.Return);
		Host.Frame();
		Host.KeyUp(KeyCode.Return);
		Host.Frame();
		// While an input has focus the key is ignored, so nothing more is recorded.
		UICamera.inputHasFocus = true;
		Host.KeyDown(KeyCode.Return);
		Host.KeyUp(KeyCode.Return);
		Host.Frame();
		Assert.Equal(new[] { "press", "release", "click" }, got);
		Assert.False(panel.activeSelf);
		// The activate sets the state it holds, false, rather than toggling, so a second click
		// leaves the panel inactive.
		button.SendMessage("OnClick", null);
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void ADisabledButtonTintsItsWidgetToTheDisabledColourOverFramesAndIgnoresPresses()
	{
		var sprite = new GameObject("Background").AddComponent<UISprite>();
		var button = new GameObject("Button");
		button.AddComponent<BoxCollider>();
		var script = button.AddComponent<UIButton>();
		script.tweenTarget = sprite.gameObject;
		// Pressed is black so that a press that got through would show on the sprite.
		script.pressed = Color.black;
		Host.Frame();

		script.isEnabled = false;
		Host.Frames(10);
		Assert.Equal(script.disabledColor, sprite.color);
		// The press is ignored while the button is disabled, so the colour stays.
		button.SendMessage("OnPress", true);
		Host.Frames(10);
		Assert.Equal(script.disabledColor, sprite.color);
		script.isEnabled = true;
		Host.Frames(10);
		// Once re-enabled, the tint returns to white over the frames.
		Assert.Equal(Color.white, sprite.color);
	}

	[Fact]
	public void LanguageSelectionListsTheLanguagesAndSwitchesToTheSelectedOne()
	{
		// The null entry is left out of the popup's items.
		new GameObject("Localization").AddComponent<Localization>().languages = new[] { new TextAsset { name = "English" }, null, new TextAsset { name = "Deutsch" } };
		// Adding LanguageSelection also gives the object the UIPopupList read back here.
		var list = new GameObject("Languages").AddComponent<LanguageSelection>().GetComponent<UIPopupList>();
		Host.Frame();
		Assert.Equal(new[] { "English", "Deutsch" }, list.items);
		list.selection = "Deutsch";
		Assert.Equal("Deutsch", Localization.instance.currentLanguage);
	}

	[Theory]
	[InlineData(UIPanelStretch.Style.None, 10, 20)]
	[InlineData(UIPanelStretch.Style.Horizontal, 160, 20)]
	[InlineData(UIPanelStretch.Style.Vertical, 10, 120)]
	[InlineData(UIPanelStretch.Style.Both, 160, 120)]
	[InlineData(UIPanelStretch.Style.BasedOnHeight, 240, 120)]
	public void AStretchedPanelSizesItsClipRangeToTheCameraInItsRootsHeightByItsStyle(UIPanelStretch.Style style, float width, float height)
	{
		// The root's manual height makes the UI 480 tall and 640 × 480 / 960 = 320 wide. With
		// relativeSize 0.5 by 0.25, Horizontal sets the width to 160 and Vertical the height to
		// 120. BasedOnHeight takes the width from the height as well: 480 × 0.5 = 240. The centre
		// 5, 6 is kept, and None leaves 10 by 20.
		Screen.width = 640;
		Screen.height = 960;
		new GameObject("UI Camera").AddComponent<Camera>();
		var root = new GameObject("Root").AddComponent<UIRoot>();
		root.automatic = false;
		root.manualHeight = 480;
		var panel = new GameObject("Panel").AddComponent<UIPanel>();
		panel.transform.parent = root.transform;
		panel.clipRange = new Vector4(5, 6, 10, 20);
		var stretch = panel.gameObject.AddComponent<UIPanelStretch>();
		stretch.style = style;
		stretch.relativeSize = new Vector2(0.5f, 0.25f);
		Host.Frame();
		Assert.Equal(new Vector4(5, 6, width, height), panel.clipRange);
	}

	[Fact]
	public void ACollectionBuildsNumberedSlotsUnderItsGridAndForwardsTheClickedSlotsIndex()
	{
		var collection = new GameObject("Collection").AddComponent<UI_Collection>();
		collection.prefab = Host.Prefab("Slot").AddComponent<UI_Collection_Item>();
		collection.grid = new GameObject("Grid").AddComponent<UIGrid>();
		collection.entryPoint = UI_Collection.EntryPoint.OnStart;
		// With the start entry point, the first frame builds three slots named with a three-digit
		// index and laid 200 apart along x.
		collection._size = 3;
		var clicked = new List<int>();
		collection.onClickEvent.Subscribe((Action<int>)clicked.Add);
		Host.Frame();
		var slots = collection.grid.GetComponentsInChildren<UI_Collection_Item>();
		Assert.Equal(new[] { "Slot 000", "Slot 001", "Slot 002" }, slots.Select(s => s.name));
		Assert.Equal(new[] { 0f, 200f, 400f }, slots.Select(s => s.transform.localPosition.x));

		slots[1].SendMessage("OnClick", null);
		// Shrinking to two stops the third slot's click from reaching the subscriber even before
		// the frame, so only the clicks on slot 1 and then slot 0 are forwarded.
		collection.size = 2;
		slots[2].SendMessage("OnClick", null);
		Host.Frame();
		slots = collection.grid.GetComponentsInChildren<UI_Collection_Item>();
		Assert.Equal(2, slots.Length);
		slots[0].SendMessage("OnClick", null);
		Assert.Equal(new[] { 1, 0 }, clicked);
	}

	[Fact]
	public void TheUrlActionOpensItsAddressAndSkipsAnEmptyOne()
	{
		var fsm = Fsm("Links");
		var empty = new URL { urlString = "" };
		fsm.Fsm.AddState("Help", new URL { urlString = "http://example.com/help" });
		fsm.Fsm.AddState("Nothing", empty);
		fsm.Fsm.AddTransition("Help", "none", "Nothing");
		Host.Frame();
		Assert.Equal("http://example.com/help", Host.openedURL);
		// The recorded address is cleared so the check below shows that the empty address opened
		// nothing.
		Host.openedURL = null;
		fsm.SendEvent("none");
		Assert.Null(Host.openedURL);
	}

	[Fact]
	public void TheDateActionStoresTheDateAndTimeInItsFormat()
	{
		var now = new FSMTest();
		now.Reset();
		now.storeString = new FsmString();
		Fsm("Clock").Fsm.AddState("Now", now);
		Host.Frame();
		// The stored text stops at minutes, so the parsed time can fall up to a minute before now.
		Assert.InRange(DateTime.ParseExact(now.storeString.Value, "MM/dd/yyyy HH:mm", null), DateTime.Now.AddMinutes(-1), DateTime.Now);
	}
}
