// Stand-in for Telerik UI for WinForms: element tree, base control, layout panel, sort descriptors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls {
	public enum GradientStyles { Solid, Linear, Radial, Glass, OfficeGlass, Gel, Vista }

	// A node of the light-weight element tree that the tile list, the token box and the grid cells draw.
	public class RadElement {
		Font font;
		bool created;

		public RadElement() {
			Children = new RadElementCollection(this);
		}

		public RadElementCollection Children { get; private set; }
		public RadElement Parent { get; internal set; }
		public string Name { get; set; }
		public virtual string Text { get; set; }
		public Font Font { get { return font ?? (Parent != null ? Parent.Font : Control.DefaultFont); } set { font = value; } }
		internal bool HasFont { get { return font != null; } }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public Color BorderColor { get; set; }
		/// <summary>
		/// Only stored: Paint here fills with a plain BackColor whatever this is, while Telerik
		/// draws the chosen gradient.
		/// </summary>
		public GradientStyles GradientStyle { get; set; }
		public bool DrawFill { get; set; }
		public bool DrawBorder { get; set; }
		public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
		public Padding Margin { get; set; }
		public Padding Padding { get; set; }
		public bool StretchHorizontally { get; set; } = true;
		public bool StretchVertically { get; set; } = true;
		public Size MinSize { get; set; }
		// Where the element was last laid out, in its control's client coordinates.
		public Rectangle Bounds { get; internal set; }

		protected virtual Type ThemeEffectiveType { get { return GetType(); } }

		protected virtual void CreateChildElements() { }

		internal void EnsureChildElements() {
			if (!created) {
				created = true;
				CreateChildElements();
			}
		}

		internal Color EffectiveForeColor {
			get { return !ForeColor.IsEmpty ? ForeColor : Parent != null ? Parent.EffectiveForeColor : SystemColors.ControlText; }
		}

		internal virtual Size Measure() {
			Size s = string.IsNullOrEmpty(Text) ? Size.Empty : TextRenderer.MeasureText(Text, Font);
			foreach (RadElement c in Children) {
				Size cs = c.Measure();
				s = new Size(Math.Max(s.Width, cs.Width + c.Margin.Horizontal), s.Height + cs.Height + c.Margin.Vertical);
			}
			return new Size(Math.Max(MinSize.Width, s.Width + Padding.Horizontal), Math.Max(MinSize.Height, s.Height + Padding.Vertical));
		}

		internal virtual void Arrange(Rectangle r) {
			Bounds = r;
			Rectangle inner = Inner(r);
			int y = inner.Top;
			foreach (RadElement c in Children) {
				int h = c.Measure().Height;
				c.Arrange(new Rectangle(inner.Left + c.Margin.Left, y + c.Margin.Top, Math.Max(0, inner.Width - c.Margin.Horizontal), h));
				y += h + c.Margin.Vertical;
			}
		}

		internal Rectangle Inner(Rectangle r) {
			return new Rectangle(r.Left + Padding.Left, r.Top + Padding.Top, Math.Max(0, r.Width - Padding.Horizontal), Math.Max(0, r.Height - Padding.Vertical));
		}

		internal virtual void Paint(Graphics g) {
			if (DrawFill && !BackColor.IsEmpty) {
				using (var b = new SolidBrush(BackColor)) g.FillRectangle(b, Bounds);
			}
			if (DrawBorder) {
				using (var p = new Pen(BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor)) g.DrawRectangle(p, Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1);
			}
			if (!string.IsNullOrEmpty(Text)) {
				TextRenderer.DrawText(g, Text, Font, Inner(Bounds), EffectiveForeColor, Flags(TextAlignment));
			}
			foreach (RadElement c in Children) c.Paint(g);
		}

		internal static TextFormatFlags Flags(ContentAlignment a) {
			var f = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
			int v = (int)a;
			if ((v & 0x444) != 0) f |= TextFormatFlags.Right;
			else if ((v & 0x222) != 0) f |= TextFormatFlags.HorizontalCenter;
			if ((v & 0x700) != 0) f |= TextFormatFlags.Bottom;
			else if ((v & 0x70) != 0) f |= TextFormatFlags.VerticalCenter;
			return f;
		}
	}

	public class RadElementCollection : Collection<RadElement> {
		readonly RadElement owner;
		internal RadElementCollection(RadElement owner) { this.owner = owner; }
		protected override void InsertItem(int index, RadElement item) {
			item.Parent = owner;
			base.InsertItem(index, item);
		}
		protected override void SetItem(int index, RadElement item) {
			item.Parent = owner;
			base.SetItem(index, item);
		}
	}

	internal interface IRadItemOwner {
		void ItemClicked(RadItem item);
	}

	public class RadItem : RadElement {
		public bool Enabled { get; set; } = true;
		public string AccessibleName { get; set; }
		public string AccessibleDescription { get; set; }
		internal IRadItemOwner Owner { get; set; }
		public event EventHandler Click;

		// Clicks the item as a user would: nothing happens while it is disabled.
		public void PerformClick() {
			if (!Enabled) return;
			OnClick(EventArgs.Empty);
			if (Owner != null) Owner.ItemClicked(this);
		}

		protected virtual void OnClick(EventArgs e) {
			Click?.Invoke(this, e);
		}
	}

	public class RadItemCollection : Collection<RadItem> {
		readonly IRadItemOwner owner;
		internal RadItemCollection(IRadItemOwner owner) { this.owner = owner; }
		public void AddRange(params RadItem[] items) {
			foreach (RadItem i in items) Add(i);
		}
		protected override void InsertItem(int index, RadItem item) {
			item.Owner = owner;
			base.InsertItem(index, item);
		}
	}

	public class RootRadElement : RadElement {
		public Rectangle ControlBounds { get; set; }
	}

	public class EditorRootRadElement : RadElement { }

	/// <summary>
	/// An empty component in this stub, unlike Telerik's theme manager, which loads themes for
	/// controls to use.
	/// </summary>
	public class RadThemeManager : Component { }

	public class RadControl : Control, ISupportInitialize {
		public RadControl() {
			RootElement = new RootRadElement();
		}
		public RootRadElement RootElement { get; private set; }
		/// <summary>
		/// Only stored: nothing here applies a theme of this name, while Telerik restyles the
		/// control with it.
		/// </summary>
		public string ThemeName { get; set; }
		public RadElement GetChildAt(int index) { return RootElement.Children[index]; }
		public virtual void BeginInit() { }
		public virtual void EndInit() { }

		protected override void OnFontChanged(EventArgs e) {
			base.OnFontChanged(e);
			RootElement.Font = Font;
			Invalidate();
		}
	}
}

namespace Telerik.WinControls.Layouts {
	public class StackLayoutPanel : RadElement {
		public Orientation Orientation { get; set; } = Orientation.Horizontal;

		internal override Size Measure() {
			if (Orientation == Orientation.Vertical) return base.Measure();
			int w = 0, h = 0;
			foreach (RadElement c in Children) {
				Size cs = c.Measure();
				w += cs.Width + c.Margin.Horizontal;
				h = Math.Max(h, cs.Height + c.Margin.Vertical);
			}
			return new Size(Math.Max(MinSize.Width, w + Padding.Horizontal), Math.Max(MinSize.Height, h + Padding.Vertical));
		}

		internal override void Arrange(Rectangle r) {
			if (Orientation == Orientation.Vertical) {
				base.Arrange(r);
				return;
			}
			Bounds = r;
			Rectangle inner = Inner(r);
			int x = inner.Left;
			foreach (RadElement c in Children) {
				int w = c.Measure().Width;
				c.Arrange(new Rectangle(x + c.Margin.Left, inner.Top + c.Margin.Top, w, Math.Max(0, inner.Height - c.Margin.Vertical)));
				x += w + c.Margin.Horizontal;
			}
		}
	}
}

namespace Telerik.WinControls.Data {
	public class SortDescriptor {
		public SortDescriptor() { }
		public SortDescriptor(string propertyName, ListSortDirection direction) {
			PropertyName = propertyName;
			Direction = direction;
		}
		public string PropertyName { get; set; }
		public ListSortDirection Direction { get; set; }
	}

	public class SortDescriptorCollection : Collection<SortDescriptor> {
		internal event EventHandler Changed;
		void Raise() { Changed?.Invoke(this, EventArgs.Empty); }
		protected override void InsertItem(int index, SortDescriptor item) { base.InsertItem(index, item); Raise(); }
		protected override void SetItem(int index, SortDescriptor item) { base.SetItem(index, item); Raise(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); Raise(); }
		protected override void ClearItems() { base.ClearItems(); Raise(); }
	}
}
