namespace MSWData.Retdata {
	/// <summary>
	/// Outcome of a change to the receipt lines: the status, the line it touched (entity), the
	/// quantity added and a message for the operator.
	/// </summary>
	public class Rezultat {
		public enum statusiRezultata {
			uspesno,
			system,
			zabranjenoUnosaNijeNaListiZaPrijem,
			zabranjenoUnosaVecaKolicinaOdPotrebne,
			zabranjenoUnosaNeslaganjeKolicinaPD,
			zabranjenoUnosaPaletaNullPD,
			zabranjenoUnosaNemaPrimljenoPD
		}

		public statusiRezultata status { get; set; }
		public object entity { get; set; }
		public decimal? kolicina { get; set; }
		public string poruka { get; set; }
	}
}
