using System;
using System.IO;

namespace MSWData.FileIO {
	public static class FileUtils {
		/// <summary>
		/// A file name in Preferences.dataPath that no earlier file has: the name itself when free,
		/// else with " yyyyMMdd-HHmmss" of the time before the extension, then " (n)" if needed.
		/// </summary>
		public static string incrementFileName(string name, DateTime time) {
			Func<string, bool> postoji = n => File.Exists(Path.Combine(Preferences.dataPath, n));
			if (!postoji(name)) {
				return name;
			}
			var osnova = Path.GetFileNameWithoutExtension(name) + " " + time.ToString("yyyyMMdd-HHmmss");
			var ext = Path.GetExtension(name);
			var rez = osnova + ext;
			for (int n = 1; postoji(rez); n++) {
				rez = osnova + " (" + n + ")" + ext;
			}
			return rez;
		}
	}
}
