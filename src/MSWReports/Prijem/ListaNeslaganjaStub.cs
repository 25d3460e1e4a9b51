using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using MSWData;
using MSWData.Prijem;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Writer;

namespace MSWReports.Prijem {
	/// <summary>
	/// The discrepancy list of a delivery (lines short of their quantity): saved as PDF and printed.
	/// </summary>
	public class ListaNeslaganjaStub : IDisposable {
		private const string font = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
		private const float visina = 842, dno = 800;
		private static readonly float[] kolone = { 40, 100, 180, 390, 450, 510 };
		private static readonly string[] zaglavlje = { "Prijem", "Artikal", "Opis", "Potrebno", "Primljeno", "Nedostaje" };
		private List<NedostajuciArtikal> redovi = new List<NedostajuciArtikal>();
		private DateTime datum;
		private int sledeci;

		/// <summary>
		/// Takes the lines and the date of the report.
		/// </summary>
		public void LoadReport(IEnumerable<NedostajuciArtikal> lines, DateTime date) {
			redovi = lines.ToList();
			datum = date;
		}

		/// <summary>
		/// Saves the list as PDF fileName in Preferences.dataPath and prints it on the printer.
		/// </summary>
		public void PrintAndSave(string fileName, string printer) {
			var b = new PdfDocumentBuilder();
			var f = b.AddTrueTypeFont(File.ReadAllBytes(font));
			int i = 0;
			do {
				var p = b.AddPage(PageSize.A4);
				i = strana(i, (t, x, y, v) => p.AddText(t, v, new PdfPoint(x, visina - y - v), f),
					(x1, y1, x2, y2) => p.DrawLine(new PdfPoint(x1, visina - y1), new PdfPoint(x2, visina - y2), 0.5));
			} while (i < redovi.Count);
			File.WriteAllBytes(Path.Combine(Preferences.dataPath, fileName), b.Build());

			using (var pd = new PrintDocument()) {
				pd.DocumentName = Path.GetFileNameWithoutExtension(fileName);
				pd.PrinterSettings.PrinterName = printer;
				pd.PrintController = new StandardPrintController();
				pd.BeginPrint += (s, e) => sledeci = 0;
				pd.PrintPage += stampajStranu;
				pd.Print();
			}
		}

		/// <summary>
		/// Prints the next page in points; fonts in World units (Mono enlarges Point fonts by 96/72 on a printer).
		/// </summary>
		private void stampajStranu(object sender, PrintPageEventArgs e) {
			var g = e.Graphics;
			g.PageUnit = GraphicsUnit.Point;
			sledeci = strana(sledeci, (t, x, y, v) => {
				using (var fn = new Font("DejaVu Sans", v, GraphicsUnit.World)) {
					g.DrawString(t, fn, Brushes.Black, x, y);
				}
			}, (x1, y1, x2, y2) => g.DrawLine(Pens.Black, x1, y1, x2, y2));
			e.HasMorePages = sledeci < redovi.Count;
		}

		/// <summary>
		/// Lays out one A4 page (points, y from the top) from row od on; returns the next row.
		/// </summary>
		private int strana(int od, Action<string, float, float, float> tekst, Action<float, float, float, float> linija) {
			float y = 40;
			tekst("Lista neslaganja - isporuka " + redovi.FirstOrDefault()?.brojIsporukeDob, 40, y, 14);
			y += 22;
			tekst("Datum: " + datum.ToString("dd.MM.yyyy. HH:mm"), 40, y, 10);
			y += 24;
			for (int k = 0; k < kolone.Length; k++) {
				tekst(zaglavlje[k], kolone[k], y, 9);
			}
			y += 14;
			linija(40, y, 555, y);
			y += 4;
			for (; od < redovi.Count && y < dno; od++, y += 14) {
				var r = redovi[od];
				var opis = r.opis ?? "";
				string[] celije = { r.brojPrijema, r.artikal, opis.Length > 38 ? opis.Substring(0, 38) : opis,
					r.potrebno.ToString("0.###"), r.primljeno.ToString("0.###"), r.nedostaje.ToString("0.###") };
				for (int k = 0; k < kolone.Length; k++) {
					tekst(celije[k] ?? "", kolone[k], y, 9);
				}
			}
			return od;
		}

		public void Dispose() {
			redovi.Clear();
		}
	}
}
