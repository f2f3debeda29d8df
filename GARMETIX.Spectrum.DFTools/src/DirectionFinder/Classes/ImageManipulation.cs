/*
 * Produces a grayscale copy of a bitmap by drawing it through a GDI+ color matrix, leaving the
 * original unchanged.
 */
using System.Drawing;
using System.Drawing.Imaging;
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
	public static class ImageManipulation
	{
		public static Bitmap MakeGrayscale(Bitmap original)
		{
			// The copy has the source's size and the 32-bit ARGB format that Bitmap(int, int)
			// creates; the caller owns the copy and must dispose it.
			Bitmap newBitmap = new Bitmap(original.Width, original.Height);
			Graphics g = Graphics.FromImage(newBitmap);
			// Rows stand for input R, G, B, A and the constant term. Every output colour channel
			// gets 0.3R + 0.59G + 0.11B, alpha passes through, and the weights sum to 1, so white
			// stays white.
			ColorMatrix colorMatrix = new ColorMatrix(new float[][]
			{
				new float[]
				{
					0.3f,
					0.3f,
					0.3f,
					0f,
					0f
				},
				new float[]
				{
					0.59f,
					0.59f,
					0.59f,
					0f,
					0f
				},
				new float[]
				{
					0.11f,
					0.11f,
					0.11f,
					0f,
					0f
				},
				new float[]
				{
					0f,
					0f,
					0f,
					1f,
					0f
				},
				new float[]
				{
					0f,
					0f,
					0f,
					0f,
					1f
				}
			});
			ImageAttributes attributes = new ImageAttributes();
			attributes.SetColorMatrix(colorMatrix);
			g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
			g.Dispose();
			return newBitmap;
		}
	}
}
