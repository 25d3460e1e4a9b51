/*
 * A Telerik grid column and cell that show, for a row whose value is a list of basket lines, the
 * quantity left (inkol minus outkol) on the line whose kpID equals the column's korpaID. The
 * column hands out this cell type for data rows, and the cell reads korpaID and FormatString from
 * its column each time its content is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telerik.WinControls.UI;

namespace UIControls.CustomColumns {
	public class KorpaKolicinaCell : GridDataCellElement {
		private TextBlockElement txt;
		private KorpaKolicinaColumn kolona;	// only set when setContentCore called

		public KorpaKolicinaCell(GridViewColumn column, GridRowElement row) : base(column, row) {
		}

		protected override void CreateChildElements() {
			base.CreateChildElements();
		}

		protected override Type ThemeEffectiveType {
			get { return typeof(GridDataCellElement); }
		}

		public override bool IsCompatible(GridViewColumn data, object context) {
			return (data is KorpaKolicinaColumn) && context is GridDataRowElement;
		}

		protected override void SetContentCore(object value) {
			// Re-cast only when ColumnInfo no longer matches the cached column.
			if (kolona != this.ColumnInfo) {
				kolona = (KorpaKolicinaColumn)this.ColumnInfo;
			}

			// With no korpaID or no value the cell is blank. A value that is not such a list, or
			// has no matching line, throws, and the exception message is shown instead. For
			// example, inkol 10 and outkol 3 give 7, formatted with FormatString.
			if (!kolona.korpaID.HasValue || value == null) {
				this.Text = null;
				return;
			}
			try {
				var linija = ((List<SELVAROData.PorudzbineZadaciLinijeKorpe>)value).Where(i=>i.kpID==kolona.korpaID.Value).FirstOrDefault();
				this.Text = (linija.inkol - linija.outkol).ToString(kolona.FormatString);
			} catch (Exception e) {
				this.Text = e.Message;
			}
		}
	}


	public class KorpaKolicinaColumn : GridViewDataColumn {
		public int? korpaID;

		public KorpaKolicinaColumn() : base() {
		}
		public KorpaKolicinaColumn(string fieldName) : base(fieldName) {
		}

		public override System.Type GetCellType(GridViewRowInfo row) {
			if (row is GridViewDataRowInfo)
				return typeof(KorpaKolicinaCell);
			return base.GetCellType(row);
		}
	}
}
