using System.Linq;

namespace MSWData.MSWArtikli {
	public static class ArtikalLookup {
		/// <summary>
		/// The article with this ID from the store, or null when unknown.
		/// </summary>
		public static Artikal lookupArtikal(int artID) {
			return Skladiste.ucitaj().Artikli.FirstOrDefault(a => a.artID == artID);
		}
	}
}
