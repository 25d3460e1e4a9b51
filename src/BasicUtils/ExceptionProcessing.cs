using System;
using System.Text;

namespace BasicUtils {
	public static class ExceptionProcessing {
		/// <summary>
		/// The exception's message followed by each inner exception's message, one per line.
		/// </summary>
		public static string ExtractMessage(Exception ex) {
			var sb = new StringBuilder(ex.Message);
			for (var e = ex.InnerException; e != null; e = e.InnerException) {
				sb.AppendLine().Append(e.Message);
			}
			return sb.ToString();
		}
	}
}
