// Stand-in for Telerik UI for WinForms: buttons, drop-down button, context menu.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI {
	public class RadMenuItem : RadItem {
		public string DescriptionText { get; set; }
		public Font DescriptionFont { get; set; }
	}

	public class RadMenuHeaderItem : RadItem { }

	public class RadMenuSeparatorItem : RadItem { }

	// The drop-downs are ContextMenuStrips rebuilt from the RadItems each time they open; a click
	// on a mirrored entry performs the RadMenuItem's click.
	internal static class MenuMirror {
		internal static ContextMenuStrip Build(IEnumerable<RadItem> items) {
			var strip = new ContextMenuStrip();
			foreach (RadItem i in items) {
				if (i is RadMenuSeparatorItem) {
					strip.Items.Add(new ToolStripSeparator());
					continue;
				}
				var t = new ToolStripMenuItem(i.Text) { Name = i.Name, Tag = i, Enabled = i.Enabled && !(i is RadMenuHeaderItem) };
				if (i.HasFont) t.Font = i.Font;
				if (i is RadMenuHeaderItem) t.Font = new Font(strip.Font, FontStyle.Bold);
				var mi = i as RadMenuItem;
				if (mi != null) t.ToolTipText = mi.DescriptionText;
				RadItem item = i;
				t.Click += (s, e) => item.PerformClick();
				strip.Items.Add(t);
			}
			return strip;
		}
	}

	public class RadButton : Button, ISupportInitialize {
		public RadButton() {
			RootElement = new RootRadElement();
		}
		public RootRadElement RootElement { get; private set; }
		public string ThemeName { get; set; }
		public bool AllowShowFocusCues { get; set; } = true;
		public bool Focusable { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
		protected override bool ShowFocusCues { get { return AllowShowFocusCues && base.ShowFocusCues; } }
		public virtual void BeginInit() { }
		public virtual void EndInit() { }
	}

	// A click opens the drop-down of Items below the button, after raising DropDownOpening.
	public class RadDropDownButton : RadButton, IRadItemOwner {
		ContextMenuStrip strip;

		// It takes no focus, so Enter keeps reaching the form's key handlers once its menu closes.
		public RadDropDownButton() {
			Items = new RadItemCollection(this);
			Focusable = false;
		}

		public RadItemCollection Items { get; private set; }
		public event EventHandler DropDownOpening;
		public bool IsDropDownShown { get { return strip != null && strip.Visible; } }

		public void ShowDropDown() {
			DropDownOpening?.Invoke(this, EventArgs.Empty);
			if (strip != null) strip.Dispose();
			strip = MenuMirror.Build(Items);
			strip.Show(this, new Point(0, Height));
		}

		public void HideDropDown() {
			if (IsDropDownShown) strip.Close();
		}

		void IRadItemOwner.ItemClicked(RadItem item) {
			HideDropDown();
		}

		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
			ShowDropDown();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			int x = Width - 12, y = Height / 2 - 1;
			e.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
		}
	}

	public class RadDropDownMenu {
		// The item clicked while the menu was last open, or null when it closed without a click.
		public RadItem ClickedItem { get; internal set; }
	}

	// DropDownClosed is raised after the menu closes, with DropDown.ClickedItem set to the item
	// that was clicked (after that item's Click), or null.
	public class RadContextMenu : Component, IRadItemOwner {
		ContextMenuStrip strip;
		bool open;

		public RadContextMenu() {
			Items = new RadItemCollection(this);
			DropDown = new RadDropDownMenu();
		}

		public RadContextMenu(IContainer owner) : this() {
			if (owner != null) owner.Add(this);
		}

		public RadItemCollection Items { get; private set; }
		public RadDropDownMenu DropDown { get; private set; }
		public event EventHandler DropDownClosed;
		public bool IsDropDownShown { get { return strip != null && strip.Visible; } }

		public void Show(Control control, Point location) {
			DropDown.ClickedItem = null;
			if (strip != null) strip.Dispose();
			strip = MenuMirror.Build(Items);
			strip.Closed += (s, e) => {
				if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked) Finish();
			};
			open = true;
			strip.Show(control, location);
		}

		public void Close() {
			if (IsDropDownShown) strip.Close();
			else if (open) Finish();
		}

		void Finish() {
			open = false;
			DropDownClosed?.Invoke(this, EventArgs.Empty);
		}

		void IRadItemOwner.ItemClicked(RadItem item) {
			DropDown.ClickedItem = item;
			if (IsDropDownShown) strip.Close(ToolStripDropDownCloseReason.ItemClicked);
			Finish();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && strip != null) strip.Dispose();
			base.Dispose(disposing);
		}
	}

	// A right-button release on a registered control shows its RadContextMenu there. Mono's own
	// TextBox edit menu is switched off for such controls, and an empty ContextMenuStrip of theirs
	// does not open (as on .NET): Mono opens it before the release reaches MouseUp, so the press
	// arms the cancel.
	public class RadContextMenuManager : Component {
		readonly Dictionary<Control, RadContextMenu> menus = new Dictionary<Control, RadContextMenu>();

		public void SetRadContextMenu(Control control, RadContextMenu menu) {
			if (!menus.ContainsKey(control)) {
				control.MouseDown += Control_MouseDown;
				control.MouseUp += Control_MouseUp;
				if (control is TextBoxBase) control.ContextMenu = null;
			}
			menus[control] = menu;
		}

		static void Control_MouseDown(object sender, MouseEventArgs e) {
			var c = (Control)sender;
			if (c.ContextMenuStrip != null) {
				c.ContextMenuStrip.Opening -= CancelEmpty;
				c.ContextMenuStrip.Opening += CancelEmpty;
			}
		}

		void Control_MouseUp(object sender, MouseEventArgs e) {
			RadContextMenu m;
			var c = (Control)sender;
			if (e.Button != MouseButtons.Right || !menus.TryGetValue(c, out m) || m == null) return;
			m.Show(c, e.Location);
		}

		static void CancelEmpty(object sender, CancelEventArgs e) {
			if (((ToolStripDropDown)sender).Items.Count == 0) e.Cancel = true;
		}
	}
}
