/*
 * Shows the last scanned article as caption/value label pairs in a two-row table. Each text and
 * number setter goes through prikazi. When autoFade is on, a non-empty value restarts a
 * five-second timer whose tick calls Clear. The pallet number is set directly, so it neither
 * restarts the timer nor is emptied by Clear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MSWComponents {
	/// <summary>
	/// Shows the last scanned article (barcode, number, description, packing factor, quantity) and the open pallet.
	/// </summary>
	public class ArtikalInfo : UserControl {
		private TableLayoutPanel tp;
		private Label l_barkod, l_artikal, l_opis, l_faktor, l_kolicina, l_paleta;
		private Timer tajmer;
		private decimal? faktor, kolicina;
		private bool _autoFade;

		public ArtikalInfo() {
			// The eight columns hold four caption/value pairs per row.
			tp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 8, RowCount = 2, Margin = new Padding(0) };
			for (int i = 0; i < 4; i++) {
				tp.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
				// Value columns of the first two pairs get 35% each and those of the last two get
				// 15%.
				tp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, i == 2 || i == 3 ? 15 : 35));
			}
			tp.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			tp.RowStyles.Add(new RowStyle(SizeType.Percent, 50));
			l_barkod = polje("Barkod", 0, 0, 1);
			l_artikal = polje("Artikal", 2, 0, 1);
			l_faktor = polje("Faktor", 4, 0, 1);
			l_kolicina = polje("Količina", 6, 0, 1);
			// The description's value spans columns 1 to 5, up to the pallet caption in column 6.
			l_opis = polje("Opis", 0, 1, 5);
			l_paleta = polje("Broj palete", 6, 1, 1);
			Controls.Add(tp);
			tajmer = new Timer { Interval = 5000 };
			tajmer.Tick += (s, e) => Clear();
		}

		private Label polje(string naziv, int kolona, int red, int raspon) {
			tp.Controls.Add(new Label { Text = naziv + ":", AutoSize = true, Anchor = AnchorStyles.Left }, kolona, red);
			// The value font is a bold variant of the control's font.
			var vrednost = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, Font = new Font(Font, FontStyle.Bold) };
			tp.Controls.Add(vrednost, kolona + 1, red);
			tp.SetColumnSpan(vrednost, raspon);
			return vrednost;
		}

		public string Barkod { get { return l_barkod.Text; } set { prikazi(l_barkod, value); } }
		public string Artikal { get { return l_artikal.Text; } set { prikazi(l_artikal, value); } }
		public string Opis { get { return l_opis.Text; } set { prikazi(l_opis, value); } }
		/// <summary>
		/// The decimal is kept apart from the label text; 12.5000 shows as "12.5", and null leaves
		/// the label empty.
		/// </summary>
		public decimal? Faktor { get { return faktor; } set { faktor = value; prikazi(l_faktor, value?.ToString("0.###")); } }
		public decimal? Kolicina { get { return kolicina; } set { kolicina = value; prikazi(l_kolicina, value?.ToString("0.###")); } }
		public string BrojPalete { get { return l_paleta.Text; } set { l_paleta.Text = value; } }

		/// <summary>
		/// When true, the shown article clears a few seconds after the last change.
		/// </summary>
		public bool autoFade {
			get { return _autoFade; }
			// Turning the option off cancels a pending tick, so the shown values stay.
			set { _autoFade = value; if (!value) tajmer.Stop(); }
		}

		private void prikazi(Label l, string tekst) {
			l.Text = tekst;
			// Stopping before starting restarts the countdown, so clearing happens five seconds
			// after the last non-empty value; empty values do not extend it.
			if (_autoFade && !string.IsNullOrEmpty(tekst)) {
				tajmer.Stop();
				tajmer.Start();
			}
		}

		/// <summary>
		/// Empties every field but the pallet number.
		/// </summary>
		public void Clear() {
			tajmer.Stop();
			faktor = null;
			kolicina = null;
			l_barkod.Text = l_artikal.Text = l_opis.Text = l_faktor.Text = l_kolicina.Text = "";
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				tajmer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
