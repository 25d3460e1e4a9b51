namespace SELVAROData {
	/// <summary>
	/// A basket's share of an order line: quantity put in (inkol) and taken out (outkol).
	/// </summary>
	public class PorudzbineZadaciLinijeKorpe {
		public int kpID { get; set; }
		public decimal inkol { get; set; }
		public decimal outkol { get; set; }
	}
}
