// Stand-in for Telerik UI for WinForms: the grid view, drawn by a DataGridView (Controls[0]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI {
	public class GridViewTemplate : ISupportInitialize {
		readonly RadGridView grid;

		internal GridViewTemplate(RadGridView grid) {
			this.grid = grid;
			Columns = new GridViewColumnCollection(grid);
		}

		public GridViewColumnCollection Columns { get; private set; }
		public bool AutoGenerateColumns { get; set; } = true;
		public bool AllowAddNewRow { get; set; }
		public bool AllowColumnReorder { get; set; }
		public bool AllowDeleteRow { get; set; }
		public bool EnableFiltering { get; set; }
		public SystemRowPosition AddNewRowPosition { get; set; }
		public GridViewClipboardCopyMode ClipboardCopyMode { get; set; }
		public GridViewClipboardPasteMode ClipboardPasteMode { get; set; }
		public TableViewDefinition ViewDefinition { get; set; }

		// Re-reads the rows from the data source and sorts them again.
		public void Refresh() { grid.Reload(); }
		public void BeginInit() { }
		public void EndInit() { }
	}

	// Rows come from DataSource (an IList, following ListChanged); every cell's value is read from
	// the bound item along its column's FieldName and shown formatted as text in the DataGridView,
	// which is only the view: sorting, formatting and write-back are done here.
	public class RadGridView : RadControl {
		readonly DataGridView dgv = new DataGridView();
		readonly List<GridViewRowInfo> rows = new List<GridViewRowInfo>();
		object dataSource;
		IBindingList bound;
		int updateLevel;
		bool dirty, building;
		GridViewRowInfo editRow;
		GridViewDataColumn editCol;
		object editOld;
		DataTable fmt;
		Type fmtType;

		public RadGridView() {
			dgv.Dock = DockStyle.Fill;
			dgv.AllowUserToAddRows = dgv.AllowUserToDeleteRows = dgv.AllowUserToResizeRows = false;
			dgv.MultiSelect = false;
			dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			dgv.RowHeadersWidth = 30;
			dgv.BackgroundColor = SystemColors.Window;
			dgv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
			dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgv.CellBeginEdit += Dgv_CellBeginEdit;
			dgv.CellValidating += Dgv_CellValidating;
			dgv.CellEndEdit += Dgv_CellEndEdit;
			dgv.ControlRemoved += (s, e) => FinishEdit();
			dgv.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) dgv.BeginEdit(true); };
			dgv.ColumnHeaderMouseClick += Dgv_ColumnHeaderMouseClick;
			dgv.DataError += (s, e) => e.ThrowException = false;
			Controls.Add(dgv);
			MasterTemplate = new GridViewTemplate(this);
			SortDescriptors = new SortDescriptorCollection();
			SortDescriptors.Changed += (s, e) => Reload();
			Rows = new ReadOnlyCollection<GridViewRowInfo>(rows);
		}

		public GridViewTemplate MasterTemplate { get; private set; }
		public GridViewColumnCollection Columns { get { return MasterTemplate.Columns; } }
		public SortDescriptorCollection SortDescriptors { get; private set; }
		// The rows in display order.
		public ReadOnlyCollection<GridViewRowInfo> Rows { get; private set; }
		public bool EnableGestures { get; set; }
		public bool HideSelection { get; set; }
		public bool ShowGroupPanel { get; set; }
		public event GridViewCellCancelEventHandler CellBeginEdit;
		public event CellValidatingEventHandler CellValidating;
		public event GridViewCellEventHandler CellEndEdit;

		public object DataSource {
			get { return dataSource; }
			set {
				if (bound != null) bound.ListChanged -= Bound_ListChanged;
				dataSource = value;
				bound = value as IBindingList;
				if (bound != null) bound.ListChanged += Bound_ListChanged;
				Reload();
			}
		}

		public GridViewRowInfo CurrentRow {
			get {
				int i = dgv.CurrentCellAddress.Y;
				return i >= 0 && i < rows.Count ? rows[i] : null;
			}
			set {
				int i = value == null ? -1 : rows.IndexOf(value);
				if (i < 0 || i >= dgv.Rows.Count || dgv.Columns.Count == 0) return;
				int c = Math.Max(0, dgv.CurrentCellAddress.X);
				dgv.CurrentCell = dgv.Rows[i].Cells[c];
			}
		}

		public void BeginUpdate() { updateLevel++; }
		public void EndUpdate() { if (updateLevel > 0 && --updateLevel == 0 && dirty) Reload(); }
		public void SuspendUpdate() { BeginUpdate(); }
		public void ResumeUpdate() { EndUpdate(); }

		public void BestFitColumns() {
			try {
				dgv.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
			} catch (Exception) { }
			foreach (GridViewDataColumn c in Columns) {
				if (c.View == null) continue;
				int w = c.View.Width;
				if (c.MaxWidth > 0) w = Math.Min(w, c.MaxWidth);
				c.View.Width = Math.Max(Math.Max(w, c.MinWidth), c.View.MinimumWidth);
			}
		}

		protected override void OnBackColorChanged(EventArgs e) {
			base.OnBackColorChanged(e);
			dgv.BackgroundColor = BackColor;
		}

		void Bound_ListChanged(object sender, ListChangedEventArgs e) {
			if (InvokeRequired && IsHandleCreated) {
				BeginInvoke(new ListChangedEventHandler(Bound_ListChanged), sender, e);
				return;
			}
			GridViewRowInfo r = e.ListChangedType == ListChangedType.ItemChanged && SortDescriptors.Count == 0 && e.NewIndex >= 0 && e.NewIndex < bound.Count
				? rows.FirstOrDefault(x => x.DataBoundItem == bound[e.NewIndex]) : null;
			if (r != null) LoadRow(r);
			else Reload();
		}

		internal void ColumnsChanged() {
			if (building) return;
			BuildColumns();
			Reload();
		}

		void BuildColumns() {
			if (dgv.IsCurrentCellInEditMode) dgv.CancelEdit();
			dgv.Rows.Clear();
			dgv.Columns.Clear();
			fmt = null;
			foreach (GridViewDataColumn c in Columns) {
				c.View = new DataGridViewTextBoxColumn();
				ApplyColumn(c);
				dgv.Columns.Add(c.View);
			}
		}

		internal void ApplyColumn(GridViewColumn c) {
			DataGridViewColumn d = c.View;
			if (d == null) return;
			d.Name = c.Name;
			d.HeaderText = c.HeaderText;
			d.MinimumWidth = Math.Max(2, c.MinWidth);
			d.Width = Math.Max(d.MinimumWidth, c.MaxWidth > 0 ? Math.Min(c.Width, c.MaxWidth) : c.Width);
			d.ReadOnly = c.ReadOnly;
			d.SortMode = c.AllowSort ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
			d.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)(int)c.TextAlignment;
			d.DefaultCellStyle.WrapMode = c.WrapText ? DataGridViewTriState.True : DataGridViewTriState.False;
		}

		IList List() {
			IList list = dataSource as IList;
			if (list == null && dataSource is IListSource) list = ((IListSource)dataSource).GetList();
			return list;
		}

		// Rebuilds the rows from the data source (keeping the row objects of items still there),
		// sorts them and reloads the view; put off while updates are suspended or a cell is edited.
		internal void Reload() {
			if (updateLevel > 0 || editRow != null) {
				dirty = true;
				return;
			}
			dirty = false;
			IList list = List();
			if (MasterTemplate.AutoGenerateColumns && Columns.Count == 0 && list != null && list.Count > 0 && list[0] != null) {
				building = true;
				foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(list[0])) Columns.Add(new GridViewTextBoxColumn { Name = p.Name, FieldName = p.Name, HeaderText = p.DisplayName });
				building = false;
				BuildColumns();
			}
			var old = new Dictionary<object, GridViewRowInfo>();
			foreach (GridViewRowInfo r in rows) if (r.DataBoundItem != null && !old.ContainsKey(r.DataBoundItem)) old[r.DataBoundItem] = r;
			var fresh = new List<GridViewRowInfo>();
			if (list != null) {
				foreach (object item in list) {
					GridViewRowInfo r;
					if (item == null || !old.TryGetValue(item, out r)) r = new GridViewDataRowInfo(this, item);
					else old.Remove(item);
					fresh.Add(r);
				}
			}
			Sort(fresh);
			GridViewRowInfo cur = CurrentRow;
			int first = dgv.FirstDisplayedScrollingRowIndex;
			rows.Clear();
			rows.AddRange(fresh);
			dgv.Rows.Clear();
			if (rows.Count > 0 && dgv.Columns.Count > 0) dgv.Rows.Add(rows.Count);
			for (int i = 0; i < dgv.Rows.Count; i++) LoadRow(i);
			try {
				if (first >= 0 && first < dgv.Rows.Count) dgv.FirstDisplayedScrollingRowIndex = first;
			} catch (Exception) { }
			if (cur != null && rows.Contains(cur)) CurrentRow = cur;
			foreach (GridViewDataColumn c in Columns) {
				if (c.View == null || c.View.SortMode == DataGridViewColumnSortMode.NotSortable) continue;
				SortDescriptor d = SortDescriptors.FirstOrDefault(x => x.PropertyName == c.Name);
				c.View.HeaderCell.SortGlyphDirection = d == null ? SortOrder.None : d.Direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
			}
		}

		void Sort(List<GridViewRowInfo> list) {
			IOrderedEnumerable<GridViewRowInfo> q = null;
			var cmp = new ValueComparer();
			foreach (SortDescriptor d in SortDescriptors) {
				GridViewDataColumn c = Columns[d.PropertyName] ?? Columns.FirstOrDefault(x => x.FieldName == d.PropertyName);
				string path = c != null ? c.Path : d.PropertyName;
				Func<GridViewRowInfo, object> key = r => Binder.Read(r.DataBoundItem, path);
				bool desc = d.Direction == ListSortDirection.Descending;
				q = q == null ? (desc ? list.OrderByDescending(key, cmp) : list.OrderBy(key, cmp)) : (desc ? q.ThenByDescending(key, cmp) : q.ThenBy(key, cmp));
			}
			if (q == null) return;
			List<GridViewRowInfo> sorted = q.ToList();
			list.Clear();
			list.AddRange(sorted);
		}

		class ValueComparer : IComparer<object> {
			public int Compare(object a, object b) {
				if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
				if (b == null || b is DBNull) return 1;
				try {
					return Comparer.Default.Compare(a, b);
				} catch (ArgumentException) {
					return string.CompareOrdinal(a.ToString(), b.ToString());
				}
			}
		}

		internal void LoadRow(GridViewRowInfo r) {
			int i = rows.IndexOf(r);
			if (i >= 0 && i < dgv.Rows.Count) LoadRow(i);
		}

		void LoadRow(int i) {
			GridViewRowInfo r = rows[i];
			DataGridViewRow dr = dgv.Rows[i];
			int n = Columns.Count;
			var fore = new Color[n];
			var back = new Color[n];
			Color rowFore = Color.Empty, rowBack = Color.Empty;
			EvaluateFormatting(r, fore, back, ref rowFore, ref rowBack);
			Point edit = dgv.IsCurrentCellInEditMode ? dgv.CurrentCellAddress : new Point(-1, -1);
			for (int c = 0; c < n && c < dr.Cells.Count; c++) {
				GridViewDataColumn col = Columns[c];
				DataGridViewCell cell = dr.Cells[c];
				object raw = r.Cells[c].Value;
				string text;
				GridDataCellElement el = CellElement(r, col);
				if (el != null) {
					el.SetContent(raw);
					text = el.Text ?? "";
				} else {
					text = Binder.Format(col, raw);
				}
				if (edit != new Point(c, i)) cell.Value = text;
				Color fc = fore[c].IsEmpty ? rowFore : fore[c];
				cell.Style.ForeColor = cell.Style.SelectionForeColor = fc;
				cell.Style.BackColor = back[c].IsEmpty ? rowBack : back[c];
			}
			SyncErrors(r);
		}

		// The custom cell element of a column whose GetCellType gives a GridDataCellElement subclass.
		GridDataCellElement CellElement(GridViewRowInfo r, GridViewDataColumn col) {
			Type t = col.GetCellType(r);
			if (t == null || t == typeof(GridDataCellElement) || !typeof(GridDataCellElement).IsAssignableFrom(t)) return null;
			GridDataCellElement el;
			if (!r.CellElements.TryGetValue(col, out el) || el.GetType() != t || !el.IsCompatible(col, r.RowElement)) {
				el = (GridDataCellElement)Activator.CreateInstance(t, col, r.RowElement);
				el.EnsureChildElements();
				r.CellElements[col] = el;
			}
			return el;
		}

		// Evaluates the columns' ExpressionFormattingObjects with System.Data over a one-row table
		// whose columns are the grid column Names holding this row's values.
		void EvaluateFormatting(GridViewRowInfo r, Color[] fore, Color[] back, ref Color rowFore, ref Color rowBack) {
			if (!Columns.Any(c => c.ConditionalFormattingObjectList.Count > 0) || r.DataBoundItem == null) return;
			if (fmt == null || fmtType != r.DataBoundItem.GetType()) {
				fmtType = r.DataBoundItem.GetType();
				fmt = new DataTable();
				foreach (GridViewDataColumn c in Columns) {
					Type t = Binder.TypeOf(r.DataBoundItem, c.Path);
					t = t == null ? typeof(object) : Nullable.GetUnderlyingType(t) ?? t;
					t = t.IsEnum ? Enum.GetUnderlyingType(t) : Type.GetTypeCode(t) == TypeCode.Object ? typeof(object) : t;
					if (!string.IsNullOrEmpty(c.Name) && !fmt.Columns.Contains(c.Name)) fmt.Columns.Add(c.Name, t);
				}
				for (int ci = 0; ci < Columns.Count; ci++) {
					for (int k = 0; k < Columns[ci].ConditionalFormattingObjectList.Count; k++) {
						try {
							fmt.Columns.Add("__f" + ci + "_" + k, typeof(bool), Columns[ci].ConditionalFormattingObjectList[k].Expression);
						} catch (Exception) { }
					}
				}
				fmt.Rows.Add(fmt.NewRow());
			}
			DataRow row = fmt.Rows[0];
			foreach (GridViewDataColumn c in Columns) {
				if (string.IsNullOrEmpty(c.Name) || !fmt.Columns.Contains(c.Name)) continue;
				try {
					row[c.Name] = r.Cells[c.Index].Value ?? DBNull.Value;
				} catch (Exception) {
					row[c.Name] = DBNull.Value;
				}
			}
			for (int ci = 0; ci < Columns.Count; ci++) {
				for (int k = 0; k < Columns[ci].ConditionalFormattingObjectList.Count; k++) {
					string name = "__f" + ci + "_" + k;
					bool on;
					try {
						on = fmt.Columns.Contains(name) && row[name] is bool && (bool)row[name];
					} catch (Exception) {
						on = false;
					}
					if (!on) continue;
					ExpressionFormattingObject f = Columns[ci].ConditionalFormattingObjectList[k];
					if (!f.CellForeColor.IsEmpty) fore[ci] = f.CellForeColor;
					if (!f.CellBackColor.IsEmpty) back[ci] = f.CellBackColor;
					if (!f.RowForeColor.IsEmpty) rowFore = f.RowForeColor;
					if (!f.RowBackColor.IsEmpty) rowBack = f.RowBackColor;
				}
			}
		}

		internal void SyncErrors(GridViewRowInfo r) {
			int i = rows.IndexOf(r);
			if (i < 0 || i >= dgv.Rows.Count) return;
			DataGridViewRow dr = dgv.Rows[i];
			dr.ErrorText = r.ErrorText ?? "";
			foreach (KeyValuePair<GridViewColumn, GridViewCellInfo> p in r.CellInfos) {
				int c = p.Key.Index;
				if (c >= 0 && c < dr.Cells.Count) dr.Cells[c].ErrorText = p.Value.ErrorText ?? "";
			}
		}

		internal void EnsureVisible(GridViewRowInfo r) {
			int i = rows.IndexOf(r);
			if (i < 0 || i >= dgv.Rows.Count) return;
			try {
				if (!dgv.Rows[i].Displayed) dgv.FirstDisplayedScrollingRowIndex = i;
			} catch (Exception) { }
		}

		void Dgv_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
			if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || e.ColumnIndex >= Columns.Count || !Columns[e.ColumnIndex].AllowSort) return;
			string name = Columns[e.ColumnIndex].Name;
			SortDescriptor d = SortDescriptors.FirstOrDefault(x => x.PropertyName == name);
			var dir = d != null && d.Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
			BeginUpdate();
			SortDescriptors.Clear();
			SortDescriptors.Add(new SortDescriptor(name, dir));
			EndUpdate();
		}

		void Dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
			GridViewRowInfo r = e.RowIndex >= 0 && e.RowIndex < rows.Count ? rows[e.RowIndex] : null;
			GridViewDataColumn c = e.ColumnIndex >= 0 && e.ColumnIndex < Columns.Count ? Columns[e.ColumnIndex] : null;
			if (r == null || c == null || c.ReadOnly || CellElement(r, c) != null) {
				e.Cancel = true;
				return;
			}
			var a = new GridViewCellCancelEventArgs(r, c);
			CellBeginEdit?.Invoke(this, a);
			if (a.Cancel) {
				e.Cancel = true;
				return;
			}
			editOld = r.Cells[e.ColumnIndex].Value;
			editRow = r;
			editCol = c;
		}

		void Dgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
			if (editRow == null || !dgv.IsCurrentCellInEditMode) return;
			object text = e.FormattedValue;
			object value = Binder.TryConvert(text, Binder.TypeOf(editRow.DataBoundItem, editCol.Path), editCol.FormatInfo);
			var a = new CellValidatingEventArgs(editRow, editCol, value, editOld, dgv.EditingControl);
			CellValidating?.Invoke(this, a);
			if (!a.Cancel) {
				try {
					Binder.Write(editRow.DataBoundItem, editCol.Path, a.Value, editCol.FormatInfo);
				} catch (Exception ex) {
					a.Cancel = true;
					editRow.Cells[e.ColumnIndex].ErrorText = ex.GetBaseException().Message;
				}
			}
			if (a.Cancel) e.Cancel = true;
		}

		void Dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			FinishEdit();
			if (e.RowIndex >= 0 && e.RowIndex < rows.Count) LoadRow(rows[e.RowIndex]);
		}

		// Ends our side of an edit once the DataGridView has left edit mode: from its CellEndEdit,
		// or from the editor's removal (an edit cancelled on Mono raises no CellEndEdit).
		void FinishEdit() {
			GridViewRowInfo r = editRow;
			GridViewDataColumn c = editCol;
			if (r == null || dgv.IsCurrentCellInEditMode) return;
			editRow = null;
			editCol = null;
			LoadRow(r);
			if (dirty && updateLevel == 0) {
				if (IsHandleCreated) BeginInvoke(new MethodInvoker(Reload));
				else Reload();
			}
			CellEndEdit?.Invoke(this, new GridViewCellEventArgs(r, c));
		}
	}
}
