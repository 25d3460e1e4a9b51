using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MSWData.MSWArtikli;
using MSWData.Prijem;

namespace MSWData {
	/// <summary>
	/// The data store: one XML file "prijem.xml" in Preferences.dataPath with receipts, their
	/// lines, articles, units, barcodes, label templates, issued labels and pallets.
	/// </summary>
	public class Skladiste {
		public List<PrijemiSignalling> Prijemi { get; set; } = new List<PrijemiSignalling>();
		public List<PrijemRed> Redovi { get; set; } = new List<PrijemRed>();
		public List<Artikal> Artikli { get; set; } = new List<Artikal>();
		public List<JedinicaMere> JediniceMere { get; set; } = new List<JedinicaMere>();
		public List<ArtikalBarkod> Barkodovi { get; set; } = new List<ArtikalBarkod>();
		/// <summary>Label template per article.</summary>
		public List<DeklaracijaData> Deklaracije { get; set; } = new List<DeklaracijaData>();
		/// <summary>Labels issued (printed or registered).</summary>
		public List<DeklaracijaData> IzdateDeklaracije { get; set; } = new List<DeklaracijaData>();
		public List<Paleta> Palete { get; set; } = new List<Paleta>();

		private static readonly XmlSerializer ser = new XmlSerializer(typeof(Skladiste));
		// The scan path and the label printing thread both change the file.
		private static readonly object brava = new object();

		private static string putanja { get { return Path.Combine(Preferences.dataPath, "prijem.xml"); } }

		/// <summary>
		/// Reads the store from its file, fresh on each call; an empty store when there is no file.
		/// </summary>
		public static Skladiste ucitaj() {
			lock (brava) {
				if (!File.Exists(putanja)) {
					return new Skladiste();
				}
				using (var r = File.OpenRead(putanja)) {
					return (Skladiste)ser.Deserialize(r);
				}
			}
		}

		/// <summary>
		/// Writes the whole store to its file.
		/// </summary>
		public void sacuvaj() {
			lock (brava) {
				using (var w = new StreamWriter(putanja)) {
					ser.Serialize(w, this);
				}
			}
		}

		/// <summary>
		/// Reads, changes and writes the store as one step.
		/// </summary>
		internal static void izmeni(Action<Skladiste> izmena) {
			lock (brava) {
				var s = ucitaj();
				izmena(s);
				s.sacuvaj();
			}
		}
	}

	/// <summary>
	/// A barcode of an article.
	/// </summary>
	public class ArtikalBarkod {
		public int barkodID { get; set; }
		public int artID { get; set; }
		public string barkod { get; set; }
	}
}
