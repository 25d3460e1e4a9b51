/*
 * Supplies a RadListView whose items are drawn by a custom tile, KorpeVisualItem, instead of the
 * default icon item. Each tile builds its child labels once, as a horizontal row holding two
 * vertical columns. It fills them whenever the list synchronizes it with its bound data item. On
 * the first synchronization that has data, a tile looks up the positions of four fields by name
 * and keeps them. Later synchronizations read values by those positions, format a code and a count
 * line, pick a background colour from the count and show an active marker.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Layouts;

namespace UIControls.MojeKorpe {
    public class KorpeList: RadListView {
        public KorpeList() {
            // Every visual item the list creates goes through this handler, so all items get the
            // custom tile instead of the base type.
            VisualItemCreating += new ListViewVisualItemCreatingEventHandler(OnVisualItemCreating);
        }

        private void OnVisualItemCreating(Object sender, ListViewVisualItemCreatingEventArgs e) {
            e.VisualItem = new KorpeVisualItem();
        }
    }

    public class KorpeVisualItem : IconListViewVisualItem {
        private StackLayoutPanel stackLayout;
        private StackLayoutPanel rightstackLayout;
        private StackLayoutPanel leftstackLayout;
        private LightVisualElement KorpaElement;
        private LightVisualElement KolicinaElement;
        private LightVisualElement DokumentElement;

        private static Color korpaPuna = Color.FromArgb(255, 232, 187, 187);
        private static Color korpaPrazna = Color.FromArgb(255, 196, 232, 187);

        /// <summary>
        /// Field positions cached per tile. They stay null until a synchronization sees non-null
        /// Data, and are then reused for every later item shown in that tile.
        /// </summary>
        private int? dI_korpa = null;
        private int? dI_inkol = null;
        private int? dI_inart = null;
        private int? dI_actk = null;

        protected override void CreateChildElements() {
            base.CreateChildElements();

            this.stackLayout = new StackLayoutPanel();
            this.stackLayout.Orientation = Orientation.Horizontal;

            this.rightstackLayout = new StackLayoutPanel();
            this.rightstackLayout.Orientation = Orientation.Vertical;

            this.leftstackLayout = new StackLayoutPanel();
            this.leftstackLayout.Orientation = Orientation.Vertical;

            this.KorpaElement = new LightVisualElement();
            this.KorpaElement.TextAlignment = ContentAlignment.MiddleLeft;
            this.KorpaElement.Margin = new Padding(0, 0, 0, 0);
            this.KorpaElement.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.rightstackLayout.Children.Add(KorpaElement);

            this.KolicinaElement = new LightVisualElement();
            this.KolicinaElement.TextAlignment = ContentAlignment.MiddleLeft;
            this.KolicinaElement.Margin = new Padding(0, 0, 0, 0);
            this.KolicinaElement.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.rightstackLayout.Children.Add(KolicinaElement);

            this.DokumentElement = new LightVisualElement();
            this.DokumentElement.TextAlignment = ContentAlignment.MiddleLeft;
            this.DokumentElement.Margin = new Padding(1, 0, 1, 0);
            this.DokumentElement.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.leftstackLayout.Children.Add(DokumentElement);

            // rightstackLayout is added first, so in the horizontal row it sits before
            // leftstackLayout.
            this.stackLayout.Children.Add(this.rightstackLayout);
            this.stackLayout.Children.Add(this.leftstackLayout);
            this.Children.Add(this.stackLayout);

            this.Padding = new Padding(1);
            this.DrawBorder = false;
            this.DrawFill = true;
            this.GradientStyle = GradientStyles.Solid;
            // Base text is cleared so only the child labels carry text.
            this.Text = null;

        }

        protected override void SynchronizeProperties() {
            base.SynchronizeProperties();
            if (Data != null && dI_korpa == null) { 
                dI_korpa = Data.IndexOf("kpID");
                dI_inkol = Data.IndexOf("inKol");
                dI_inart = Data.IndexOf("inArt");
                dI_actk = Data.IndexOf("aktivna");
                
            }
            this.Text = "";
            // Formats the first field with three digits: an integer kpID of 7 gives K007, and 1234
            // gives K1234.
            this.KorpaElement.Text = string.Format("K{0:000}",Data[(int)dI_korpa]);
            int inKol = Convert.ToInt32(Data[(int)dI_inkol]);
            int inArt = Convert.ToInt32(Data[(int)dI_inart]);
            // With inKol 12 and inArt 3 this reads "12 komadi, 3 artikala".
            this.KolicinaElement.Text = String.Format("{0:G} komadi, {1:G} artikala", inKol, inArt);
            // Zero pieces selects korpaPrazna (196, 232, 187), and any other count, negative
            // included, selects korpaPuna (232, 187, 187). Both branches set the colour, so no
            // earlier value stays on the tile.
            if (inKol == 0) {
                this.BackColor = korpaPrazna;
            } else { 
                this.BackColor = korpaPuna;
            }
            // A false flag sets an empty label instead of leaving the text an earlier item put
            // there.
            if (Convert.ToBoolean(Data[(int)dI_actk])) {
                this.DokumentElement.Text = "Aktivna";
            } else {
                this.DokumentElement.Text = "";
            }
        }
    }
}
