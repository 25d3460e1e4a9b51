using System;
using System.Collections.Generic;
using System.Linq;

namespace MSWData.Prijem {
	/// <summary>
	/// Label templates of the articles on the active receipts, and the record of issued labels.
	/// </summary>
	public class AktivneDeklaracijePrijema : IDisposable {
		private Dictionary<int, DeklaracijaData> cache = new Dictionary<int, DeklaracijaData>();

		/// <summary>
		/// Caches the templates of the articles on these receipts.
		/// </summary>
		public void loadDeklaracijeCache(int[] priIDs) {
			var s = Skladiste.ucitaj();
			var artIDs = new HashSet<int>(s.Redovi.Where(r => priIDs.Contains(r.priID)).Select(r => r.artID));
			cache = s.Deklaracije.Where(d => artIDs.Contains(d.artID)).GroupBy(d => d.artID).ToDictionary(g => g.Key, g => g.First());
		}

		/// <summary>
		/// A copy of the article's cached template, or null.
		/// </summary>
		public DeklaracijaData getDeklaracijaByArtID(int artID) {
			DeklaracijaData d;
			if (!cache.TryGetValue(artID, out d)) {
				return null;
			}
			return new DeklaracijaData { artID = d.artID, artikal = d.artikal, opis = d.opis, bkID = d.bkID, barkodstr = d.barkodstr,
				praID = d.praID, brojKopija = d.brojKopija, deljena = d.deljena };
		}

		/// <summary>
		/// Records an issued label; null is ignored.
		/// </summary>
		public void registrujDeklaraciju(DeklaracijaData deklaracija) {
			if (deklaracija != null) {
				Skladiste.izmeni(s => s.IzdateDeklaracije.Add(deklaracija));
			}
		}

		public void Dispose() {
		}
	}
}
