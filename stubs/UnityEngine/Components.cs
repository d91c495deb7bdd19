// Stand-in for the Unity engine (namespace UnityEngine): the built-in components, assets and
// attributes that the project names. Not the engine: nothing is rendered, simulated or heard;
// each member keeps its value. The camera maps screen points to the world; WebCamTexture shows
// the image file the host names (binary PGM or PPM) as its one device.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int cullingMask = -1;

		/// <summary>The first enabled camera in the scene.</summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }
		public static Camera mainCamera { get { return main; } }
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }

		/// <summary>As an orthographic camera: the screen's height spans twice orthographicSize, centred on the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			return transform.TransformPoint(new Vector3((position.x - Screen.width * 0.5f) * unit, (position.y - Screen.height * 0.5f) * unit, position.z));
		}
	}

	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

	public class PhysicMaterial : Object
	{
		public float bounciness, dynamicFriction, dynamicFriction2, staticFriction, staticFriction2;
		public Vector3 frictionDirection, frictionDirection2;
		public PhysicMaterialCombine bounceCombine, frictionCombine;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public PhysicMaterial material;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
	}

	public class CharacterController : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;

		public void WakeUp() { }
	}

	public class CharacterJoint : Component { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
	}

	public class Light : Behaviour { }
	public class Animation : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>No sound: the clip is only counted, so a host can see that it played.</summary>
		public int playedOneShots;

		public void PlayOneShot(AudioClip clip) { playedOneShots++; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture { }

	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	/// <summary>The camera: its picture is the image file in Host.cameraImage, read when it plays.</summary>
	public class WebCamTexture : Texture
	{
		Color32[] pixels = new Color32[0];
		string deviceName;

		public static WebCamDevice[] devices
		{
			get { return string.IsNullOrEmpty(Host.cameraImage) ? new WebCamDevice[0] : new[] { new WebCamDevice { name = Path.GetFileName(Host.cameraImage) } }; }
		}

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) { this.deviceName = deviceName; }

		public bool isPlaying { get; private set; }
		public int videoRotationAngle { get { return 0; } }

		public void Play()
		{
			if (string.IsNullOrEmpty(Host.cameraImage) || Path.GetFileName(Host.cameraImage) != deviceName)
				throw new InvalidOperationException("No camera device named " + deviceName);
			int w, h;
			pixels = ReadNetpbm(Host.cameraImage, out w, out h);
			width = w;
			height = h;
			isPlaying = true;
		}

		public void Stop() { isPlaying = false; }

		/// <summary>The picture's pixels with rows bottom-up, as Unity gives them.</summary>
		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

		/// <summary>Binary PGM (P5) or PPM (P6) with 8-bit samples.</summary>
		static Color32[] ReadNetpbm(string path, out int width, out int height)
		{
			byte[] data = File.ReadAllBytes(path);
			int at = 0;
			string Token()
			{
				while (at < data.Length && (char.IsWhiteSpace((char)data[at]) || data[at] == '#'))
					if (data[at] == '#') while (at < data.Length && data[at] != '\n') at++; else at++;
				var token = new StringBuilder();
				while (at < data.Length && !char.IsWhiteSpace((char)data[at])) token.Append((char)data[at++]);
				return token.ToString();
			}
			string magic = Token();
			if (magic != "P5" && magic != "P6") throw new InvalidDataException(path + " is not a binary PGM or PPM image");
			width = int.Parse(Token());
			height = int.Parse(Token());
			if (int.Parse(Token()) > 255) throw new InvalidDataException(path + " has 16-bit samples");
			at++;
			int channels = magic == "P5" ? 1 : 3;
			var result = new Color32[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					int i = at + (y * width + x) * channels;
					byte r = data[i], g = data[i + channels / 2], b = data[i + channels - 1];
					result[(height - 1 - y) * width + x] = new Color32(r, g, b, 255);
				}
			return result;
		}
	}

	public enum ScaleMode { ScaleAndCrop }

	[Serializable]
	public class GUIStyle { }

	/// <summary>No drawing: the calls keep the values they were given.</summary>
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			return Mathf.Clamp(value, Mathf.Min(topValue, bottomValue), Mathf.Max(topValue, bottomValue));
		}
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix { set { } }
		public static Color color { set { } }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
