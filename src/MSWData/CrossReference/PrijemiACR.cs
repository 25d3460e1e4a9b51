using System.Collections.Generic;
using System.Linq;

namespace MSWData.CrossReference {
	/// <summary>
	/// Loads the known barcodes for a set of receipts.
	/// </summary>
	public interface ICrossRefLoader {
		List<BarcodeCrossRef> ucitaj(int[] priIDs);
	}

	/// <summary>
	/// The barcodes of the articles on the lines of the given receipts.
	/// </summary>
	public class PrijemiACR : ICrossRefLoader {
		public List<BarcodeCrossRef> ucitaj(int[] priIDs) {
			var s = Skladiste.ucitaj();
			var artIDs = new HashSet<int>(s.Redovi.Where(r => priIDs.Contains(r.priID)).Select(r => r.artID));
			return s.Barkodovi.Where(b => artIDs.Contains(b.artID))
				.Select(b => new BarcodeCrossRef { gotBarkod = true, artID = b.artID, barkod = b.barkod, barkodID = b.barkodID }).ToList();
		}
	}
}
