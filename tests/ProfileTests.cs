/*
 * Drives the app's PlayMaker item actions against a fresh database and checks the stored rows.
 * SelectionTest lets each test add FSM states whose actions run when an event of the state's name
 * is sent. A test then sends events in order and reads results back from the Fsm variables it
 * passed in. The actions work on shared static selections such as Profile.Selected,
 * Field.Selected, FieldOption.Selected and ProfileData.Selected, which tests set through actions
 * or directly. The session tests also check the session colour pool, which hands out a fixed
 * palette and takes colours back.
 */
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using JALDATIX.UI.Lists;
using ST.Database;
using ST.UI.Lists;
using UnityEngine;
using Xunit;
using static ST.Database.Session;

/// <summary>Tests that run the app's actions in states of an FSM.</summary>
public abstract class SelectionTest : SceneTest
{
	/// <summary>Adds a state that the event of its own name enters from any state.</summary>
	protected static void State(PlayMakerFSM fsm, string name, params FsmStateAction[] actions)
	{
		fsm.Fsm.AddState(name, actions);
		// Without this global transition, SendEvent would enter the state only from states that
		// declare a transition for that event.
		fsm.Fsm.AddGlobalTransition(name, name);
	}
}

public class ProfileTests : SelectionTest
{
	[Fact]
	public void TheProfileActionsCreateNameSaveFindAndCountProfiles()
	{
		var database = Program.StartDatabase();
		var name = new FsmString("Bob's rifle");
		var read = new FsmString();
		var id = new FsmInt();
		var count = new FsmInt();
		var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		State(fsm, "Idle");
		// Runs in order: a new profile becomes the selection, takes its name from name, is saved,
		// and its stored id is then copied into id.
		State(fsm, "Create", new NewItem { selectableItems = SelectableItems.Profile },
			new SetItemName { text = name, namedOption = NamedItem.Profile },
			new SaveItem { selectableItems = SelectableItems.Profile },
			new GetItemId { itemId = id, selectableItems = SelectableItems.Profile });
		// FindItem with id -1 finds no profile, so the selection is cleared, as the Null assertion
		// below shows. SaveItem then runs with nothing selected.
		State(fsm, "Unselect", new FindItem { itemId = new FsmInt { Value = -1 }, selectableItems = SelectableItems.Profile },
			new SaveItem { selectableItems = SelectableItems.Profile });
		State(fsm, "Find", new FindItem { itemId = id, selectableItems = SelectableItems.Profile },
			new GetItemName { text = read, namedOption = NamedItem.Profile },
			new GetProfilesCount { count = count });
		Host.Frame();

		fsm.SendEvent("Create");
		// Kept because the second Create overwrites id.
		int first = id.Value;
		// SetItemName reads the FsmString each time the state is entered, so the second profile
		// gets the new name.
		name.Value = "Ann";
		fsm.SendEvent("Create");
		fsm.SendEvent("Unselect");
		Assert.Null(Profile.Selected);
		id.Value = first;
		fsm.SendEvent("Find");

		Assert.Equal("Bob's rifle", read.Value);
		// A count of 2 shows that the save in Unselect, made with nothing selected, added no
		// profile.
		Assert.Equal(2, count.Value);
		// FindAll lists profiles in the order they were saved.
		Assert.Equal(new[] { "Bob's rifle", "Ann" }, Profile.FindAll(database).Select(p => p.name));
	}

	[Fact]
	public void GetDefaultKeepsTheSelectionElsePicksTheFirstProfileElseMakesOne()
	{
		var database = Program.StartDatabase();
		// With no stored profiles, GetDefault makes one named Default and saves it.
		var made = Profile.GetDefault();
		Assert.Equal("Default", Assert.Single(Profile.FindAll(database)).name);

		new Profile { name = "Second" }.Save(database);
		// With no selection, GetDefault picks the first stored profile, the one made above, and
		// not the later Second.
		Profile.Selected = null;
		Assert.Equal(made.id, Profile.GetDefault().id);
		var second = Profile.FindAll(database)[1];
		Profile.Selected = second;
		// An existing selection is returned as the same object, not reloaded.
		Assert.Same(second, Profile.GetDefault());
		// None of the GetDefault calls after the first stored another profile.
		Assert.Equal(2, Profile.FindAll(database).Count);
	}
}

public class WeaponAttributeTests : SelectionTest
{
	[Fact]
	public void TheFieldListSelectsAFieldOnAClickKeepsOneChosenOptionForItTakesACustomOptionAndReloads()
	{
		var database = Program.StartDatabase();
		var prefab = Host.Prefab("Item");
		var prefabItem = prefab.AddComponent<ListItem>();
		prefabItem.label = prefab.AddComponent<UILabel>();
		prefab.AddComponent<SelectItemListener>();
		var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		var list = new GameObject("Fields").AddComponent<FieldList>();
		list.grid = new GameObject("Grid").AddComponent<UIGrid>();
		list.grid.transform.parent = list.transform;
		list.itemPrefab = prefabItem;
		// SelectListSelected passes a click on a row to this FSM. The assertions after the click
		// show it entering ListItemSelected.
		list.gameObject.AddComponent<SelectListSelected>().fsm = fsm;

		var fieldName = new FsmString();
		var option = new FsmInt();
		var custom = new FsmString("Bob's \"own\"");
		State(fsm, "Profile", new NewItem { selectableItems = SelectableItems.Profile }, new SaveItem { selectableItems = SelectableItems.Profile });
		State(fsm, "ListItemSelected", new GetItemName { text = fieldName, namedOption = NamedItem.Field });
		State(fsm, "Choose", new FindItem { itemId = option, selectableItems = SelectableItems.Option },
			new NewItem { selectableItems = SelectableItems.ProfileData }, new SaveItem { selectableItems = SelectableItems.ProfileData });
		State(fsm, "Custom", new NewItem { selectableItems = SelectableItems.Option },
			new SetItemName { text = custom, namedOption = NamedItem.Option }, new SaveItem { selectableItems = SelectableItems.Option });
		State(fsm, "Reload", new ReloadList { gameObject = new FsmOwnerDefault { GameObject = list.gameObject } });
		Host.Frame();

		var items = list.grid.transform.Cast<Transform>().Select(t => t.GetComponent<ListItem>()).ToList();
		// The list makes one row per stored field: five at start, each labelled with the field's
		// name.
		Assert.Equal(new[] { "Weapon Name", "Type", "Sights", "Caliber", "Magazine Size" }, items.Select(i => i.label.text));
		// Rows are laid out 200 apart on x, starting at 0.
		Assert.Equal(new[] { 0f, 200f, 400f, 600f, 800f }, items.Select(i => i.transform.localPosition.x));

		// Clicking the second row selects the Type field, and GetItemName in ListItemSelected
		// copies its name into fieldName.
		items[1].SendMessage("OnClick", null);
		Assert.Equal("Type", Field.Selected.name);
		Assert.Equal("ListItemSelected", fsm.Fsm.ActiveStateName);
		Assert.Equal("Type", fieldName.Value);

		var options = Field.Selected.GetOptions(database);
		option.Value = options[0].id;
		fsm.SendEvent("Choose");
		option.Value = options[3].id;
		// The second choice for the same field of the same profile replaces the first, so only one
		// row remains and it holds option 3.
		fsm.SendEvent("Choose");
		var row = Assert.Single(Profile.Selected.GetData(database));
		Assert.Equal(new[] { Field.Selected.id, options[3].id }, new[] { row.field, row.option });
		Assert.Equal(options[3].id, Assert.Single(ProfileData.FindByField(database, Field.Selected.id)).option);
		Assert.Equal(Profile.Selected.id, Assert.Single(ProfileData.FindByOption(database, options[3].id)).profile);

		// Custom makes a new option named from custom under the selected field and saves it. It is
		// found last among that field's options.
		fsm.SendEvent("Custom");
		Assert.Equal(custom.Value, FieldOption.FindByField(database, Field.Selected.id).Last().name);

		new Field { name = "Barrel" }.Save(database);
		// ReloadList rebuilds the grid from the database, so the field saved just above shows as a
		// sixth row, placed last.
		fsm.SendEvent("Reload");
		var rows = list.grid.transform.Cast<Transform>().ToArray();
		Assert.Equal(6, rows.Length);
		Assert.Equal("Barrel", rows[5].GetComponent<ListItem>().label.text);
	}

	[Fact]
	public void SaveItemProfileDataNeedsEverySelectionAndReplacesOnlyTheSameFieldOfTheSameProfile()
	{
		var database = Program.StartDatabase();
		var fields = Field.FindAll(database);
		var save = new SaveItem { selectableItems = SelectableItems.ProfileData };
		var mine = Profile.GetDefault();
		var theirs = new Profile { name = "Theirs" };
		theirs.Save(database);
		// Sets all three selections and runs NewItem, which leaves a ProfileData selected for the
		// next save.
		void Select(Profile profile, int field, int option)
		{
			Profile.Selected = profile;
			Field.Selected = fields[field];
			FieldOption.Selected = fields[field].GetOptions(database)[option];
			new NewItem { selectableItems = SelectableItems.ProfileData }.OnEnter();
		}

		Select(mine, 1, 0);
		// Stores field 1 with option 0 for mine.
		save.OnEnter();
		// Each pass clears one of the four selections before saving. Since field 1 still holds
		// option 0 at the end, none of the option-5 saves replaced it.
		foreach (System.Action unselect in new System.Action[] { () => Profile.Selected = null,
			() => Field.Selected = null, () => FieldOption.Selected = null, () => ProfileData.Selected = null })
		{
			Select(mine, 1, 5);
			unselect();
			save.OnEnter();
		}
		Select(mine, 2, 1);
		// A different field of the same profile adds a second row instead of replacing the first.
		save.OnEnter();
		Select(theirs, 1, 2);
		// The same field for another profile adds a row of that profile's own and leaves mine's
		// row alone.
		save.OnEnter();

		// mine keeps exactly two rows, in save order: field 1 with option 0, then field 2 with
		// option 1.
		Assert.Equal(new[] { fields[1].GetOptions(database)[0].id, fields[2].GetOptions(database)[1].id }, mine.GetData(database).Select(d => d.option));
		Assert.Equal(fields[1].GetOptions(database)[2].id, Assert.Single(theirs.GetData(database)).option);
	}
}

public class SessionTests : SelectionTest
{
	[Fact]
	public void TheDefaultSessionKeepsItsNotesAndSessionsStagesAndMarksAreFoundByTheirOwners()
	{
		var database = Program.StartDatabase();
		Program.StartScene(new FsmString(), new FsmInt());
		Reinitialize(typeof(Targets));
		var label = new GameObject("Notes").AddComponent<UILabel>();
		// UI_NotesDisplay writes the selected session's notes into this label, as the assertion
		// after the first frame shows.
		label.gameObject.AddComponent<UI_NotesDisplay>().label = label;

		var notes = new FsmString("Bob's range, 25 m");
		var read = new FsmString();
		var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
		// Sets the selected session's notes, saves them and reads them back through GetItemName.
		State(fsm, "Notes", new SetItemName { text = notes, namedOption = NamedItem.Session },
			new SaveItem { selectableItems = SelectableItems.Session }, new GetItemName { text = read, namedOption = NamedItem.Session });
		State(fsm, "Load", new LoadTarget { targetId = new FsmInt { Value = 2 } });
		State(fsm, "New session", new NewItem { selectableItems = SelectableItems.Session }, new SaveItem { selectableItems = SelectableItems.Session });
		Host.Frame();

		Assert.Equal(notes.Value, read.Value);
		Assert.Equal(notes.Value, label.text);
		var first = Session.Selected;
		Assert.Equal(notes.Value, Session.Find(database, first.id).notes);
		var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		// Mark.Create runs under a culture that writes decimals with a comma. The later check that
		// x reads back as 3.5 shows the value survives storage. The finally block puts back the
		// thread's culture so later code is unaffected.
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try { Mark.Create(new Vector2(3.5f, 4)); }
		finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }

		// Loads target 2 and lets a frame pass before the new session is made, so the new session
		// records target 2 while the first keeps target 0.
		fsm.SendEvent("Load");
		Host.Frame();
		fsm.SendEvent("New session");
		var second = Session.Selected;

		int profile = Profile.GetDefault().id;
		// FindByProfile lists the newest session first.
		Assert.Equal(new[] { second.id, first.id }, Session.FindByProfile(database, profile).Select(s => s.id));
		Assert.Equal(second.id, Assert.Single(Session.FindByTarget(database, 2)).id);
		Assert.Equal(first.id, Assert.Single(Session.FindByTarget(database, 0)).id);
		// The mark made above created the first session's only stage; the new session has none.
		var stage = Assert.Single(first.GetStages(database));
		Assert.Empty(second.GetStages(database));
		var mark = Assert.Single(stage.GetMarks(database));
		Assert.Equal(new[] { 3.5f, 4f }, new[] { mark.x, mark.y });
		// Following the mark to its stage and on to its session leads back to the first session.
		Assert.Equal(first.id, mark.GetStage(database).GetSession(database).id);
	}

	[Fact]
	public void TheFiveSessionColoursAreHandedOutOnceEachAndTakenBack()
	{
		var five = new[] { Color.cyan, Color.magenta, Color.green, Color.blue, Color.red };
		var sessions = Enumerable.Range(1, 6).Select(i => new Session { id = i }).ToList();
		// The first five sessions get the palette colours in order; the sixth gets null because
		// the palette is used up.
		var reserved = sessions.Select(SessionColor.Reserve).ToList();
		Assert.Equal(five, reserved.Take(5).Select(c => c.color));
		Assert.Null(reserved[5]);
		Assert.Null(SessionColor.Reserve(null));
		// Return matches by id, since a new Session with id 2 gives back the entry reserved for
		// sessions[1]. A second Return for that id finds nothing.
		Assert.Same(reserved[1], SessionColor.Return(new Session { id = 2 }));
		Assert.Null(SessionColor.Return(new Session { id = 2 }));
		// The colour just taken back is the one the next reservation gets.
		Assert.Equal(Color.magenta, SessionColor.Reserve(sessions[5]).color);
		SessionColor.Reset();
		Assert.Empty(SessionColor.Current);
		Assert.Equal(Color.cyan, SessionColor.Reserve(sessions[0]).color);

		// These are the static colour methods of Session. Once the five palette colours are taken,
		// ColorRetrieve gives white.
		Assert.Equal(five.Concat(new[] { Color.white }), Enumerable.Range(0, 6).Select(i => ColorRetrieve()));
		ColorReturn(Color.green);
		ColorReturn(Color.green);
		ColorReturn(Color.white);
		// Green returned twice and white returned once leave only one green to take, so
		// ColorsAvailable is false right after.
		Assert.Equal(Color.green, ColorRetrieve());
		Assert.False(ColorsAvailable());
		ColorReset();
		// ColorReset makes all five palette colours available again, in their first order.
		Assert.Equal(five, Enumerable.Range(0, 5).Select(i => ColorRetrieve()));
	}
}
