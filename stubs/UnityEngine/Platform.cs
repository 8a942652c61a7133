// Stand-in for the game engine's components and platform classes (UnityEngine 3.x): renderer, collider,
// camera, sound, textures, file loading, keyboard, assets, preferences, screen, time and log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	/// <summary>Orthographic maths over the screen; rendering is the renderer's part and draws nothing.</summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic = true;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get { return Engine.objects.Where(Engine.Live).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float UnitsPerPixel { get { return orthographicSize / (Screen.height / 2f); } }

		/// <summary>
		/// The maths here is always orthographic and ignores the camera's rotation, whatever
		/// orthographic holds. Unity projects with perspective when orthographic is false and takes
		/// the camera's rotation into account.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
		public void Render() { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Only prints the clip's name and plays no sound, unlike Unity's PlayOneShot.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + (clip == null ? "" : clip.name)); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public enum TextureFormat { ARGB32 }

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// ReadPixels and Apply do nothing, so the texture's pixels never change. Unity copies from
		/// the active render target and uploads the result.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
	}

	public sealed class RenderTexture : Texture
	{
		public static RenderTexture active;
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture { width = width, height = height }; }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	/// <summary>Reads a file:// URL at once.</summary>
	public sealed class WWW : IDisposable
	{
		readonly byte[] bytes;
		public string error { get; private set; }

		public WWW(string url)
		{
			try { bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
			catch (Exception e) { error = e.Message; }
		}

		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (bytes == null) return;
			using (SKBitmap image = SKBitmap.Decode(bytes))
			{
				if (image == null) return;
				// Only the image size reaches the texture; Unity also loads the decoded pixels
				// into it.
				texture.width = image.Width;
				texture.height = image.Height;
			}
		}

		public void Dispose() { }
	}

	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	public sealed class WebCamTexture : Texture
	{
		/// <summary>One camera unless the host set Engine.HasCamera to false.</summary>
		public static WebCamDevice[] devices
		{
			get { return Engine.HasCamera ? new[] { new WebCamDevice { name = "Camera" } } : new WebCamDevice[0]; }
		}
	}

	public enum TouchScreenKeyboardType { Default }

	public sealed class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight;
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection)
		{
			return current = new TouchScreenKeyboard { text = text ?? "" };
		}
	}

	public static class Resources
	{
		internal static readonly SortedDictionary<string, Object> assets = new SortedDictionary<string, Object>(StringComparer.Ordinal);

		/// <summary>Host side: imports an asset. It and its children get no messages and outlive LoadLevel.</summary>
		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject go)
			{
				foreach (Transform t in go.transform.Tree())
				{
					t.gameObject.asset = true;
					Engine.objects.Remove(t.gameObject);
				}
			}
		}

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			return assets.Where(a => a.Key.StartsWith(path + "/") && type.IsInstanceOfType(a.Value)).Select(a => a.Value).ToArray();
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Engine.DataPath; } }
		public static string temporaryCachePath { get { return Engine.CachePath; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	/// <summary>Kept in a file under persistentDataPath, so the next start sees them.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int at = line.LastIndexOf('=');
					values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
		public static bool autorotateToPortrait { get; set; } = true;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// A fixed 1/60 second per Step, unlike Unity, where deltaTime is the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
