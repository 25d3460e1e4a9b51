namespace MSWData.CrossReference {
	/// <summary>
	/// A scanned text resolved against the known barcodes: gotBarkod is true when it is a known
	/// barcode of artID, otherwise barkod holds the raw text.
	/// </summary>
	public class BarcodeCrossRef {
		public bool gotBarkod { get; set; }
		public int artID { get; set; }
		public string barkod { get; set; }
		public int? barkodID { get; set; }
	}
}
