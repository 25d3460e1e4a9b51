namespace SELVAROData.DokumentTreking {
	/// <summary>
	/// A tracked document as its tile shows it: number, status text, station, user and status ID
	/// (2 active, 3 suspended).
	/// </summary>
	public class DokumentListData {
		public string brojDokumenta { get; set; }
		public string status { get; set; }
		public string imeStanice { get; set; }
		public string imeKorisnika { get; set; }
		public byte stID { get; set; }
	}
}
