/*
 * Builds a fixed-size modal dialog around a message label that is sized to its text, with a strip
 * of buttons along the bottom that subclasses fill through dodajDugme. Show adds Ne as the cancel
 * button and Da as the accept button. Escape and any close other than Da give No.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UIControls.Dialogs {
	/// <summary>
	/// Modal question with the buttons Da and Ne; Show returns DialogResult.Yes or No.
	/// </summary>
	public class DaNeDijalog : Form {
		private FlowLayoutPanel pnl_dugmad;

		protected DaNeDijalog(string text, string caption) {
			this.Text = caption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
			var lbl_poruka = new Label() { Text = text, Location = new Point(12, 12) };
			// Asks for the preferred size at a proposed width of 460, so long text wraps instead
			// of widening the dialog.
			lbl_poruka.Size = lbl_poruka.GetPreferredSize(new Size(460, 0));
			// Width is at least 300, and 64 is added under the label for the 40-high button strip
			// and margins; a 200×30 label gives a 300×94 client area.
			this.ClientSize = new Size(Math.Max(300, lbl_poruka.Width + 24), lbl_poruka.Height + 64);
			// RightToLeft puts the first button added at the right edge, so Ne, which Show adds
			// first, ends up to the right of Da.
			pnl_dugmad = new FlowLayoutPanel() { FlowDirection = FlowDirection.RightToLeft, Height = 40, Dock = DockStyle.Bottom, Padding = new Padding(6) };
			this.Controls.Add(lbl_poruka);
			this.Controls.Add(pnl_dugmad);
		}

		protected Button dodajDugme(string text, DialogResult rezultat) {
			// The name comes from the result, for example "btn_Yes".
			var btn = new Button() { Text = text, DialogResult = rezultat, Name = "btn_" + rezultat };
			pnl_dugmad.Controls.Add(btn);
			return btn;
		}

		public static DialogResult Show(string text, string caption) {
			using (var dlg = new DaNeDijalog(text, caption)) {
				dlg.CancelButton = dlg.dodajDugme("Ne", DialogResult.No);
				dlg.AcceptButton = dlg.dodajDugme("Da", DialogResult.Yes);
				// Closing from the title bar gives Cancel, which falls through to No here.
				return dlg.ShowDialog() == DialogResult.Yes ? DialogResult.Yes : DialogResult.No;
			}
		}
	}
}
