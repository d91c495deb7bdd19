// Stand-in for the Unity flavour of ZXing.Net's BarcodeReader, which Qrscanner calls: TryHarder and
// Decode(Color32[], width, height), added to the net48 BarcodeReader as extension members.
using UnityEngine;

namespace ZXing
{
	public static class BarcodeReaderExtensions
	{
		extension(BarcodeReader reader)
		{
			public bool TryHarder
			{
				set { reader.Options.TryHarder = value; }
			}

			/// <summary>
			/// Pixels come bottom-up as GetPixels32 gives them; ZXing reads top-down, so rows are
			/// flipped. Returns null when no code is found.
			/// </summary>
			public Result Decode(Color32[] pixels, int width, int height)
			{
				byte[] rgba = new byte[width * height * 4];
				int index = 0;
				for (int y = height - 1; y >= 0; y--)
				{
					for (int x = 0; x < width; x++)
					{
						Color32 pixel = pixels[y * width + x];
						rgba[index++] = pixel.r;
						rgba[index++] = pixel.g;
						rgba[index++] = pixel.b;
						rgba[index++] = pixel.a;
					}
				}
				return reader.Decode(rgba, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
			}
		}
	}
}
