// Stand-in for Telerik UI for WinForms: grid columns, rows, cells, formatting objects, event args.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace Telerik.WinControls.UI {
	public enum SystemRowPosition { Top, Bottom }
	public enum GridViewClipboardCopyMode { Disable, EnableWithoutHeaderText, EnableAlwaysIncludeHeaderText }
	public enum GridViewClipboardPasteMode { Disable, Enable }

	public class TableViewDefinition { }

	// Colours a cell (and/or its row) while Expression, over the grid's column Names, holds.
	public class ExpressionFormattingObject {
		public string Name { get; set; }
		public string Expression { get; set; }
		public Color CellForeColor { get; set; }
		public Color CellBackColor { get; set; }
		public Color RowForeColor { get; set; }
		public Color RowBackColor { get; set; }
	}

	public class GridViewColumn {
		string name, headerText;
		int width = 100, minWidth;
		bool readOnly, allowSort = true, wrapText;
		ContentAlignment textAlignment = ContentAlignment.MiddleLeft;
		internal RadGridView Grid;
		internal DataGridViewColumn View;

		T Set<T>(ref T field, T value) {
			field = value;
			if (Grid != null) Grid.ApplyColumn(this);
			return value;
		}

		public string Name { get { return name; } set { Set(ref name, value); } }
		public string HeaderText { get { return headerText ?? name; } set { Set(ref headerText, value); } }
		public int Width { get { return width; } set { Set(ref width, value); } }
		public int MinWidth { get { return minWidth; } set { Set(ref minWidth, value); } }
		public int MaxWidth { get; set; }
		public bool ReadOnly { get { return readOnly; } set { Set(ref readOnly, value); } }
		public bool AllowSort { get { return allowSort; } set { Set(ref allowSort, value); } }
		public bool WrapText { get { return wrapText; } set { Set(ref wrapText, value); } }
		public ContentAlignment TextAlignment { get { return textAlignment; } set { Set(ref textAlignment, value); } }
		public bool AllowGroup { get; set; } = true;
		public bool VisibleInColumnChooser { get; set; } = true;
		public bool EnableExpressionEditor { get; set; } = true;
		public Collection<ExpressionFormattingObject> ConditionalFormattingObjectList { get; } = new Collection<ExpressionFormattingObject>();
		public int Index { get { return Grid == null ? -1 : Grid.Columns.IndexOf(this as GridViewDataColumn); } }

		public virtual Type GetCellType(GridViewRowInfo row) {
			return typeof(GridDataCellElement);
		}
	}

	public class GridViewDataColumn : GridViewColumn {
		public GridViewDataColumn() { }
		public GridViewDataColumn(string fieldName) {
			Name = FieldName = fieldName;
		}
		// Dotted path into the bound item, e.g. "prijemRed.primljeno"; the column Name when empty.
		public string FieldName { get; set; }
		public string FormatString { get; set; } = "";
		public CultureInfo FormatInfo { get; set; }
		internal string Path { get { return string.IsNullOrEmpty(FieldName) ? Name : FieldName; } }
	}

	public class GridViewTextBoxColumn : GridViewDataColumn {
		public bool Multiline { get; set; }
	}

	/// <summary>
	/// Adds nothing to GridViewDataColumn in this stub, while Telerik's date column brings a date
	/// picker editor and its own Format and CustomFormat settings.
	/// </summary>
	public class GridViewDateTimeColumn : GridViewDataColumn { }

	/// <summary>
	/// Adds nothing to GridViewDataColumn in this stub, while Telerik's column edits its value
	/// through a calculator drop-down.
	/// </summary>
	public class GridViewCalculatorColumn : GridViewDataColumn { }

	public class GridViewColumnCollection : Collection<GridViewDataColumn> {
		readonly RadGridView grid;
		internal GridViewColumnCollection(RadGridView grid) { this.grid = grid; }

		public GridViewDataColumn this[string name] {
			get {
				foreach (GridViewDataColumn c in this) if (c.Name == name) return c;
				foreach (GridViewDataColumn c in this) if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) return c;
				return null;
			}
		}

		protected override void InsertItem(int index, GridViewDataColumn item) {
			item.Grid = grid;
			base.InsertItem(index, item);
			grid.ColumnsChanged();
		}
		protected override void SetItem(int index, GridViewDataColumn item) {
			item.Grid = grid;
			base.SetItem(index, item);
			grid.ColumnsChanged();
		}
		protected override void RemoveItem(int index) {
			this[index].Grid = null;
			base.RemoveItem(index);
			grid.ColumnsChanged();
		}
		protected override void ClearItems() {
			foreach (GridViewDataColumn c in this) c.Grid = null;
			base.ClearItems();
			grid.ColumnsChanged();
		}
	}

	public class GridViewRowInfo {
		internal readonly RadGridView Grid;
		internal readonly Dictionary<GridViewColumn, GridViewCellInfo> CellInfos = new Dictionary<GridViewColumn, GridViewCellInfo>();
		internal readonly Dictionary<GridViewColumn, GridDataCellElement> CellElements = new Dictionary<GridViewColumn, GridDataCellElement>();
		GridRowElement rowElement;
		string errorText;

		internal GridViewRowInfo(RadGridView grid, object dataBoundItem) {
			Grid = grid;
			DataBoundItem = dataBoundItem;
			Cells = new GridViewCellInfoCollection(this);
		}

		public object DataBoundItem { get; private set; }
		public GridViewCellInfoCollection Cells { get; private set; }
		public string ErrorText { get { return errorText; } set { errorText = value; Grid.SyncErrors(this); } }
		// Position in display (sorted) order, or -1.
		public int Index { get { return Grid.Rows.IndexOf(this); } }
		public bool IsCurrent { get { return Grid.CurrentRow == this; } set { if (value) Grid.CurrentRow = this; } }
		public void EnsureVisible() { Grid.EnsureVisible(this); }
		// Re-reads the row's values from its bound item and redraws it.
		public void InvalidateRow() { Grid.LoadRow(this); }
		internal GridRowElement RowElement { get { return rowElement ?? (rowElement = new GridDataRowElement(this)); } }
	}

	public class GridViewDataRowInfo : GridViewRowInfo {
		internal GridViewDataRowInfo(RadGridView grid, object dataBoundItem) : base(grid, dataBoundItem) { }
	}

	public class GridViewCellInfoCollection {
		readonly GridViewRowInfo row;
		internal GridViewCellInfoCollection(GridViewRowInfo row) { this.row = row; }

		public GridViewCellInfo this[int index] { get { return Get(row.Grid.Columns[index]); } }
		public GridViewCellInfo this[string name] {
			get {
				GridViewDataColumn c = row.Grid.Columns[name];
				if (c == null) throw new ArgumentException("No column named " + name + ".", "name");
				return Get(c);
			}
		}

		internal GridViewCellInfo Get(GridViewDataColumn c) {
			GridViewCellInfo ci;
			if (!row.CellInfos.TryGetValue(c, out ci)) row.CellInfos[c] = ci = new GridViewCellInfo(row, c);
			return ci;
		}
	}

	public class GridViewCellInfo {
		string errorText;

		internal GridViewCellInfo(GridViewRowInfo row, GridViewDataColumn column) {
			RowInfo = row;
			ColumnInfo = column;
		}

		public GridViewRowInfo RowInfo { get; private set; }
		public GridViewDataColumn ColumnInfo { get; private set; }
		// The bound item's value at the column's FieldName; setting writes it back through the path.
		public object Value {
			get { return Binder.Read(RowInfo.DataBoundItem, ColumnInfo.Path); }
			set {
				Binder.Write(RowInfo.DataBoundItem, ColumnInfo.Path, value, ColumnInfo.FormatInfo);
				RowInfo.InvalidateRow();
			}
		}
		public string ErrorText { get { return errorText; } set { errorText = value; RowInfo.Grid.SyncErrors(RowInfo); } }
	}

	public class GridRowElement : LightVisualElement {
		public GridViewRowInfo RowInfo { get; protected set; }
	}

	public class GridDataRowElement : GridRowElement {
		public GridDataRowElement(GridViewRowInfo rowInfo) { RowInfo = rowInfo; }
	}

	public class TextBlockElement : LightVisualElement { }

	// A cell whose shown text is what SetContentCore leaves in Text; the grid makes one per
	// displayed cell of a column whose GetCellType returns a subclass.
	public class GridDataCellElement : LightVisualElement {
		public GridDataCellElement(GridViewColumn column, GridRowElement row) {
			ColumnInfo = column;
			RowElement = row;
		}

		public GridViewColumn ColumnInfo { get; private set; }
		public GridRowElement RowElement { get; private set; }
		public GridViewRowInfo RowInfo { get { return RowElement == null ? null : RowElement.RowInfo; } }

		public virtual bool IsCompatible(GridViewColumn data, object context) {
			return data is GridViewDataColumn;
		}

		protected virtual void SetContentCore(object value) {
			Text = Binder.Format(ColumnInfo as GridViewDataColumn, value);
		}

		internal void SetContent(object value) { SetContentCore(value); }
	}

	public class GridViewCellEventArgs : EventArgs {
		public GridViewCellEventArgs(GridViewRowInfo row, GridViewColumn column) {
			Row = row;
			Column = column;
		}
		public GridViewRowInfo Row { get; private set; }
		public GridViewColumn Column { get; private set; }
		public int ColumnIndex { get { return Column == null ? -1 : Column.Index; } }
	}

	public class GridViewCellCancelEventArgs : CancelEventArgs {
		public GridViewCellCancelEventArgs(GridViewRowInfo row, GridViewColumn column) {
			Row = row;
			Column = column;
		}
		public GridViewRowInfo Row { get; private set; }
		public GridViewColumn Column { get; private set; }
		public int ColumnIndex { get { return Column == null ? -1 : Column.Index; } }
	}

	// Value is the edited text converted to the field's type when it parses (else the text);
	// Cancel keeps the old value in the item and the editor open.
	public class CellValidatingEventArgs : GridViewCellCancelEventArgs {
		public CellValidatingEventArgs(GridViewRowInfo row, GridViewColumn column, object value, object oldValue, object activeEditor) : base(row, column) {
			Value = value;
			OldValue = oldValue;
			ActiveEditor = activeEditor;
		}
		public object Value { get; private set; }
		public object OldValue { get; private set; }
		public object ActiveEditor { get; private set; }
	}

	public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
	public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);
	public delegate void CellValidatingEventHandler(object sender, CellValidatingEventArgs e);

	// Reads, writes, converts and formats values along dotted member paths.
	internal static class Binder {
		static object Member(object o, Type t, string name, out Type type, out Action<object, object> set) {
			PropertyDescriptorCollection pc = o != null ? TypeDescriptor.GetProperties(o) : TypeDescriptor.GetProperties(t);
			PropertyDescriptor p = pc.Find(name, false) ?? pc.Find(name, true);
			if (p != null) {
				type = p.PropertyType;
				set = p.IsReadOnly ? null : new Action<object, object>(p.SetValue);
				return o == null ? null : p.GetValue(o);
			}
			FieldInfo f = t == null ? null : t.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			type = f == null ? null : f.FieldType;
			set = f == null ? null : new Action<object, object>(f.SetValue);
			return o == null || f == null ? null : f.GetValue(o);
		}

		// Walks the path; gives the declared type of the last member and a setter on its owner.
		internal static object Walk(object o, string path, out Type type, out Action<object> set) {
			type = null;
			set = null;
			if (o == null || string.IsNullOrEmpty(path)) return null;
			Type t = o.GetType();
			foreach (string part in path.Split('.')) {
				if (t == null) return null;
				object owner = o is DBNull ? null : o;
				Action<object, object> s;
				o = Member(owner, owner != null ? owner.GetType() : t, part, out t, out s);
				type = t;
				set = s == null || owner == null ? null : new Action<object>(v => s(owner, v));
			}
			return o;
		}

		internal static object Read(object item, string path) {
			Type t;
			Action<object> s;
			return Walk(item, path, out t, out s);
		}

		internal static Type TypeOf(object item, string path) {
			Type t;
			Action<object> s;
			Walk(item, path, out t, out s);
			return t;
		}

		internal static void Write(object item, string path, object value, IFormatProvider culture) {
			Type t;
			Action<object> s;
			Walk(item, path, out t, out s);
			if (s == null) throw new InvalidOperationException("Cannot write " + path + ".");
			s(Convert(value, t, culture));
		}

		internal static object Convert(object value, Type type, IFormatProvider culture) {
			if (type == null || type == typeof(object)) return value;
			Type u = Nullable.GetUnderlyingType(type);
			if (value == null || value is DBNull || (u != null && value is string && ((string)value).Trim().Length == 0))
				return type.IsValueType && u == null ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			u = u ?? type;
			if (value is string) value = ((string)value).Trim();
			return u.IsEnum ? Enum.Parse(u, value.ToString(), true) : System.Convert.ChangeType(value, u, culture ?? CultureInfo.CurrentCulture);
		}

		internal static object TryConvert(object value, Type type, IFormatProvider culture) {
			try {
				return Convert(value, type, culture);
			} catch (Exception) {
				return value;
			}
		}

		internal static string Format(GridViewDataColumn c, object v) {
			if (v == null || v is DBNull) return "";
			IFormatProvider fp = c != null && c.FormatInfo != null ? c.FormatInfo : CultureInfo.CurrentCulture;
			if (c != null && !string.IsNullOrEmpty(c.FormatString)) {
				try {
					return string.Format(fp, c.FormatString, v);
				} catch (FormatException) { }
			}
			return System.Convert.ToString(v, fp);
		}
	}
}
