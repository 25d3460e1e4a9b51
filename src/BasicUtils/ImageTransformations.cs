using System.Drawing;

namespace BasicUtils {
	/// <summary>
	/// Image helpers for the controls' icons.
	/// </summary>
	public static class ImageTransformations {
		/// <summary>
		/// A grey copy of the image (luminance per pixel), same size, alpha kept.
		/// </summary>
		public static Bitmap Desaturate(Bitmap slika) {
			var rez = new Bitmap(slika.Width, slika.Height);
			for (int y = 0; y < slika.Height; y++) {
				for (int x = 0; x < slika.Width; x++) {
					var c = slika.GetPixel(x, y);
					int s = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114 + 0.5);
					rez.SetPixel(x, y, Color.FromArgb(c.A, s, s, s));
				}
			}
			return rez;
		}
	}
}
