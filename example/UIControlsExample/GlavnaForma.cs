using System.Windows.Forms;
using UIControls;

namespace UIControlsExample {
	/// <summary>
	/// Hosts PrijemCTL and shows what its two events carry.
	/// </summary>
	public class GlavnaForma : Form {
		public GlavnaForma() {
			this.Text = "Prijem robe";
			this.ClientSize = new System.Drawing.Size(1100, 564);
			var prijem = new PrijemCTL() { Dock = DockStyle.Fill, Name = "prijem" };
			prijem.prikaziEtikete += (s, e) => MessageBox.Show("Očitane etikete.", "Etikete");
			prijem.prikaziPaletu += (s, plID) => MessageBox.Show("Paleta ID: " + plID, "Paleta");
			this.Controls.Add(prijem);
		}
	}
}
