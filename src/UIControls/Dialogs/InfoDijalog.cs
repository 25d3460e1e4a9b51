/*
 * Reuses the Da/Ne dialog layout with one "U redu" button that is both the accept and the cancel
 * button, so Enter and Escape both close it; this Show hides the base Show and returns nothing.
 */
using System.Windows.Forms;

namespace UIControls.Dialogs {
	/// <summary>
	/// Modal message with a single button.
	/// </summary>
	public class InfoDijalog : DaNeDijalog {
		private InfoDijalog(string text, string caption) : base(text, caption) {
		}

		public static new void Show(string text, string caption) {
			using (var dlg = new InfoDijalog(text, caption)) {
				dlg.AcceptButton = dlg.CancelButton = dlg.dodajDugme("U redu", DialogResult.OK);
				dlg.ShowDialog();
			}
		}
	}
}
