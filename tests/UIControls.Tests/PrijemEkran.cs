using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MSWData;
using Telerik.WinControls.UI;

namespace UIControls.Tests {
	/// <summary>
	/// PrijemCTL hosted in a Form, as the example hosts it, on a fresh copy of the sample store.
	/// </summary>
	class PrijemEkran {
		public readonly Form forma = new Form() { ClientSize = new Size(1100, 564) };
		public readonly PrijemCTL ctl = new PrijemCTL() { Dock = DockStyle.Fill };
		public readonly string dir = Podaci.NovaBaza();

		public PrijemEkran() {
			forma.Controls.Add(ctl);
			forma.Show();
			Ui.Pump(200);
		}

		public T Polje<T>(string ime) {
			return (T)typeof(PrijemCTL).GetField(ime, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ctl);
		}

		public RadGridView grid { get { return Polje<RadGridView>("rgv_listaP"); } }

		/// <summary>
		/// Keys as the form receives them with KeyPreview on: a scanner types, then sends Enter.
		/// </summary>
		public void Kucaj(string tekst, Keys kraj = Keys.Enter) {
			foreach (var c in tekst) Ui.Pozovi(forma, "OnKeyPress", new KeyPressEventArgs(c));
			if (kraj != Keys.None) {
				Ui.Pozovi(forma, "OnKeyDown", new KeyEventArgs(kraj));
				Ui.Pozovi(forma, "OnKeyUp", new KeyEventArgs(kraj));
			}
			Ui.Pump();
		}

		/// <summary>
		/// A scanner's keys with the pointer on the form, then Enter, as the X server gives them.
		/// </summary>
		public void Skeniraj(string tekst, bool enter = true) {
			var s = forma.PointToScreen(new Point(forma.ClientSize.Width / 2, 20));
			Ui.Xdotool("mousemove --sync", s.X, s.Y, "type --delay 20", tekst);
			if (enter) Ui.Xdotool("key Return");
		}

		/// <summary>
		/// Clicks the item of the open drop-down or context menu (the stand-in's ToolStrip).
		/// </summary>
		public void KlikniStavku(object meni, string ime) {
			var strip = (ToolStripDropDown)meni.GetType().GetField("strip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(meni);
			Xunit.Assert.True(strip != null && strip.Visible, "The menu did not open.");
			var r = strip.Items[ime].Bounds;
			Ui.Klik(strip, new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
		}

		public void Ucitaj(string broj) {
			var atb = Polje<UIControls.AdvTextBoxes.AdvTextBox>("atb_brIsporuke");
			atb.Focus();
			Ui.Pump();
			atb.Text = broj;
			Ui.Pozovi(atb, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Ui.Pump();
		}

		/// <summary>
		/// Pages of the first PDF that the printer stand-in (the CUPS PDF queue) writes after the
		/// given time.
		/// </summary>
		public static int OdstampanoStrana(DateTime od) {
			var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			for (var kraj = DateTime.Now.AddSeconds(60); DateTime.Now < kraj; Ui.Pump(200)) {
				var f = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf").Where(x => File.GetLastWriteTime(x) >= od).OrderBy(File.GetLastWriteTime).FirstOrDefault() : null;
				try {
					using (var pdf = UglyToad.PdfPig.PdfDocument.Open(f)) return pdf.NumberOfPages;
				} catch (Exception) {
				}
			}
			return 0;
		}

		public Skladiste baza { get { return Skladiste.ucitaj(); } }

		public decimal primljeno(int praID) {
			return baza.Redovi.First(r => r.praID == praID).primljeno;
		}
	}
}
