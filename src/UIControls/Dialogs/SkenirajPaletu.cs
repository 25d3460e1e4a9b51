using System;
using System.Drawing;
using System.Windows.Forms;
using MSWData.Prijem;

namespace UIControls.Dialogs {
	/// <summary>
	/// The pallet label of the delivery is scanned or typed; OK gives plID of that pallet, made in
	/// the store when it is new. An empty reference is not accepted.
	/// </summary>
	public class SkenirajPaletu : Form {
		private int priDobID;
		private TextBox txt_paleta;
		public int plID { get; private set; }

		public SkenirajPaletu(int priDobID) {
			this.priDobID = priDobID;
			this.Text = "Paleta";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
			this.ClientSize = new Size(300, 100);
			var lbl = new Label() { Text = "Skenirajte etiketu palete:", AutoSize = true, Location = new Point(12, 12) };
			txt_paleta = new TextBox() { Name = "txt_paleta", Location = new Point(12, 32), Width = 276 };
			var btn_ok = new Button() { Text = "U redu", Name = "btn_ok", Location = new Point(132, 64) };
			var btn_odustani = new Button() { Text = "Odustani", DialogResult = DialogResult.Cancel, Location = new Point(213, 64) };
			btn_ok.Click += btn_ok_Click;
			this.Controls.AddRange(new Control[] { lbl, txt_paleta, btn_ok, btn_odustani });
			this.AcceptButton = btn_ok;
			this.CancelButton = btn_odustani;
		}

		private void btn_ok_Click(object sender, EventArgs e) {
			var referenca = txt_paleta.Text.Trim();
			if (referenca.Length == 0) {
				txt_paleta.Focus();
				return;
			}
			plID = AktivniPrijemi.otvoriPaletu(priDobID, referenca);
			this.DialogResult = DialogResult.OK;
		}
	}
}
