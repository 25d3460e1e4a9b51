using System;
using System.Drawing;
using System.Drawing.Printing;
using MSWData.Prijem;

namespace MSWReports.Prijem {
	/// <summary>
	/// Prints an article's label (deklaracija): one page per copy.
	/// </summary>
	public class DeklaracijaStub : IDisposable {
		private PrintDocument pd = new PrintDocument();
		private DeklaracijaData podaci;
		private int preostalo;

		public DeklaracijaStub() {
			pd.PrintPage += stampajStranu;
		}

		/// <summary>
		/// Prints brojKopija copies of the label on the given printer.
		/// </summary>
		public void Print(DeklaracijaData data, string jobName, string printer) {
			if (data.brojKopija < 1) {
				return;
			}
			podaci = data;
			preostalo = data.brojKopija;
			pd.DocumentName = jobName;
			pd.PrinterSettings.PrinterName = printer;
			pd.PrintController = new StandardPrintController();
			pd.Print();
		}

		/// <summary>
		/// Draws one copy in points; fonts in World units (Mono enlarges Point fonts by 96/72 on a printer).
		/// </summary>
		private void stampajStranu(object sender, PrintPageEventArgs e) {
			var g = e.Graphics;
			g.PageUnit = GraphicsUnit.Point;
			using (var veliki = new Font("DejaVu Sans", 20, FontStyle.Bold, GraphicsUnit.World))
			using (var mali = new Font("DejaVu Sans", 11, GraphicsUnit.World)) {
				g.DrawRectangle(Pens.Black, 30, 30, 260, 140);
				g.DrawString(podaci.artikal, veliki, Brushes.Black, 40, 40);
				g.DrawString(podaci.opis, mali, Brushes.Black, new RectangleF(40, 75, 240, 50));
				g.DrawString("Barkod: " + podaci.barkodstr, mali, Brushes.Black, 40, 140);
			}
			e.HasMorePages = --preostalo > 0;
		}

		public void Dispose() {
			pd.Dispose();
		}
	}
}
