using System.Linq;
using ST.Database;
using UnityEngine;
using Xunit;

public class StartAndDatabaseTests : SceneTest
{
	[Fact]
	public void AFirstStartSeedsTheFieldsAndASecondStartSeedsNothingMore()
	{
		var database = StartDatabase();
		var fields = Field.FindAll(database);
		Assert.Equal(new[] { "Weapon Name", "Type", "Sights", "Caliber", "Magazine Size" }, fields.Select(f => f.name));
		Assert.Equal(new[] { 1, 11, 4, 29, 0 }, fields.Select(f => f.GetOptions(database).Count));

		Host.Reset();
		Reinitialize();
		database = StartDatabase();
		Assert.Equal(5, Field.FindAll(database).Count);
		Assert.Equal(1, PlayerPrefs.GetInt("DBVersion"));
	}
}
