using System.Configuration;

namespace MSWData {
	/// <summary>
	/// Settings of the host program, read from its app config (appSettings, same keys) on first
	/// use; each can be set in code.
	/// </summary>
	public static class Preferences {
		private static string _dataPath, _labelPrinter, _documentPrinter, _saljiNaShare, _netPath, _netHost, _netUser, _netPass;

		private static string procitaj(ref string polje, string kljuc) {
			return polje ?? (polje = ConfigurationManager.AppSettings[kljuc]);
		}

		/// <summary>Folder of the store file and the saved reports.</summary>
		public static string dataPath { get { return procitaj(ref _dataPath, "dataPath"); } set { _dataPath = value; } }
		public static string labelPrinter { get { return procitaj(ref _labelPrinter, "labelPrinter"); } set { _labelPrinter = value; } }
		public static string documentPrinter { get { return procitaj(ref _documentPrinter, "documentPrinter"); } set { _documentPrinter = value; } }
		/// <summary>Whether reports are also copied to the network share.</summary>
		public static bool SaljiNaShare {
			get { bool b; return bool.TryParse(procitaj(ref _saljiNaShare, "SaljiNaShare"), out b) && b; }
			set { _saljiNaShare = value.ToString(); }
		}
		public static string NetPath { get { return procitaj(ref _netPath, "NetPath"); } set { _netPath = value; } }
		public static string NetHost { get { return procitaj(ref _netHost, "NetHost"); } set { _netHost = value; } }
		public static string NetUser { get { return procitaj(ref _netUser, "NetUser"); } set { _netUser = value; } }
		public static string NetPass { get { return procitaj(ref _netPass, "NetPass"); } set { _netPass = value; } }
	}
}
