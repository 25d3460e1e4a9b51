using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELVAROData;
using SELVAROData.DokumentTreking;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using UIControls.AdvTextBoxes;
using UIControls.CustomColumns;
using UIControls.MojeKorpe;
using UIControls.MojiDokumenti;
using UIControlsExample;
using Xunit;
using ZendeTix;

namespace UIControls.Tests {
	/// <summary>
	/// The other controls, each in a Form as the example hosts them.
	/// </summary>
	public class KontroleTests {
		static T UFormi<T>(T c) where T : Control {
			var f = new Form() { ClientSize = new Size(600, 400) };
			f.Controls.Add(c);
			f.Controls.Add(new Button());
			f.Show();
			Ui.Pump();
			return c;
		}

		static void Taster(Control c, Keys k) {
			Ui.Pozovi(c.Controls[0], "OnKeyDown", new KeyEventArgs(k));
		}

		static IEnumerable<string> Tekstovi(RadElement e) {
			return e.Children.SelectMany(c => new[] { c.Text }.Concat(Tekstovi(c))).Where(t => !string.IsNullOrEmpty(t));
		}

		[Fact]
		public void AdvTextBox_hvata_i_pusta_unos() {
			Ui.Run(() => {
				var atb = UFormi(new AdvTextBox() { Text = "staro" });
				var drugi = atb.Parent.Controls[1];
				var hvatanja = 0;
				atb.CaptureSignal += (s, e) => hvatanja++;
				Action fokus = () => { drugi.Focus(); atb.Focus(); Ui.Pump(); Assert.True(atb.captured); };
				fokus();
				atb.Text = "novo";
				Taster(atb, Keys.Escape);
				Assert.Equal("staro", atb.Text);
				Assert.False(atb.captured);
				// Typing on in the box starts a new capture.
				Taster(atb, Keys.A);
				Assert.True(atb.captured);
				fokus();
				atb.Text = "novo";
				Taster(atb, Keys.Enter);
				Assert.False(atb.captured);
				Assert.True(atb.changed);
				fokus();
				atb.Text = "treće";
				Ui.Pozovi(atb.Parent, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 300, 300, 0));
				Assert.Equal("novo", atb.Text);
				Assert.False(atb.captured);
				Assert.Equal(4, hvatanja);
			});
		}

		[Fact]
		public void TokenTextBox_boji_tokene_po_validaciji() {
			Ui.Run(() => {
				var ttb = UFormi(new TokenTextBox() { Delimiter = '|' });
				ttb.Focus();
				Ui.Pump();
				ttb.Text = "12|ab|";
				Assert.All(ttb.TextBlocks, b => { Assert.Equal(Color.LightGray, b.BackColor); Assert.Equal(Color.Red, b.BorderColor); });
				ttb.validateBlock("12", true, null);
				ttb.validateBlock("AB", false, "nije broj");
				Assert.Equal(new[] { Color.LightGreen, Color.LightCoral }, ttb.TextBlocks.Select(b => b.BackColor));
				Assert.All(ttb.TextBlocks, b => Assert.Equal(Color.Gray, b.BorderColor));
				ttb.Text = "12|ab|x";
				Taster(ttb, Keys.Enter);
				Assert.False(ttb.captured);
				Assert.Equal("12|ab|x|", ttb.Text);
				Assert.Equal(new[] { "12", "ab", "x", "" }, ttb.stringItems);
				Assert.Equal(new[] { Color.LightGreen, Color.LightCoral, Color.LightGray }, ttb.TextBlocks.Select(b => b.BackColor));
				Ui.Pozovi(ttb, "OnClick", EventArgs.Empty);
				ttb.Text = "zz|";
				Taster(ttb, Keys.Escape);
				Assert.Equal("12|ab|x|", ttb.Text);
				Taster(ttb, Keys.D5);
				Assert.True(ttb.captured);
				Assert.Equal("a|b|", ttb.sanitizeDelimiters("|a||b"));
			});
		}

		[Fact]
		public void KorpaKolicinaColumn_pokazuje_ostatak_u_korpi() {
			Ui.Run(() => {
				var kolona = new KorpaKolicinaColumn("linije") { Name = "kolicina", FormatString = "0.##" };
				var grid = new RadGridView() { Size = new Size(400, 200) };
				grid.MasterTemplate.AutoGenerateColumns = false;
				grid.MasterTemplate.Columns.Add(kolona);
				UFormi(grid);
				grid.DataSource = new BindingList<StavkaKorpe>() {
					new StavkaKorpe() { linije = new List<PorudzbineZadaciLinijeKorpe>() { new PorudzbineZadaciLinijeKorpe() { kpID = 8, inkol = 1 }, new PorudzbineZadaciLinijeKorpe() { kpID = 7, inkol = 10, outkol = 4 } } },
					new StavkaKorpe() { linije = new List<PorudzbineZadaciLinijeKorpe>() { new PorudzbineZadaciLinijeKorpe() { kpID = 8, inkol = 2.5m } } }
				};
				Ui.Pump();
				var dgv = (DataGridView)grid.Controls[0];
				Func<int, string> celija = r => Convert.ToString(dgv[0, r].Value);
				Assert.Equal("", celija(0));
				kolona.korpaID = 7;
				grid.MasterTemplate.Refresh();
				Ui.Pump();
				Assert.Equal("6", celija(0));
				Assert.Contains("Object reference", celija(1));
				kolona.korpaID = 8;
				grid.MasterTemplate.Refresh();
				Ui.Pump();
				Assert.Equal("2.5", celija(1));
			});
		}

		[Fact]
		public void KorpeList_plocice_korpi() {
			Ui.Run(() => {
				var korpe = UFormi(new KorpeList() { Size = new Size(500, 300), ItemSize = new Size(230, 70) });
				korpe.DataSource = new BindingList<KorpaPodaci>() { new KorpaPodaci() { kpID = 7, inKol = 12, inArt = 2, aktivna = true }, new KorpaPodaci() { kpID = 1234 } };
				Ui.Pump();
				var puna = korpe.VisualItems[0];
				Assert.Equal(new[] { "K007", "12 komadi, 2 artikala", "Aktivna" }, Tekstovi(puna));
				Assert.Equal(Color.FromArgb(255, 232, 187, 187), puna.BackColor);
				var prazna = korpe.VisualItems[1];
				Assert.Equal(new[] { "K1234", "0 komadi, 0 artikala" }, Tekstovi(prazna));
				Assert.Equal(Color.FromArgb(255, 196, 232, 187), prazna.BackColor);
			});
		}

		[Fact]
		public void MoPoPopupPanel_boje_skrol_i_zatvaranje() {
			Ui.Run(() => {
				var panel = UFormi(new MoPoPopupPanel());
				var svi = new BindingList<DokumentListData>(Enumerable.Range(1, 20).Select(i =>
					new DokumentListData() { brojDokumenta = "POR-" + i, stID = (byte)(i % 2 == 0 ? 2 : 3) }).ToList());
				panel.sviDokumenti = svi;
				panel.mojiDokumenti = new BindingList<DokumentListData>() { svi[1] };
				Ui.Pump();
				var lista = Ui.Svi(panel).OfType<DokumentList>().Single(l => l.Name == "plist_sve");
				Assert.Equal(new[] { "POR-1", "POR-2" }, lista.VisualItems.Take(2).Select(v => Tekstovi(v).First()));
				Assert.Equal(new[] { Color.FromArgb(255, 196, 232, 187), Color.FromArgb(255, 232, 187, 187) }, lista.VisualItems.Take(2).Select(v => v.BackColor));
				// A tile bound to a document of another status keeps no colour from its last one.
				svi[0] = new DokumentListData() { brojDokumenta = "POR-0", stID = 1 };
				Ui.Pump();
				Assert.Equal(Color.Empty, lista.VisualItems[0].BackColor);

				var skrol = lista.ListViewElement.ViewElement.VScrollBar;
				skrol.Value = 40;
				Ui.Pozovi(lista, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
				svi.Add(new DokumentListData() { brojDokumenta = "POR-21", stID = 2 });
				Ui.Pump();
				Assert.Equal(40, skrol.Value);

				var strelica = Ui.Svi(panel).OfType<SmallIconButton>().Single();
				var zatvoreno = 0;
				panel.Close += (s, e) => zatvoreno++;
				var visina = panel.Height;
				Ui.Pozovi(strelica, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Ui.Pozovi(strelica, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 5, 25, 0));
				Ui.Pozovi(strelica, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 25, 0));
				Assert.Equal(visina + 20, panel.Height);
				Assert.True(panel.Visible);
				Ui.Pozovi(strelica, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Ui.Pozovi(strelica, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Assert.False(panel.Visible);
				Assert.Equal(1, zatvoreno);

				// A list that outlives the panel no longer moves its scroll bar.
				panel.Dispose();
				skrol.Value = 0;
				svi.Add(new DokumentListData() { brojDokumenta = "POR-22", stID = 2 });
				Assert.Equal(0, skrol.Value);
			});
		}

		class Pitanje : UIControls.Dialogs.DaNeDijalog {
			public Pitanje(string tekst) : base(tekst, "Greška!") { }
		}

		[Fact]
		public void Dijalog_je_visok_kao_prelomljena_poruka() {
			Ui.Run(() => {
				using (var d = new Pitanje("Za očitani artikal A-1002 - Sok od jabuke 1 l se ne može ubaciti veća količina od tražene.")) {
					var poruka = d.Controls.OfType<Label>().Single();
					Assert.True(poruka.Height >= poruka.GetPreferredSize(new Size(poruka.Width, 0)).Height);
					Assert.True(poruka.Bottom <= d.ClientSize.Height - d.Controls.OfType<FlowLayoutPanel>().Single().Height);
				}
			});
		}

		[Fact]
		public void SmallIconButton_slike_stanja_i_sivilo() {
			Ui.Run(() => {
				var dugme = UFormi(new SmallIconButton() { NormalImageName = "upStrelica_N.png", OverImageName = "upStrelica_O.png", DownImageName = "nema.png" });
				Func<string, Bitmap> slika = ime => (Bitmap)typeof(SmallIconButton).GetField(ime, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dugme);
				var normalna = slika("_Nslika");
				Assert.NotNull(normalna);
				var velicina = normalna.Size;
				Assert.NotNull(slika("_Oslika"));
				Assert.Null(slika("_Dslika"));
				dugme.Enabled = false;
				Assert.NotSame(normalna, slika("_Nslika"));
				var siva = BasicUtils.ImageTransformations.Desaturate(new Bitmap(2, 2));
				using (var g = Graphics.FromImage(siva)) g.Clear(Color.Red);
				var p = BasicUtils.ImageTransformations.Desaturate(siva).GetPixel(0, 0);
				Assert.True(p.R == p.G && p.G == p.B && p.A == 255);

				dugme.ControlImageDwgmode = SmallIconButton.drawingMode.SCALECTL;
				dugme.Size = new Size(40, 40);
				dugme.DrawToBitmap(new Bitmap(40, 40), new Rectangle(0, 0, 40, 40));
				Assert.Equal(velicina, dugme.Size);
			});
		}
	}
}
