using System;
using MSWData.MSWArtikli;

namespace MSWData.Prijem {
	/// <summary>
	/// One line of a receipt with everything the grid shows of it.
	/// </summary>
	public class PrijemKomplet {
		public PrijemRed prijemRed { get; set; }
		public Artikal art { get; set; }
		public JedinicaMere jed { get; set; }
		public PrijemiSignalling prisig { get; set; }
		public decimal primljenoDelta { get; set; }
	}

	public class PrijemRed {
		public int praID { get; set; }
		public int priID { get; set; }
		public int brReda { get; set; }
		public int artID { get; set; }
		public decimal potrebno { get; set; }
		public decimal primljeno { get; set; }
		public DateTime? tlastchange { get; set; }
	}

	/// <summary>
	/// A receipt (order) of a supplier's delivery.
	/// </summary>
	public class PrijemiSignalling {
		public int priID { get; set; }
		public int priDobID { get; set; }
		public string brojPrijema { get; set; }
		public string brojIsporukeDob { get; set; }
		public bool zakljucen { get; set; }
		public bool zatvoren { get; set; }
		public PrijemiHeder PrijemiHederi { get; set; }
	}

	public class PrijemiHeder {
		public string brojDobavljaca { get; set; }
		public string imeDobavljaca { get; set; }
	}

	/// <summary>
	/// An article's label: the template per article, and each issued label with its copies.
	/// </summary>
	public class DeklaracijaData {
		public int artID { get; set; }
		public string artikal { get; set; }
		public string opis { get; set; }
		public int? bkID { get; set; }
		public string barkodstr { get; set; }
		public int praID { get; set; }
		public short brojKopija { get; set; }
		public bool deljena { get; set; }
	}

	public class Paleta {
		public int plID { get; set; }
		public int priDobID { get; set; }
		public string palletReference { get; set; }
		public bool zatvorena { get; set; }
	}

	/// <summary>
	/// A line short of its quantity, for the discrepancy list.
	/// </summary>
	public class NedostajuciArtikal {
		public string brojIsporukeDob { get; set; }
		public string brojPrijema { get; set; }
		public string artikal { get; set; }
		public string opis { get; set; }
		public decimal potrebno { get; set; }
		public decimal primljeno { get; set; }
		public decimal nedostaje { get { return potrebno - primljeno; } }
	}
}
