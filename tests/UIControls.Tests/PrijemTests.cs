using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MSWComponents;
using MSWData;
using MSWData.Prijem;
using Telerik.WinControls.UI;
using UIControls.AdvTextBoxes;
using Xunit;

namespace UIControls.Tests {
	/// <summary>
	/// The jobs of the goods-receipt screen, one test each, then the rules they rest on.
	/// </summary>
	public class PrijemTests {
		[Fact]
		public void Ucitavanje_isporuke_puni_listu_i_dobavljaca() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				var atb = e.Polje<AdvTextBox>("atb_brIsporuke");
				atb.Focus();
				Ui.Pump();
				Assert.False(e.grid.Enabled);
				e.Ucitaj("ISP-100");
				Assert.Equal(6, e.grid.Rows.Count);
				Assert.Equal("DOB-017 - Dobavljač Šumadija d.o.o.", e.Polje<Control>("txt_dobavljac").Text);
				Assert.True(e.grid.Enabled);
				Assert.True(e.Polje<Control>("txt_artikal").ContainsFocus);

				var poruke = Ui.Odgovori("U redu");
				e.Ucitaj("ISP-999");
				Assert.Contains("ISP-999", Assert.Single(poruke));
			});
		}

		[Fact]
		public void Sken_barkoda_dodaje_faktor_i_pokazuje_artikal() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				e.Kucaj("8600001000027");
				Assert.Equal(6m, e.primljeno(2));
				var prvi = e.grid.Rows[0];
				Assert.Equal(2, ((PrijemKomplet)prvi.DataBoundItem).prijemRed.praID);
				Assert.True(prvi.IsCurrent);
				var info = e.Polje<ArtikalInfo>("artikalInfo1");
				Assert.Equal("A-1002", info.Artikal);
				Assert.Equal("8600001000027", info.Barkod);
				// The next scanned line comes to the top in its turn.
				e.Kucaj("8600001000034");
				prvi = e.grid.Rows[0];
				Assert.Equal(3, ((PrijemKomplet)prvi.DataBoundItem).prijemRed.praID);
				Assert.True(prvi.IsCurrent);
			});
		}

		[Fact]
		public void Sken_broja_artikla_bez_barkoda() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				e.Kucaj("A-1004");
				Assert.Equal(1m, e.primljeno(4));
				Assert.Equal("A-1004", e.Polje<ArtikalInfo>("artikalInfo1").Artikal);
			});
		}

		[Fact]
		public void Odbijen_sken_javlja_poruku_i_ne_menja_kolicine() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				var poruke = Ui.Odgovori("U redu", "U redu", "U redu");
				e.Kucaj("8600001000010");
				e.Ucitaj("ISP-100");
				e.Kucaj("X-77");
				// A-1003 (factor 1) needs 5: the sixth scan of its barcode is refused.
				foreach (var i in Enumerable.Range(0, 6)) e.Kucaj("8600001000034");
				Assert.Equal(3, poruke.Count);
				Assert.Contains("mora otvoriti", poruke[0]);
				Assert.Contains("nije na listi", poruke[1]);
				Assert.Contains("Šećer kristal 1 kg", poruke[2]);
				Assert.Contains("veća količina", poruke[2]);
				Assert.Equal(5m, e.primljeno(3));
				Assert.Equal(0, e.baza.Redovi.Where(r => r.praID != 3).Sum(r => r.primljeno));
			});
		}

		[Fact]
		public void Autom_stampa_deklaracija_stampa_faktor_kopija() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				e.Kucaj("A-1003");
				var registrovana = Assert.Single(e.baza.IzdateDeklaracije);
				Assert.Equal(1, registrovana.brojKopija);

				e.Polje<CheckBox>("cb_autoDeklaracije").Checked = true;
				var od = DateTime.Now;
				e.Kucaj("8600001000027");
				Assert.Equal(6, PrijemEkran.OdstampanoStrana(od));
				var stampana = e.baza.IzdateDeklaracije.Last();
				Assert.Equal("8600001000027", stampana.barkodstr);
				Assert.Equal(2, stampana.praID);

				// A label that fails to print while the screen is disposed holds up neither; the
				// printing thread ends and the failure is shown.
				Preferences.labelPrinter = "NEMA";
				var poruke = Ui.Odgovori("U redu");
				e.Kucaj("A-1004");
				Thread.Sleep(500);
				var nit = e.Polje<Thread>("printingThread");
				e.ctl.Dispose();
				Assert.False(nit.IsAlive);
				Ui.Pump(300);
				Assert.Contains("A-1004", Assert.Single(poruke));
			});
		}

		static bool Izmeni(PrijemEkran e, int praID, string vrednost) {
			var dgv = (DataGridView)e.grid.Controls[0];
			var red = e.grid.Rows.IndexOf(e.grid.Rows.First(r => ((PrijemKomplet)r.DataBoundItem).prijemRed.praID == praID));
			dgv.CurrentCell = dgv[e.grid.Columns["primljeno"].Index, red];
			dgv.BeginEdit(true);
			dgv.EditingControl.Text = vrednost;
			var prihvaceno = dgv.EndEdit();
			if (!prihvaceno) dgv.CancelEdit();
			Ui.Pump();
			return prihvaceno;
		}

		[Fact]
		public void Izmena_primljene_kolicine_u_tabeli() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				Assert.True(Izmeni(e, 3, "4"));
				Assert.Equal(4m, e.primljeno(3));
				Assert.Equal(4, Assert.Single(e.baza.IzdateDeklaracije).brojKopija);
			});
		}

		[Fact]
		public void Izmena_van_granica_se_odbija_a_smanjenje_ne_pravi_deklaraciju() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				Assert.True(Izmeni(e, 3, "4"));
				Assert.False(Izmeni(e, 3, "6"));
				Assert.False(Izmeni(e, 3, "-1"));
				Assert.Equal(4m, e.primljeno(3));
				Assert.Equal(4m, e.grid.Rows.First(r => ((PrijemKomplet)r.DataBoundItem).prijemRed.praID == 3).Cells["primljeno"].Value);
				Assert.True(Izmeni(e, 3, "1"));
				Assert.Equal(1m, e.primljeno(3));
				Assert.Single(e.baza.IzdateDeklaracije);
			});
		}

		[Fact]
		public void Resetuj_vraca_kolicine_na_nulu() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				e.Kucaj("A-1003");
				e.Kucaj("A-1004");
				Ui.Odgovori("Da");
				e.Polje<RadMenuItem>("rmi_Resetuj").PerformClick();
				Ui.Pump();
				Assert.All(e.baza.Redovi, r => Assert.Equal(0m, r.primljeno));
			});
		}

		[Fact]
		public void Zakljuci_prijem_zatvara_porudzbine() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				Ui.Odgovori("Da");
				e.Polje<RadMenuItem>("rmi_zakljuci").PerformClick();
				Ui.Pump();
				Assert.All(e.baza.Prijemi, p => Assert.True(p.zakljucen && p.zatvoren));
				Assert.Empty(e.grid.Rows);
				Assert.Equal("", e.Polje<Control>("atb_brIsporuke").Text);
			});
		}

		[Fact]
		public void Neslaganja_idu_u_pdf_na_stampac_i_na_share() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				e.Kucaj("A-1003");
				var od = DateTime.Now;
				Ui.Pozovi(e.Polje<Control>("btn_neslaganja"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(e.dir, "LSN ISP-100.pdf"))) {
					var tekst = string.Concat(pdf.GetPages().Select(p => p.Text));
					Assert.Contains("Čokolada mlečna 100 g", tekst);
					Assert.Contains("Đumbir", tekst);
				}
				Assert.True(File.Exists(Path.Combine(e.dir, "share", "LSN ISP-100.pdf")));
				Assert.True(PrijemEkran.OdstampanoStrana(od) > 0);

				Directory.Delete(Path.Combine(e.dir, "share"), true);
				var poruke = Ui.Odgovori("U redu");
				Ui.Pozovi(e.Polje<Control>("btn_neslaganja"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Assert.Contains("mrežno skladište", Assert.Single(poruke));
				Assert.Equal(2, Directory.GetFiles(e.dir, "LSN ISP-100*.pdf").Length);
			});
		}

		[Fact]
		public void Palete_zapocni_prikazi_zavrsi() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				var palete = e.Polje<RadDropDownButton>("rdb_palete");
				var prikazano = new List<int?>();
				e.ctl.prikaziPaletu += (s, plID) => prikazano.Add(plID);
				Action<string> stavka = ime => { Ui.Klik(palete, new Point(10, 10)); e.KlikniStavku(palete, ime); };
				Ui.Odgovori("=PAL-7", "U redu");
				stavka("rmi_zapocniPaletu");
				Assert.Equal("PAL-7", e.Polje<ArtikalInfo>("artikalInfo1").BrojPalete);
				// Scanning goes on after the menu and its dialog.
				e.Skeniraj("8600001000034");
				Assert.Equal(1m, e.primljeno(3));
				stavka("rmi_prikaziPaletu");
				Assert.False(e.Polje<RadMenuItem>("rmi_zapocniPaletu").Enabled);
				var paleta = Assert.Single(e.baza.Palete);
				Assert.Equal(new int?[] { paleta.plID }, prikazano);
				stavka("rmi_zavrsiPaletu");
				Assert.Equal("", e.Polje<ArtikalInfo>("artikalInfo1").BrojPalete);
				Assert.True(Assert.Single(e.baza.Palete).zatvorena);
			});
		}

		[Fact]
		public void Meni_polja_za_sken_i_brisanje_bafera() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				e.Ucitaj("ISP-100");
				var txt = e.Polje<Control>("txt_artikal");
				var meni = e.Polje<RadContextMenu>("rcm_ArtikalTXT");
				// Every right-click on the field opens its menu.
				Action<string> stavka = ime => { Ui.Klik(txt, new Point(10, 10), 3); e.KlikniStavku(meni, ime); };
				e.Skeniraj("A-10", false);
				Clipboard.Clear();
				stavka("rmi_Kopiraj");
				Assert.Equal("A-10", Clipboard.GetText());
				stavka("rmi_brisi");
				Assert.Equal("", txt.Text);
				stavka("rmi_Nalepi");
				Assert.Equal("A-10", txt.Text);
				e.Skeniraj("04");
				Assert.Equal(1m, e.primljeno(4));

				e.Kucaj("A-10", Keys.Back);
				Assert.Equal("", txt.Text);
				var poruke = Ui.Odgovori("U redu");
				e.Kucaj("03");
				Assert.Contains("nije na listi", Assert.Single(poruke));
			});
		}

		[Fact]
		public void Ocitane_etikete_javljaju_domacinu() {
			Ui.Run(() => {
				var e = new PrijemEkran();
				var javljeno = 0;
				e.ctl.prikaziEtikete += (s, a) => javljeno++;
				Ui.Pozovi(e.Polje<Control>("btn_ocitane"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Assert.Equal(1, javljeno);
			});
		}
	}
}
