using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MSWComponents.CrossRefProc;
using MSWData;
using MSWData.CrossReference;
using MSWData.FileIO;
using MSWData.Prijem;
using MSWData.Retdata;
using Xunit;

namespace UIControls.Tests {
	/// <summary>
	/// The rules the receiving jobs rest on, below the screen.
	/// </summary>
	public class PravilaTests {
		[Fact]
		public void Sken_ide_u_prvu_liniju_sa_mestom_i_cuva_se() {
			Podaci.NovaBaza();
			var ap = new AktivniPrijemi();
			Assert.Equal(Rezultat.statusiRezultata.system, ap.ubaciArtikal(1).status);
			ap.loadOrders("isp-100");
			// A-1001 (factor 12) needs 24 on line praID 1, then 12 on praID 6.
			var redovi = Enumerable.Range(0, 3).Select(i => (PrijemKomplet)ap.ubaciArtikal(1).entity).Select(l => l.prijemRed.praID).ToList();
			Assert.Equal(new[] { 1, 1, 6 }, redovi);
			Assert.Equal(Rezultat.statusiRezultata.zabranjenoUnosaVecaKolicinaOdPotrebne, ap.ubaciArtikal(1).status);

			var drugi = new AktivniPrijemi();
			drugi.loadOrders("ISP-100");
			Assert.Equal(new[] { 24m, 12m }, drugi.getAllLines().Where(l => l.art.artID == 1).Select(l => l.prijemRed.primljeno));
		}

		[Fact]
		public void Izmena_kolicine_ostaje_u_granicama() {
			Podaci.NovaBaza();
			var ap = new AktivniPrijemi();
			ap.loadOrders("ISP-100");
			var linija = ap.getAllLines().First(l => l.prijemRed.praID == 3);
			Assert.Equal(Rezultat.statusiRezultata.uspesno, ap.azurirajArtikal(linija, 5).status);
			Assert.NotEqual(Rezultat.statusiRezultata.uspesno, ap.azurirajArtikal(linija, 1).status);
			Assert.NotEqual(Rezultat.statusiRezultata.uspesno, ap.azurirajArtikal(linija, -6).status);
			Assert.Equal(5m, linija.prijemRed.primljeno);
			Assert.Equal(0m, ap.listaNedostajucih().Where(n => n.artikal == "A-1003").Sum(n => n.nedostaje));
		}

		[Fact]
		public void Barkod_procesor_razlikuje_poznat_barkod_od_teksta() {
			Podaci.NovaBaza();
			var dobijeno = new List<BarcodeCrossRef>();
			var bp = new BarCodeProcessor<PrijemiACR>();
			bp.gotBarcode += (s, e) => dobijeno.Add(e.BarCode);
			bp.updateCache(new[] { 1, 2 });
			bp.processCharacter('\r');
			Assert.Empty(dobijeno);
			foreach (var c in "8600001000027\r") bp.processCharacter(c);
			bp.setBuffer("A-1004");
			bp.processCharacter('\r');
			Assert.Equal("", bp.getBuffer());
			Assert.True(dobijeno[0].gotBarkod);
			Assert.Equal(2, dobijeno[0].artID);
			Assert.False(dobijeno[1].gotBarkod);
			Assert.Equal("A-1004", dobijeno[1].barkod);
			Assert.Null(bp.findBestBarcodeForArtID(4));
		}

		[Fact]
		public void Ime_izvestaja_ne_prepisuje_raniji() {
			var dir = Podaci.NovaBaza();
			var vreme = new DateTime(2026, 12, 13, 10, 5, 0);
			Assert.Equal("LSN 1.pdf", FileUtils.incrementFileName("LSN 1.pdf", vreme));
			File.WriteAllText(Path.Combine(dir, "LSN 1.pdf"), "");
			var drugo = FileUtils.incrementFileName("LSN 1.pdf", vreme);
			File.WriteAllText(Path.Combine(dir, drugo), "");
			var trece = FileUtils.incrementFileName("LSN 1.pdf", vreme);
			Assert.Equal(3, new[] { "LSN 1.pdf", drugo, trece }.Distinct().Count());
			Assert.False(File.Exists(Path.Combine(dir, trece)));
		}
	}
}
