namespace MSWData.MSWArtikli {
	/// <summary>
	/// An article: number, description, packing factor (pieces a scan adds) and shelf addresses.
	/// </summary>
	public class Artikal {
		public int artID { get; set; }
		public string artikal { get; set; }
		public string opis { get; set; }
		public decimal faktorp { get; set; }
		public string adrpolice { get; set; }
		public string adrpolice2 { get; set; }
		public int jmID { get; set; }
	}

	public class JedinicaMere {
		public int jmID { get; set; }
		public string sifraJM { get; set; }
	}
}
