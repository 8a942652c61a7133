// Stand-in for the Android plug-in (EtceteraAndroid, EtceteraAndroidManager, AndroidUtils): it prints
// what the device would show, opens choosers that the host answers, and keeps the gallery in a folder.
using System;
using System.IO;
using SkiaSharp;
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>Host: the device's gallery folder.</summary>
	public static string GalleryPath = "Gallery";
	internal static string chooser, chosenName;

	public static void showProgressDialog(string title, string message) { Console.WriteLine("[progress] " + message); }
	public static void hideProgressDialog() { Console.WriteLine("[progress] closed"); }
	public static void showAlert(string title, string message, string positiveButton) { Console.WriteLine("[alert] " + title + " " + message + " [" + positiveButton + "]"); }
	public static void showWebView(string url) { Console.WriteLine("[web view] " + url); }

	public static void promptForPictureFromAlbum(int desiredWidth, int desiredHeight, string name) { OpenChooser("album", name); }
	public static void promptToTakePhoto(int desiredWidth, int desiredHeight, string name) { OpenChooser("camera", name); }

	static void OpenChooser(string kind, string name)
	{
		chooser = kind;
		chosenName = name;
		Console.WriteLine("[chooser] " + kind);
	}

	public static void saveImageToGallery(string path, string title)
	{
		Directory.CreateDirectory(GalleryPath);
		File.Copy(path, Path.Combine(GalleryPath, title + ".png"), true);
	}

	public static void scaleImageAtPath(string path, float scale)
	{
		SKBitmap scaled;
		using (SKBitmap image = SKBitmap.Decode(path))
		{
			SKImageInfo info = new SKImageInfo(Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
			scaled = image.Resize(info, new SKSamplingOptions(SKFilterMode.Linear));
		}
		using (scaled)
		using (SKData png = scaled.Encode(SKEncodedImageFormat.Png, 100))
		{
			File.WriteAllBytes(path, png.ToArray());
		}
	}
}

public static class EtceteraAndroidManager
{
	public static event Action albumChooserCancelledEvent;
	public static event Action<string, Texture2D> albumChooserSucceededEvent;
	public static event Action photoChooserCancelledEvent;
	public static event Action<string, Texture2D> photoChooserSucceededEvent;
	public static event Action albumChooserPicasaEvent;

	/// <summary>Host: answers the open album (or camera) chooser with the image at file, saved under the name asked for.</summary>
	public static void ChooserSucceeded(bool camera, string file)
	{
		if (EtceteraAndroid.chooser != (camera ? "camera" : "album"))
		{
			Console.WriteLine("[chooser] none open");
			return;
		}
		EtceteraAndroid.chooser = null;
		Directory.CreateDirectory(Application.temporaryCachePath);
		string path = Path.Combine(Application.temporaryCachePath, EtceteraAndroid.chosenName);
		File.Copy(file, path, true);
		Action<string, Texture2D> handler = camera ? photoChooserSucceededEvent : albumChooserSucceededEvent;
		if (handler != null) handler(path, null);
	}

	/// <summary>Host: the album chooser starts fetching a picture from an online album.</summary>
	public static void ChooserFetching()
	{
		if (EtceteraAndroid.chooser != "album") Console.WriteLine("[chooser] none open");
		else if (albumChooserPicasaEvent != null) albumChooserPicasaEvent();
	}

	/// <summary>Host: cancels the open chooser.</summary>
	public static void ChooserCancelled()
	{
		string open = EtceteraAndroid.chooser;
		EtceteraAndroid.chooser = null;
		Action handler = open == "camera" ? photoChooserCancelledEvent : open == "album" ? albumChooserCancelledEvent : null;
		if (handler != null) handler();
	}
}

public static class AndroidUtils
{
	public static bool HasCamera() { return WebCamTexture.devices.Length > 0; }
}
