// Stand-in for the ImageDimensions helper: an image file's width and height, read by SkiaSharp.
using SkiaSharp;
using UnityEngine;

namespace ImageDimensions
{
	public static class ImageHelper
	{
		public static Vector2 GetDimensions(string path)
		{
			using (SKCodec codec = SKCodec.Create(path))
			{
				return new Vector2(codec.Info.Width, codec.Info.Height);
			}
		}
	}
}
