using System;
using System.IO;

namespace MSWComms {
	/// <summary>
	/// Sends files from a local folder to the network share (netPath) of the host.
	/// </summary>
	public class NetShareSync : IDisposable {
		private readonly string localPath, netPath;

		public NetShareSync(string localPath, string netPath, string host, string user, string pass) {
			this.localPath = localPath;
			this.netPath = netPath;
		}

		/// <summary>
		/// Copies the named file to the share; throws when it cannot (no share folder, or the file
		/// is there and overwrite is false).
		/// </summary>
		public void UploadFile(string name, bool overwrite) {
			File.Copy(Path.Combine(localPath, name), Path.Combine(netPath, name), overwrite);
		}

		public void Dispose() {
		}
	}
}
