/*
 * Provides a pop-up panel that shows two document tile lists stacked in a split container. The
 * list labelled "Moje porudžbine" is on top and "Sve porudžbine" is below. Each list is bound
 * through a property that moves a ListChanged subscription to the new BindingList. That handler
 * puts the list's vertical scroll back where it was last recorded. The small bottom button both
 * closes and resizes: a press followed by a vertical drag of more than 5 pixels changes the panel
 * height. A press and release without a drag hides the panel and raises Close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Layouts;

using SELVAROData.DokumentTreking;
using Telerik.WinControls.Data;

namespace UIControls.MojiDokumenti {
    public class MoPoPopupPanel : UserControl {
        private SplitContainer sc_Master;
        private Label lbl_mp;
        private Label lbl_svep;
        private DokumentList plist_moje;
        private System.ComponentModel.IContainer components;
        private BindingSource dataBindingSource_mp;
        private BindingList<SELVAROData.DokumentTreking.DokumentListData> _sviDokumenti = null;
        private BindingList<SELVAROData.DokumentTreking.DokumentListData> _mojiDokumenti = null;

        /// <summary>
        /// These hold the last recorded scroll values, taken on mouse moves over each list and
        /// after a drag. resizing turns true once a drag passes the threshold, mouseDown tracks the
        /// held button, and PrevPoint is the screen point of the last applied height change.
        /// </summary>
        int sviPrevV, mojiPrevV;
        bool resizing=false;
        bool mouseDown = false;
        Point PrevPoint;

        private ZendeTix.SmallIconButton btn_close;

        private DokumentList plist_sve;
        private BindingSource dataBindingSource_sp;
        public event EventHandler Close;

        public MoPoPopupPanel() {
            this.InitializeComponent();
        }

        public BindingList<DokumentListData> sviDokumenti {
            get {
                return _sviDokumenti;
            }

            // Order matters: the handler is removed from the old list before the field changes, so
            // a replaced list no longer moves this panel's scroll. A null value unbinds the tile
            // list and hooks nothing.
            set {
                if (_sviDokumenti != null) {
                    _sviDokumenti.ListChanged -= new ListChangedEventHandler(_sviDokumenti_ListChanged);
                }

                this._sviDokumenti = value;
                plist_sve.DataSource = this._sviDokumenti;

                if (_sviDokumenti != null) {
                    _sviDokumenti.ListChanged += new ListChangedEventHandler(_sviDokumenti_ListChanged);
                }
            }
        }

        public BindingList<DokumentListData> mojiDokumenti {
            get {
                return _mojiDokumenti;
            }

            set {
                if (_mojiDokumenti != null) {
                    _mojiDokumenti.ListChanged -= new ListChangedEventHandler(_mojiDokumenti_ListChanged);
                }

                this._mojiDokumenti = value;
                plist_moje.DataSource = this._mojiDokumenti;

                if (_mojiDokumenti != null) {
                    _mojiDokumenti.ListChanged += new ListChangedEventHandler(_mojiDokumenti_ListChanged);
                }
            }
        }

        /// <summary>
        /// Restores the saved scroll value, clamped to the bar's Maximum. With sviPrevV 120 and
        /// Maximum 80, the value becomes 80.
        /// </summary>
        private void _sviDokumenti_ListChanged(object sender, ListChangedEventArgs e) {
            if (plist_sve.ListViewElement.ViewElement.VScrollBar.Value != sviPrevV) {
                if (plist_sve.ListViewElement.ViewElement.VScrollBar.Maximum > sviPrevV) {
                    plist_sve.ListViewElement.ViewElement.VScrollBar.Value = sviPrevV;
                } else {
                    plist_sve.ListViewElement.ViewElement.VScrollBar.Value = plist_sve.ListViewElement.ViewElement.VScrollBar.Maximum;
                }

            }
        }

        private void _mojiDokumenti_ListChanged(object sender, ListChangedEventArgs e) {
            if (plist_moje.ListViewElement.ViewElement.VScrollBar.Value != mojiPrevV) {
                if (plist_moje.ListViewElement.ViewElement.VScrollBar.Maximum > mojiPrevV) {
                    plist_moje.ListViewElement.ViewElement.VScrollBar.Value = mojiPrevV;
                } else {
                    plist_moje.ListViewElement.ViewElement.VScrollBar.Value = plist_moje.ListViewElement.ViewElement.VScrollBar.Maximum;
                }
            }
        }

        /// <summary>
        /// ListChanged is unhooked before the list references are dropped, so a list that outlives
        /// the panel no longer calls these handlers.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (_sviDokumenti != null) {
                _sviDokumenti.ListChanged -= new ListChangedEventHandler(_sviDokumenti_ListChanged);
                _sviDokumenti = null;
            }
            if (_mojiDokumenti != null) {
                _mojiDokumenti.ListChanged -= new ListChangedEventHandler(_mojiDokumenti_ListChanged);
                _mojiDokumenti = null;
            }

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The delegate is copied first so the null check and the call see the same subscribers.
        /// </summary>
        private void OnClose() {
            EventHandler handler = this.Close;
            if (handler != null) {
                handler(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Each press starts as a possible click, and resizing stays false until resize sees enough
        /// movement.
        /// </summary>
        private void startPosition(Point startLocation) {
            resizing = false;
            PrevPoint = startLocation;
        }

        /// <summary>
        /// The 5-pixel threshold applies only before a drag starts. Example: after a press at Y
        /// 400, a move to 403 does nothing. A move to 410 adds 10 to Height and sets PrevPoint to
        /// 410, and a later move to 412 adds 2 more. Moving up shrinks the panel, and without
        /// mouseDown nothing changes.
        /// </summary>
        private void resize(Point newLocation) {
            int deltaY = newLocation.Y - PrevPoint.Y;

            if ( resizing || Math.Abs(deltaY) > 5) {
                if (mouseDown) { 
                    resizing = true;
                    this.Height += deltaY;
                    PrevPoint = newLocation;
                }
            }
        }


        /// <summary>
        /// Keeps mojiPrevV current as the pointer moves over the list, and passes the position on
        /// while a drag is active. Converting to screen coordinates makes points from the list and
        /// the button comparable.
        /// </summary>
        private void plist_moje_MouseMove(object sender, MouseEventArgs e) {
            mojiPrevV = plist_moje.ListViewElement.ViewElement.VScrollBar.Value;
            if (resizing) {
                resize(((Control)sender).PointToScreen(e.Location));
            }
        }

        private void plist_sve_MouseMove(object sender, MouseEventArgs e) {
            sviPrevV = plist_sve.ListViewElement.ViewElement.VScrollBar.Value;
            if (resizing) {
                resize(((Control)sender).PointToScreen(e.Location));
            }
        }

        private void btn_close_MouseDown(object sender, MouseEventArgs e) {
            mouseDown = true;
            startPosition(((Control)sender).PointToScreen(e.Location));
        }

        /// <summary>
        /// Every move over the button is passed on, and resize itself ignores moves when no button
        /// is held.
        /// </summary>
        private void btn_close_MouseMove(object sender, MouseEventArgs e) {
            resize(((Control)sender).PointToScreen(e.Location));
        }

        /// <summary>
        /// Releasing without a drag counts as a click. After a drag, both lists' current scroll
        /// values are saved so the ListChanged handlers restore those instead of older ones.
        /// </summary>
        private void btn_close_MouseUp(object sender, MouseEventArgs e) {
            mouseDown = false;
            if (!resizing) {
                this.Visible = false;
                OnClose();
            } else {
                mojiPrevV = plist_moje.ListViewElement.ViewElement.VScrollBar.Value;
                sviPrevV = plist_sve.ListViewElement.ViewElement.VScrollBar.Value;
            }
        }

        /// <summary>
        /// Lays out the split container with plist_moje and its label in the top panel and
        /// plist_sve and its label in the bottom one. It also anchors the button to the bottom edge
        /// and sets each list element's borders to zero.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.sc_Master = new System.Windows.Forms.SplitContainer();
            this.lbl_mp = new System.Windows.Forms.Label();
            this.lbl_svep = new System.Windows.Forms.Label();
            this.dataBindingSource_mp = new System.Windows.Forms.BindingSource(this.components);
            this.dataBindingSource_sp = new System.Windows.Forms.BindingSource(this.components);
            this.btn_close = new ZendeTix.SmallIconButton();
            this.plist_moje = new UIControls.MojiDokumenti.DokumentList();
            this.plist_sve = new UIControls.MojiDokumenti.DokumentList();
            ((System.ComponentModel.ISupportInitialize)(this.sc_Master)).BeginInit();
            this.sc_Master.Panel1.SuspendLayout();
            this.sc_Master.Panel2.SuspendLayout();
            this.sc_Master.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource_mp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource_sp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plist_moje)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plist_sve)).BeginInit();
            this.SuspendLayout();
            // 
            // sc_Master
            // 
            this.sc_Master.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.sc_Master.Location = new System.Drawing.Point(3, 3);
            this.sc_Master.Name = "sc_Master";
            this.sc_Master.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sc_Master.Panel1
            // 
            this.sc_Master.Panel1.Controls.Add(this.plist_moje);
            this.sc_Master.Panel1.Controls.Add(this.lbl_mp);
            // 
            // sc_Master.Panel2
            // 
            this.sc_Master.Panel2.Controls.Add(this.plist_sve);
            this.sc_Master.Panel2.Controls.Add(this.lbl_svep);
            this.sc_Master.Size = new System.Drawing.Size(247, 285);
            this.sc_Master.SplitterDistance = 141;
            this.sc_Master.SplitterWidth = 10;
            this.sc_Master.TabIndex = 0;
            // 
            // lbl_mp
            // 
            this.lbl_mp.AutoSize = true;
            this.lbl_mp.Location = new System.Drawing.Point(3, 3);
            this.lbl_mp.Name = "lbl_mp";
            this.lbl_mp.Size = new System.Drawing.Size(88, 13);
            this.lbl_mp.TabIndex = 0;
            this.lbl_mp.Text = "Moje porudžbine:";
            // 
            // lbl_svep
            // 
            this.lbl_svep.AutoSize = true;
            this.lbl_svep.Location = new System.Drawing.Point(3, 3);
            this.lbl_svep.Name = "lbl_svep";
            this.lbl_svep.Size = new System.Drawing.Size(84, 13);
            this.lbl_svep.TabIndex = 1;
            this.lbl_svep.Text = "Sve porudžbine:";
            // 
            // dataBindingSource_mp
            // 
            this.dataBindingSource_mp.DataSource = typeof(SELVAROData.DokumentTreking.DokumentListData);
            // 
            // dataBindingSource_sp
            // 
            this.dataBindingSource_sp.DataSource = typeof(SELVAROData.DokumentTreking.DokumentListData);
            // 
            // btn_close
            // 
            this.btn_close.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_close.ControlImageDwgmode = ZendeTix.SmallIconButton.drawingMode.CENTERIMG;
            this.btn_close.DownImageName = "upStrelica_D.png";
            this.btn_close.DrawButton = false;
            this.btn_close.FlatAppearance.BorderSize = 0;
            this.btn_close.ImagePadding = new System.Windows.Forms.Padding(0);
            this.btn_close.Location = new System.Drawing.Point(114, 288);
            this.btn_close.Name = "btn_close";
            this.btn_close.NormalImageName = "upStrelica_N.png";
            this.btn_close.OverImageName = "upStrelica_O.png";
            this.btn_close.Size = new System.Drawing.Size(24, 24);
            this.btn_close.TabIndex = 1;
            this.btn_close.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn_close.UseVisualStyleBackColor = false;
            this.btn_close.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_close_MouseDown);
            this.btn_close.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btn_close_MouseMove);
            this.btn_close.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_close_MouseUp);
            // 
            // plist_moje
            // 
            this.plist_moje.AllowArbitraryItemHeight = true;
            this.plist_moje.AllowArbitraryItemWidth = true;
            this.plist_moje.AllowEdit = false;
            this.plist_moje.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.plist_moje.FullRowSelect = false;
            this.plist_moje.ItemSize = new System.Drawing.Size(64, 64);
            this.plist_moje.Location = new System.Drawing.Point(0, 19);
            this.plist_moje.Name = "plist_moje";
            this.plist_moje.SelectLastAddedItem = false;
            this.plist_moje.ShowItemToolTips = false;
            this.plist_moje.Size = new System.Drawing.Size(246, 119);
            this.plist_moje.TabIndex = 1;
            this.plist_moje.ViewType = Telerik.WinControls.UI.ListViewType.IconsView;
            this.plist_moje.MouseMove += new System.Windows.Forms.MouseEventHandler(this.plist_moje_MouseMove);
            ((RadListViewElement)(this.plist_moje.GetChildAt(0))).BorderWidth = 0;
            ((RadListViewElement)(this.plist_moje.GetChildAt(0))).BorderLeftWidth = 0;
            ((RadListViewElement)(this.plist_moje.GetChildAt(0))).BorderTopWidth = 0;
            ((RadListViewElement)(this.plist_moje.GetChildAt(0))).BorderRightWidth = 0;
            ((RadListViewElement)(this.plist_moje.GetChildAt(0))).BorderBottomWidth = 0;
            // 
            // plist_sve
            // 
            this.plist_sve.AllowArbitraryItemHeight = true;
            this.plist_sve.AllowArbitraryItemWidth = true;
            this.plist_sve.AllowEdit = false;
            this.plist_sve.Anchor = ((System.Windows.Forms.AnchorStyles) (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.plist_sve.FullRowSelect = false;
            this.plist_sve.ItemSize = new System.Drawing.Size(64, 64);
            this.plist_sve.Location = new System.Drawing.Point(0, 16);
            this.plist_sve.Name = "plist_sve";
            this.plist_sve.SelectLastAddedItem = false;
            this.plist_sve.ShowItemToolTips = false;
            this.plist_sve.Size = new System.Drawing.Size(246, 109);
            this.plist_sve.TabIndex = 2;
            this.plist_sve.ViewType = Telerik.WinControls.UI.ListViewType.IconsView;
            this.plist_sve.MouseMove += new System.Windows.Forms.MouseEventHandler(this.plist_sve_MouseMove);
            ((RadListViewElement)(this.plist_sve.GetChildAt(0))).BorderWidth = 0;
            ((RadListViewElement)(this.plist_sve.GetChildAt(0))).BorderLeftWidth = 0;
            ((RadListViewElement)(this.plist_sve.GetChildAt(0))).BorderTopWidth = 0;
            ((RadListViewElement)(this.plist_sve.GetChildAt(0))).BorderRightWidth = 0;
            ((RadListViewElement)(this.plist_sve.GetChildAt(0))).BorderBottomWidth = 0;
            // 
            // MoPoPopupPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.sc_Master);
            this.Name = "MoPoPopupPanel";
            this.Size = new System.Drawing.Size(253, 308);
            this.sc_Master.Panel1.ResumeLayout(false);
            this.sc_Master.Panel1.PerformLayout();
            this.sc_Master.Panel2.ResumeLayout(false);
            this.sc_Master.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sc_Master)).EndInit();
            this.sc_Master.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource_mp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataBindingSource_sp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plist_moje)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plist_sve)).EndInit();
            this.ResumeLayout(false);

			}

	}
}
