using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MSWData.CrossReference;

namespace MSWComponents.CrossRefProc {
	/// <summary>
	/// Collects a scanner's characters; on Enter ('\r') resolves the text against the cached
	/// barcodes of the active receipts and raises gotBarcode.
	/// </summary>
	public class BarCodeProcessor<T> : IDisposable where T : ICrossRefLoader, new() {
		private StringBuilder buffer = new StringBuilder();
		private List<BarcodeCrossRef> cache = new List<BarcodeCrossRef>();

		public event EventHandler<CPEventArgs> gotBarcode;

		/// <summary>
		/// Adds the character to the buffer; '\r' ends a non-empty read, empties the buffer and
		/// raises gotBarcode with the known barcode, or the raw text (gotBarkod false).
		/// </summary>
		public void processCharacter(char c) {
			if (c != '\r') {
				buffer.Append(c);
				return;
			}
			if (buffer.Length == 0) {
				return;
			}
			var tekst = buffer.ToString();
			buffer.Clear();
			var bc = cache.FirstOrDefault(b => b.barkod == tekst) ?? new BarcodeCrossRef { gotBarkod = false, barkod = tekst };
			gotBarcode?.Invoke(this, new CPEventArgs { BarCode = bc });
		}

		public string getBuffer() {
			return buffer.ToString();
		}

		public void setBuffer(string tekst) {
			buffer = new StringBuilder(tekst);
		}

		public void clearBuffer() {
			buffer.Clear();
		}

		/// <summary>
		/// Loads the barcodes of these receipts' articles.
		/// </summary>
		public void updateCache(int[] priIDs) {
			cache = new T().ucitaj(priIDs);
		}

		/// <summary>
		/// The first cached barcode of the article, or null.
		/// </summary>
		public BarcodeCrossRef findBestBarcodeForArtID(int artID) {
			return cache.FirstOrDefault(b => b.artID == artID);
		}

		public void Dispose() {
			gotBarcode = null;
			cache.Clear();
		}
	}

	public class CPEventArgs : EventArgs {
		public BarcodeCrossRef BarCode { get; set; }
	}
}
