/*
 * Supplies a RadListView whose items are drawn as DokumentVisualItem tiles with four small labels.
 * Each tile creates its layout once: a horizontal row with one column holding the number and
 * status and one holding the station and user names. On every synchronization it reads five fields
 * by name from the bound data item. It converts them to text or a byte and chooses the background
 * colour from the status number.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Layouts;

namespace UIControls.MojiDokumenti {
    public class DokumentList : RadListView {
        public DokumentList() {
            // Each item created by the list is given a DokumentVisualItem, so the base tile never
            // appears.
            VisualItemCreating += new ListViewVisualItemCreatingEventHandler(OnVisualItemCreating);
        }

        private void OnVisualItemCreating(Object sender, ListViewVisualItemCreatingEventArgs e) {
            e.VisualItem = new DokumentVisualItem();
        }
    }

    public class DokumentVisualItem : IconListViewVisualItem {
        private StackLayoutPanel stackLayout;
        private StackLayoutPanel rightstackLayout;
        private StackLayoutPanel leftstackLayout;
        private LightVisualElement BrDokElement;
        private LightVisualElement StatusElement;
        private LightVisualElement StanicaElement;
        private LightVisualElement KorisnikElement;

        protected override void CreateChildElements() {
            base.CreateChildElements();

            this.stackLayout = new StackLayoutPanel();
            this.stackLayout.Orientation = Orientation.Horizontal;

            this.rightstackLayout = new StackLayoutPanel();
            this.rightstackLayout.Orientation = Orientation.Vertical;

            this.leftstackLayout = new StackLayoutPanel();
            this.leftstackLayout.Orientation = Orientation.Vertical;

            // Fonts differ by role: 8 pt bold for the number, 7 pt bold for status, 7 pt italic
            // for station and 7 pt regular for user.
            this.BrDokElement = new LightVisualElement();
            this.BrDokElement.TextAlignment = ContentAlignment.MiddleLeft;
            this.BrDokElement.Margin = new Padding(0, 0, 0, 0);
            this.BrDokElement.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.rightstackLayout.Children.Add(BrDokElement);

            this.StatusElement = new LightVisualElement();
            this.StatusElement.TextAlignment = ContentAlignment.MiddleLeft;
            this.StatusElement.Margin = new Padding(0, 0, 0, 0);
            this.StatusElement.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.rightstackLayout.Children.Add(StatusElement);

            this.StanicaElement = new LightVisualElement();
            this.StanicaElement.TextAlignment = ContentAlignment.MiddleLeft;
            this.StanicaElement.Margin = new Padding(1, 0, 1, 0);
            this.StanicaElement.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            this.leftstackLayout.Children.Add(StanicaElement);
            
            this.KorisnikElement = new LightVisualElement();
            this.KorisnikElement.TextAlignment = ContentAlignment.MiddleLeft;
            this.KorisnikElement.Margin = new Padding(1, 0, 1, 0);
            this.KorisnikElement.Font = new System.Drawing.Font("Segoe UI", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.leftstackLayout.Children.Add(KorisnikElement);

            // The column added first, rightstackLayout, comes first in the row, so number and
            // status precede station and user.
            this.stackLayout.Children.Add(this.rightstackLayout);
            this.stackLayout.Children.Add(this.leftstackLayout);
            this.Children.Add(this.stackLayout);
            
            this.Padding = new Padding(1);
            this.DrawBorder = false;
            this.DrawFill = true;
            this.GradientStyle = GradientStyles.Solid;
            // Null base text keeps the tile's own text from drawing over the labels.
            this.Text = null;

        }

        /// <summary>
        /// These are the same colour values the basket tiles use: status 2 gets (232, 187, 187) and
        /// status 3 gets (196, 232, 187).
        /// </summary>
        private static Color aktivanDokument = Color.FromArgb(255, 232,187,187);
        private static Color suspendovanDokument = Color.FromArgb(255, 196, 232, 187);

        /// <summary>
        /// Fields are read by name on every call, so there is no cached position that has to be
        /// kept in step with the data.
        /// </summary>
        protected override void SynchronizeProperties() {
            base.SynchronizeProperties();
            this.Text = "";
            // Convert.ToString turns a null value into an empty string, so a missing value shows
            // as a blank label.
            this.BrDokElement.Text = Convert.ToString(Data["brojDokumenta"]);
            this.StatusElement.Text = Convert.ToString(Data["status"]);
            this.StanicaElement.Text = Convert.ToString(Data["imeStanice"]);
            this.KorisnikElement.Text = Convert.ToString(Data["imeKorisnika"]);
            // Convert.ToByte gives 0 for null, which falls through to the cleared colour. A value
            // outside 0 to 255 throws OverflowException. For example, stID 3 selects
            // suspendovanDokument.
            byte actStatus = Convert.ToByte(Data["stID"]);
            // Status 2 and 3 have their own colour; any other value clears the colour that a
            // reused tile may hold from a previous item.
            if (actStatus == 2) {
                this.BackColor = aktivanDokument;
            } else {
                if (actStatus == 3) {
                    this.BackColor = suspendovanDokument;
                } else {
                    this.BackColor = Color.Empty;
                }

            }
        }
    }
}
