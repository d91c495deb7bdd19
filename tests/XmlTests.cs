/*
 * Round-trips GameObjects through XML. Each object is written with XmlWithTag inside a Scene root
 * and given a header by XmlWithHeader. The result is saved under the test's own data folder and
 * parsed with XmlDocument. FromXmlNode then applies it to a fresh object, and the tests compare
 * that object field by field with the source.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

public class XmlUtilityTests : SceneTest
{
	/// <summary>Saves the object as a headed XML file and loads it back.</summary>
	XmlDocument Load(GameObject go)
	{
		// SceneTest only names the data folder, so it has to be created before writing.
		Directory.CreateDirectory(dataPath);
		var file = Path.Combine(dataPath, "scene.xml");
		File.WriteAllText(file, ("<Scene>" + go.XmlWithTag("GO") + "</Scene>").XmlWithHeader());
		var document = new XmlDocument();
		document.Load(file);
		return document;
	}

	[Fact]
	public void AGameObjectWithItsTransformAndBoxColliderIsReadBackOntoAnother()
	{
		// The name holds <, > and &, so the round trip only passes if the markup escapes them and
		// reads them back.
		var crate = new GameObject("Crate <A & B>") { layer = 8 };
		crate.transform.localPosition = new Vector3(1.5f, -2f, 3f);
		crate.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
		crate.transform.localScale = new Vector3(2f, 2f, 0.5f);
		var box = crate.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.5f, 0f);
		box.size = new Vector3(1f, 2f, 3f);
		box.material = new PhysicMaterial { name = "Wood & Tin", bounciness = 0.25f, dynamicFriction = 0.5f, staticFriction2 = 0.75f, frictionDirection2 = Vector3.up, bounceCombine = PhysicMaterialCombine.Maximum, frictionCombine = PhysicMaterialCombine.Multiply };

		var copy = new GameObject("Empty");
		copy.FromXmlNode(Load(crate));

		Assert.Equal(new object[] { "Crate <A & B>", 8, true }, new object[] { copy.name, copy.layer, copy.activeSelf });
		Assert.Equal(crate.transform.localPosition, copy.transform.localPosition);
		Assert.Equal(crate.transform.localScale, copy.transform.localScale);
		// Rotation is compared with the engine's == operator rather than Assert.Equal.
		Assert.True(crate.transform.localRotation == copy.transform.localRotation);
		var read = Assert.IsType<BoxCollider>(copy.collider);
		Assert.Equal(new[] { box.center, box.size }, new[] { read.center, read.size });
		var m = read.material;
		// Every PhysicMaterial setting shown, including the combine modes, must survive the round
		// trip.
		Assert.Equal(new object[] { "Wood & Tin", 0.25f, 0.5f, 0.75f, Vector3.up, PhysicMaterialCombine.Maximum, PhysicMaterialCombine.Multiply },
			new object[] { m.name, m.bounciness, m.dynamicFriction, m.staticFriction2, m.frictionDirection2, m.bounceCombine, m.frictionCombine });
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SphereAndCapsuleCollidersAreReadBackWithTheirShape(bool capsule)
	{
		var ball = new GameObject("Ball");
		// The source is deactivated to check that activeSelf is saved and restored as false.
		ball.SetActive(false);
		if (capsule)
		{
			var c = ball.AddComponent<CapsuleCollider>();
			c.center = Vector3.forward;
			c.radius = 0.25f;
			c.height = 3f;
			// Direction 2 is the capsule's z axis.
			c.direction = 2;
		}
		else
		{
			var s = ball.AddComponent<SphereCollider>();
			s.center = Vector3.forward;
			s.radius = 0.25f;
		}

		var copy = new GameObject("Empty");
		copy.FromXmlNode(Load(ball));

		Assert.False(copy.activeSelf);
		if (capsule)
		{
			var c = Assert.IsType<CapsuleCollider>(copy.collider);
			Assert.Equal(new object[] { Vector3.forward, 0.25f, 3f, 2 }, new object[] { c.center, c.radius, c.height, c.direction });
		}
		else
		{
			var s = Assert.IsType<SphereCollider>(copy.collider);
			Assert.Equal(new object[] { Vector3.forward, 0.25f }, new object[] { s.center, s.radius });
		}
		// No material was set on either collider, yet one is expected after reading back.
		Assert.NotNull(copy.collider.material);
	}
}
