/*
 * Builds a form that places several library controls side by side, each fed hard-coded sample
 * rows, and wires small lambda handlers between them. A text box reports on a label whether it
 * changed, and a token box checks its tokens. A grid's basket-quantity column is re-pointed at the
 * basket picked in a combo box. A basket list, a document popup with a button to reopen it, and an
 * image button switched by a check box complete the form. Every handler captures the local
 * controls it touches, and nothing is shown until the final AddRange puts all of them on the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELVAROData;
using SELVAROData.DokumentTreking;
using Telerik.WinControls.UI;
using UIControls.AdvTextBoxes;
using UIControls.CustomColumns;
using UIControls.MojeKorpe;
using UIControls.MojiDokumenti;
using ZendeTix;

namespace UIControlsExample {
	/// <summary>
	/// Row type for the basket list's sample data source.
	/// </summary>
	public class KorpaPodaci {
		public int kpID { get; set; }
		public int inKol { get; set; }
		public int inArt { get; set; }
		public bool aktivna { get; set; }
	}

	/// <summary>
	/// Grid row; linije carries the same name that is passed to the KorpaKolicinaColumn
	/// constructor.
	/// </summary>
	public class StavkaKorpe {
		public string artikal { get; set; }
		public List<PorudzbineZadaciLinijeKorpe> linije { get; set; }
	}

	/// <summary>
	/// The other controls of the library, each fed a little sample data.
	/// </summary>
	public class KontroleForma : Form {
		public KontroleForma() {
			this.Text = "Kontrole";
			this.ClientSize = new Size(900, 520);

			var atb = new AdvTextBox() { Name = "atb", Text = "Tekst", Location = new Point(10, 10), Size = new Size(200, 22) };
			var lbl_atb = new Label() { Location = new Point(220, 12), AutoSize = true };
			// When the release signal fires, the label shows the current text only if the box
			// reports a change.
			atb.ReleaseSignal += (s, e) => lbl_atb.Text = atb.changed ? "Promenjeno: " + atb.Text : "Bez promene";

			var ttb = new TokenTextBox() { Name = "ttb", Delimiter = '|', Location = new Point(10, 45), Size = new Size(400, 24) };
			// A token is valid when it is a whole number.
			ttb.ReleaseSignal += (s, e) => {
				foreach (var t in ttb.stringItems) {
					// Empty tokens are skipped, so a stray delimiter triggers no validation; for
					// "12|ab", "12" is passed as valid and "ab" as invalid.
					if (t.Length > 0) ttb.validateBlock(t, int.TryParse(t, out int broj), null);
				}
			};

			var kolona = new KorpaKolicinaColumn("linije") { Name = "kolicina", HeaderText = "Količina u korpi", FormatString = "0.##" };
			var grid = new RadGridView() { Name = "grid", Location = new Point(10, 80), Size = new Size(400, 150) };
			// With auto-generation off, only the two columns added below appear, so the linije
			// list gets no column of its own.
			grid.MasterTemplate.AutoGenerateColumns = false;
			grid.MasterTemplate.Columns.Add(new GridViewTextBoxColumn() { Name = "artikal", FieldName = "artikal", HeaderText = "Artikal", ReadOnly = true });
			grid.MasterTemplate.Columns.Add(kolona);
			grid.DataSource = new BindingList<StavkaKorpe>() {
				new StavkaKorpe() { artikal = "100-01", linije = new List<PorudzbineZadaciLinijeKorpe>() { new PorudzbineZadaciLinijeKorpe() { kpID = 7, inkol = 10, outkol = 4 }, new PorudzbineZadaciLinijeKorpe() { kpID = 8, inkol = 3, outkol = 0 } } },
				new StavkaKorpe() { artikal = "100-02", linije = new List<PorudzbineZadaciLinijeKorpe>() { new PorudzbineZadaciLinijeKorpe() { kpID = 8, inkol = 5, outkol = 1 } } }
			};
			var izborKorpe = new ComboBox() { Name = "izborKorpe", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(420, 80) };
			// The first item is a string, so `as int?` turns it into null; picking "bez korpe"
			// sets korpaID to null, and picking 7 sets 7.
			izborKorpe.Items.AddRange(new object[] { "bez korpe", 7, 8 });
			izborKorpe.SelectedIndexChanged += (s, e) => {
				kolona.korpaID = izborKorpe.SelectedItem as int?;
				// The template is refreshed so that already drawn cells show the newly chosen
				// basket.
				grid.MasterTemplate.Refresh();
			};

			var korpe = new KorpeList() { Name = "korpe", Location = new Point(10, 240), Size = new Size(490, 260), ItemSize = new Size(230, 70), ViewType = ListViewType.IconsView };
			korpe.DataSource = new BindingList<KorpaPodaci>() {
				new KorpaPodaci() { kpID = 7, inKol = 12, inArt = 2 , aktivna = true },
				new KorpaPodaci() { kpID = 8, inKol = 0, inArt = 0 },
				new KorpaPodaci() { kpID = 115, inKol = 3, inArt = 1 }
			};

			var dokumenti = new BindingList<DokumentListData>();
			for (int i = 1; i <= 12; i++) {
				// For i = 4 this gives "POR-4", "Aktivna", "Stanica 2", "korisnik0" and stID 2;
				// odd i gives "Suspendovana" with stID 3.
				dokumenti.Add(new DokumentListData() { brojDokumenta = "POR-" + i, status = i % 2 == 0 ? "Aktivna" : "Suspendovana", imeStanice = "Stanica " + (i % 3 + 1), imeKorisnika = "korisnik" + i % 4, stID = (byte)(i % 2 == 0 ? 2 : 3) });
			}
			var mopo = new MoPoPopupPanel() { Name = "mopo", Location = new Point(560, 10) };
			// The first two documents are the same objects that appear in sviDokumenti.
			mopo.mojiDokumenti = new BindingList<DokumentListData>() { dokumenti[0], dokumenti[1] };
			mopo.sviDokumenti = dokumenti;
			// The button starts disabled and is enabled only by the panel's Close event; clicking
			// it shows the panel again and disables it once more.
			var btn_porudzbine = new Button() { Text = "Porudžbine", Location = new Point(560, 330), Enabled = false };
			mopo.Close += (s, e) => btn_porudzbine.Enabled = true;
			btn_porudzbine.Click += (s, e) => { mopo.Visible = true; btn_porudzbine.Enabled = false; };

			var sib = new SmallIconButton() { Name = "sib", Location = new Point(560, 370), Size = new Size(25, 25), NormalImageName = "upStrelica_N.png", OverImageName = "upStrelica_O.png", DownImageName = "upStrelica_D.png" };
			var cb_sib = new CheckBox() { Text = "Dugme omogućeno", Checked = true, Location = new Point(595, 372), AutoSize = true };
			cb_sib.CheckedChanged += (s, e) => sib.Enabled = cb_sib.Checked;

			this.Controls.AddRange(new Control[] { atb, lbl_atb, ttb, grid, izborKorpe, korpe, mopo, btn_porudzbine, sib, cb_sib });
		}
	}
}
