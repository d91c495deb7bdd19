/*
 * Starts the game's database and checks how it is seeded, how an upgrade is decided by a version
 * kept in PlayerPrefs, and how records are saved, deleted and found. Two tests reset the host and
 * reinitialize within the test to see what a second start keeps. The last class runs raw and typed
 * queries through the SimpleSQL manager that returns data tables.
 */
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using SimpleSQL;
using ST.Database;
using UnityEngine;
using Xunit;

public class StartAndDatabaseTests : SceneTest
{
	[Fact]
	public void AFirstStartSeedsTheFieldsASecondSeedsNothingMoreAndUnitTestingSavesAndLogsAProfile()
	{
		var database = Program.StartDatabase();
		var fields = Field.FindAll(database);
		Assert.Equal(new[] { "Weapon Name", "Type", "Sights", "Caliber", "Magazine Size" }, fields.Select(f => f.name));
		// The five fields are expected in this order with these option counts, and the second
		// start below must not add to them.
		Assert.Equal(new[] { 1, 11, 4, 29, 0 }, fields.Select(f => f.GetOptions(database).Count));

		// The reset and reinitialize stand for a second start. It seeds no more fields, and the
		// stored DBVersion reads 1.
		Host.Reset();
		Reinitialize();
		database = Program.StartDatabase();
		Assert.Equal(5, Field.FindAll(database).Count);
		Assert.Equal(1, PlayerPrefs.GetInt("DBVersion", 0));

		var logs = new List<string>();
		// The handler is removed in finally, so logging after a failed assertion is not collected
		// into this list.
		Application.LogCallback log = (text, stackTrace, type) => logs.Add(text);
		Application.logMessageReceived += log;
		try
		{
			var placed = new GameObject("Unit Testing");
			placed.SetActive(false);
			placed.AddComponent<UnitTesting>().database = database;
			placed.SetActive(true);
		}
		finally { Application.logMessageReceived -= log; }
		// Activating UnitTesting logs these three lines and leaves a single profile named
		// Default2.
		Assert.Equal(new[] { "Result:1", "Profiles:1", "Profile:Default2" }, logs);
		Assert.Equal("Default2", Assert.Single(Profile.FindAll(database)).name);
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 5)]
	public void TheUpgraderSkipsAVersionAlreadyStoredUnderItsKeyUnlessAlwaysUpgrade(bool alwaysUpgrade, int fieldsSeeded)
	{
		// The version is stored before the upgrader wakes. Without alwaysUpgrade it finds its
		// version already there and seeds nothing; with it, all five fields are seeded. Either way
		// Schema stays 1 and DBVersion is never written.
		PlayerPrefs.SetInt("Schema", 1);
		var database = new GameObject("Database").AddComponent<SimpleSQLManager>();
		database.schema = (TextAsset)Resources.Load("Database/Schema", typeof(TextAsset));
		var placed = new GameObject("Upgrader");
		placed.SetActive(false);
		var upgrader = placed.AddComponent<DatabaseUpgrader>();
		upgrader.database = database;
		upgrader.versionPref = "Schema";
		upgrader.alwaysUpgrade = alwaysUpgrade;
		placed.SetActive(true);

		Assert.Equal(fieldsSeeded, Field.FindAll(database).Count);
		Assert.Equal(1, PlayerPrefs.GetInt("Schema", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("DBVersion", 0));
	}

	[Fact]
	public void SaveInsertsARecordWithoutIdUpdatesOneWithAnIdAndDeleteForgetsTheId()
	{
		var database = Program.StartDatabase();
		var profile = new Profile { name = "First" };
		// Save returns the number of rows it changed and gives a new record its id.
		Assert.Equal(1, profile.Save(database));
		int id = profile.id;
		Assert.True(id > 0);

		profile.name = "Renamed";
		Assert.Equal(1, profile.Save(database));
		Assert.Equal(id, profile.id);
		Assert.Equal("Renamed", Assert.Single(Profile.FindAll(database)).name);

		Assert.Equal(1, profile.Delete(database));
		Assert.Equal(0, profile.id);
		Assert.Empty(Profile.FindAll(database));
		// A second delete changes no row, since the id is already 0.
		Assert.Equal(0, profile.Delete(database));

		// A record with an id is updated, never inserted, even when its row is gone.
		var gone = new Profile { id = id, name = "Gone" };
		Assert.Equal(0, gone.Save(database));
		Assert.Equal(id, gone.id);
		Assert.Empty(Profile.FindAll(database));
	}

	[Fact]
	public void FindAllAndTheProfileCountLeaveOutRowsWithAnIdOfZeroOrBelow()
	{
		var database = Program.StartDatabase();
		foreach (var table in new[] { "profiles", "fields", "sessions" })
			database.Execute("INSERT INTO " + table + " (id) VALUES (?), (?)", 0, -1);
		new Profile { name = "Kept" }.Save(database);
		new Session().Save(database);

		Assert.Equal("Kept", Assert.Single(Profile.FindAll(database)).name);
		Assert.Equal(5, Field.FindAll(database).Count);
		Assert.Single(Session.FindAll(database));
		// The count starts at -1 so the check shows the action wrote it.
		var count = new FsmInt { Value = -1 };
		new GetProfilesCount { count = count }.OnEnter();
		Assert.Equal(1, count.Value);
	}
}

public class SimpleSQLExtrasTests : SceneTest
{
	[Fact]
	public void QueryGivesADataTableAndWeaponRowsMapFromAQuery()
	{
		var database = new GameObject("Database").AddComponent<SimpleSQLManager_WithSystemData>();
		database.Execute("CREATE TABLE Weapon (WeaponID INTEGER PRIMARY KEY, WeaponName TEXT, Damage REAL, Cost REAL, Weight REAL, WeaponTypeID INTEGER, WeaponTypeDescription TEXT)");
		database.Execute("INSERT INTO Weapon VALUES (?, ?, ?, ?, ?, ?, ?)", 7, "Bob's Colt", 12.5, 300, 1.25, 2, "Pistol");
		database.Execute("INSERT INTO Weapon VALUES (?, ?, ?, ?, ?, ?, ?)", 9, "Winchester", 20, 900, 3.5, 3, "Rifle");

		// Both rows pass the Damage filter, 12.5 and 20 being above 10.
		var table = database.Query("SELECT WeaponName, Cost FROM Weapon WHERE Damage > ? ORDER BY WeaponID", 10);
		Assert.Equal(2, table.Rows.Count);
		Assert.Equal("Bob's Colt", table.Rows[0]["WeaponName"]);
		// Convert lets the check hold whatever numeric type the cell carries for the REAL column.
		Assert.Equal(900.0, System.Convert.ToDouble(table.Rows[1]["Cost"]));

		// The typed query fills a Weapon from the row, with the REAL columns arriving as floats.
		var weapon = database.Query<Weapon>("SELECT * FROM Weapon WHERE WeaponID = ?", 7).Single();
		Assert.Equal(new object[] { "Bob's Colt", 12.5f, 300f, 1.25f, 2, "Pistol" },
			new object[] { weapon.WeaponName, weapon.Damage, weapon.Cost, weapon.Weight, weapon.WeaponTypeID, weapon.WeaponTypeDescription });
	}
}
