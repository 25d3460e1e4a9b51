using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MSWData.Retdata;

namespace MSWData.Prijem {
	/// <summary>
	/// The receipts of one supplier delivery being received: their lines (the one list the grid
	/// binds), the scans and edits of received quantities, and the open pallet.
	/// </summary>
	public class AktivniPrijemi : IDisposable {
		private readonly BindingList<PrijemKomplet> linije = new BindingList<PrijemKomplet>();

		/// <summary>The loaded receipts by priID.</summary>
		public Dictionary<int, PrijemiSignalling> Prijemi { get; private set; } = new Dictionary<int, PrijemiSignalling>();
		/// <summary>The open pallet of the delivery, or null.</summary>
		public Paleta Paleta { get; private set; }
		/// <summary>The loaded delivery's ID.</summary>
		public int? priDobID { get; private set; }

		/// <summary>
		/// Loads the open receipts with this delivery number and their lines; returns their numbers.
		/// </summary>
		public string[] loadOrders(string brojIsporukeDob) {
			var s = Skladiste.ucitaj();
			var broj = (brojIsporukeDob ?? "").Trim();
			var prijemi = s.Prijemi.Where(p => !p.zatvoren && string.Equals(p.brojIsporukeDob, broj, StringComparison.OrdinalIgnoreCase)).ToList();
			if (prijemi.Count == 0) {
				throw new Exception("Nije pronađena ni jedna otvorena prijemnica za isporuku \"" + broj + "\".");
			}
			Prijemi = prijemi.ToDictionary(p => p.priID);
			priDobID = prijemi[0].priDobID;
			Paleta = s.Palete.FirstOrDefault(p => p.priDobID == priDobID && !p.zatvorena);
			linije.RaiseListChangedEvents = false;
			linije.Clear();
			foreach (var p in prijemi) {
				foreach (var r in s.Redovi.Where(r => r.priID == p.priID).OrderBy(r => r.brReda)) {
					var art = s.Artikli.FirstOrDefault(a => a.artID == r.artID);
					linije.Add(new PrijemKomplet { prijemRed = r, art = art, prisig = p, jed = s.JediniceMere.FirstOrDefault(j => art != null && j.jmID == art.jmID) });
				}
			}
			linije.RaiseListChangedEvents = true;
			linije.ResetBindings();
			return prijemi.Select(p => p.brojPrijema).ToArray();
		}

		public IEnumerable<int> getAktivneIDovePrijema() {
			return Prijemi.Keys;
		}

		/// <summary>The lines of the loaded receipts; always the same list.</summary>
		public BindingList<PrijemKomplet> getAllLines() {
			return linije;
		}

		/// <summary>
		/// One scan of the article: its first line with room gets one packing factor (faktorp) more.
		/// </summary>
		public Rezultat ubaciArtikal(int artID) {
			if (Prijemi.Count == 0) {
				return new Rezultat { status = Rezultat.statusiRezultata.system, poruka = "Nije učitana ni jedna prijemnica." };
			}
			var redovi = linije.Where(l => l.prijemRed.artID == artID).OrderBy(l => l.prijemRed.brReda).ToList();
			if (redovi.Count == 0) {
				return new Rezultat { status = Rezultat.statusiRezultata.zabranjenoUnosaNijeNaListiZaPrijem, poruka = "Artikal nije na listi za prijem." };
			}
			var prk = redovi.FirstOrDefault(l => l.prijemRed.primljeno + l.art.faktorp <= l.prijemRed.potrebno);
			if (prk == null) {
				return new Rezultat { status = Rezultat.statusiRezultata.zabranjenoUnosaVecaKolicinaOdPotrebne, poruka = "Primljena količina bi bila veća od tražene." };
			}
			return azurirajArtikal(prk, prk.art.faktorp);
		}

		/// <summary>
		/// As ubaciArtikal, for the article with this number (case-insensitive) on the loaded lines.
		/// </summary>
		public Rezultat ubaciArtikalByArtNo(string artikal) {
			var prk = linije.FirstOrDefault(l => l.art != null && string.Equals(l.art.artikal, artikal, StringComparison.OrdinalIgnoreCase));
			return ubaciArtikal(prk == null ? -1 : prk.art.artID);
		}

		/// <summary>
		/// Changes the line's received quantity by delta, kept within 0..potrebno, and saves it.
		/// </summary>
		public Rezultat azurirajArtikal(PrijemKomplet line, decimal delta) {
			var red = line.prijemRed;
			var nova = red.primljeno + delta;
			if (nova < 0 || nova > red.potrebno) {
				return new Rezultat { status = Rezultat.statusiRezultata.zabranjenoUnosaVecaKolicinaOdPotrebne,
					poruka = "Primljena količina mora biti između 0 i " + red.potrebno.ToString("0.##") + "." };
			}
			red.primljeno = nova;
			red.tlastchange = DateTime.Now;
			line.primljenoDelta = delta;
			sacuvajRedove(new[] { line });
			linije.ResetItem(linije.IndexOf(line));
			return new Rezultat { status = Rezultat.statusiRezultata.uspesno, entity = line, kolicina = delta };
		}

		/// <summary>
		/// Sets the received quantity of every loaded line to 0.
		/// </summary>
		public void resetKolicina() {
			foreach (var l in linije) {
				l.prijemRed.primljeno = 0;
				l.prijemRed.tlastchange = DateTime.Now;
				l.primljenoDelta = 0;
			}
			sacuvajRedove(linije);
		}

		/// <summary>
		/// Marks the loaded receipts concluded.
		/// </summary>
		public void zakljuciListe() {
			izmeniPrijeme(p => p.zakljucen = true);
		}

		/// <summary>
		/// Closes the loaded receipts and unloads them.
		/// </summary>
		public void closeOrders() {
			izmeniPrijeme(p => p.zatvoren = true);
			linije.Clear();
			Prijemi.Clear();
			Paleta = null;
			priDobID = null;
		}

		/// <summary>
		/// The loaded lines received short of their needed quantity.
		/// </summary>
		public List<NedostajuciArtikal> listaNedostajucih() {
			return linije.Where(l => l.prijemRed.primljeno < l.prijemRed.potrebno).Select(l => new NedostajuciArtikal {
				brojIsporukeDob = l.prisig.brojIsporukeDob, brojPrijema = l.prisig.brojPrijema, artikal = l.art.artikal, opis = l.art.opis,
				potrebno = l.prijemRed.potrebno, primljeno = l.prijemRed.primljeno }).ToList();
		}

		/// <summary>
		/// Makes the pallet with this ID the open one.
		/// </summary>
		public void ucitajPaletu(int plID) {
			Paleta = Skladiste.ucitaj().Palete.FirstOrDefault(p => p.plID == plID);
		}

		/// <summary>
		/// Closes the open pallet.
		/// </summary>
		public void zatvoriPaletu() {
			var plID = Paleta.plID;
			Skladiste.izmeni(s => s.Palete.First(p => p.plID == plID).zatvorena = true);
			Paleta = null;
		}

		/// <summary>
		/// Re-reads the line's quantities and last change from the store into the same object.
		/// </summary>
		public void osveziPodatkeLinije(PrijemKomplet line) {
			var r = Skladiste.ucitaj().Redovi.First(x => x.praID == line.prijemRed.praID);
			line.prijemRed.primljeno = r.primljeno;
			line.prijemRed.potrebno = r.potrebno;
			line.prijemRed.tlastchange = r.tlastchange;
		}

		/// <summary>
		/// The ID of the delivery's pallet with this label, opened, made when new.
		/// </summary>
		public static int otvoriPaletu(int priDobID, string palletReference) {
			var plID = 0;
			Skladiste.izmeni(s => {
				var p = s.Palete.FirstOrDefault(x => x.priDobID == priDobID && x.palletReference == palletReference);
				if (p == null) {
					p = new Paleta { plID = s.Palete.Select(x => x.plID).DefaultIfEmpty().Max() + 1, priDobID = priDobID, palletReference = palletReference };
					s.Palete.Add(p);
				}
				p.zatvorena = false;
				plID = p.plID;
			});
			return plID;
		}

		private void sacuvajRedove(IEnumerable<PrijemKomplet> redovi) {
			Skladiste.izmeni(s => {
				foreach (var l in redovi) {
					var r = s.Redovi.First(x => x.praID == l.prijemRed.praID);
					r.primljeno = l.prijemRed.primljeno;
					r.tlastchange = l.prijemRed.tlastchange;
				}
			});
		}

		private void izmeniPrijeme(Action<PrijemiSignalling> izmena) {
			foreach (var p in Prijemi.Values) {
				izmena(p);
			}
			Skladiste.izmeni(s => s.Prijemi.Where(p => Prijemi.ContainsKey(p.priID)).ToList().ForEach(izmena));
		}

		public void Dispose() {
		}
	}
}
