// Base of the tests: a fresh app on its own folder, the example's commands played in process, the
// console captured, and lookups of the live objects.
using System;
using System.IO;
using System.Linq;
using SkiaSharp;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so each test gets its own folder and Session. The
/// assembly attribute above runs tests one at a time, because Console.Out and Engine's objects are
/// process-wide.
/// </summary>
public abstract class AppTest : IDisposable
{
	/// <summary>
	/// A new GUID per instance keeps each test's files apart, and Dispose removes the whole tree
	/// recursively.
	/// </summary>
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "idcard-tests", Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected Session App;

	protected AppTest()
	{
		// Console is redirected before the Session is built, so anything printed while the app
		// starts is captured too.
		Console.SetOut(output);
		App = new Session(Dir);
	}

	public void Dispose()
	{
		// The original writer is restored first, so the console comes back even if deleting the
		// folder throws.
		Console.SetOut(console);
		Directory.Delete(Dir, true);
	}

	/// <summary>What the app printed since the last call.</summary>
	protected string Output()
	{
		string text = output.ToString();
		// Clearing the builder makes each call return only the text written since the previous
		// call.
		output.GetStringBuilder().Clear();
		return text;
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands) App.Run(command);
	}

	protected static GameObject[] All(string name)
	{
		// Only active objects with exactly that name count, so hidden objects read as absent.
		// Shown is true when at least one matches.
		return Engine.Objects.Where(g => g.active && g.name == name).ToArray();
	}

	/// <summary>
	/// Single throws when no active object, or more than one, has the name.
	/// </summary>
	protected static GameObject Find(string name) { return All(name).Single(); }
	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected static bool Shown(string name) { return All(name).Length > 0; }

	/// <summary>A blank PNG of that size.</summary>
	protected string Png(string folder, string name, int width, int height)
	{
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, name);
		using (SKBitmap image = new SKBitmap(width, height))
		using (SKData data = Blank(image).Encode(SKEncodedImageFormat.Png, 100))
		{
			File.WriteAllBytes(path, data.ToArray());
		}
		return path;
	}

	static SKBitmap Blank(SKBitmap image)
	{
		image.Erase(SKColors.White);
		return image;
	}

	protected static Vector2 Size(string path)
	{
		// The codec reads the width and height from the encoded file.
		using (SKCodec codec = SKCodec.Create(path)) return new Vector2(codec.Info.Width, codec.Info.Height);
	}

	protected static void Near(float expected, float actual, float tolerance = 0.001f)
	{
		// The check passes when the difference is at most the tolerance. For example, expected
		// 1.16 and actual 1.1605 pass with the default 0.001.
		Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + ", got " + actual);
	}
}
