using System;
using System.IO;
using MSWData;

namespace UIControls.Tests {
	/// <summary>
	/// Each test gets its own copy of the example's sample store, in a temporary folder.
	/// </summary>
	static class Podaci {
		public static string NovaBaza() {
			var dir = Path.Combine(Path.GetTempPath(), "uic-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "prijem.xml"), Path.Combine(dir, "prijem.xml"));
			Preferences.dataPath = dir;
			Preferences.NetPath = Directory.CreateDirectory(Path.Combine(dir, "share")).FullName;
			Preferences.SaljiNaShare = true;
			Preferences.labelPrinter = Preferences.documentPrinter = "PDF";
			return dir;
		}
	}
}
