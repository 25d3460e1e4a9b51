using System;
using System.IO;
using System.Windows.Forms;
using MSWData;

namespace UIControlsExample {
	/// <summary>
	/// Example host of the library: one window with the goods-receipt screen, one with the other
	/// controls.
	/// </summary>
	static class Program {
		[STAThread]
		static void Main() {
			// The settings' relative folders are taken from the program's folder.
			var baza = AppDomain.CurrentDomain.BaseDirectory;
			Preferences.dataPath = Path.Combine(baza, Preferences.dataPath);
			Preferences.NetPath = Path.Combine(baza, Preferences.NetPath);
			Directory.CreateDirectory(Preferences.NetPath);

			Application.EnableVisualStyles();
			var glavna = new GlavnaForma();
			// The other controls open beside the receipt screen, which keeps the focus.
			glavna.Shown += (s, e) => {
				var kontrole = new KontroleForma() { StartPosition = FormStartPosition.Manual };
				kontrole.Location = new System.Drawing.Point(Math.Min(glavna.Right, Screen.FromControl(glavna).WorkingArea.Right - kontrole.Width), glavna.Top);
				kontrole.Show(glavna);
				glavna.Activate();
			};
			Application.Run(glavna);
		}
	}
}
