// Stand-in for DevExpress's pivot grid (XtraPivotGrid), written from QuateFen's calls only: the
// types and members that src/ uses, on plain WinForms. The pivot is shown as a read-only
// DataGridView of text cells (no skins, no drag and drop, no field chooser).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data.PivotGrid;
using DevExpress.Utils;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum DefaultBoolean { True, False, Default }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        // Custom/Numeric/DateTime with a format string: string.Format("{0:fs}"); else ToString().
        internal string Format(object value)
        {
            if (value == null) return "";
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString))
            {
                try { return string.Format(CultureInfo.CurrentCulture, "{0:" + FormatString + "}", value); }
                catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();
    }
}

namespace DevExpress.Data.PivotGrid
{
    /// <summary>
    /// Only three summary types exist in this stub. DevExpress also has Average, Min, Max and
    /// others.
    /// </summary>
    public enum PivotSummaryType { Sum, Count, Custom }
}

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }

    // Default = the raw value.
    public enum PivotGroupInterval { Default, Date, DateDayOfWeek, DateMonth, DateQuarter, DateYear, Alphabetical, Numeric, Custom }

    public enum PivotSortOrder { Ascending, Descending }

    public enum PivotGridScrolling { Control, CellsArea }

    public class PivotGridOptionsBehavior
    {
        /// <summary>
        /// Only stored in this stub, so the DataGridView scrolls as usual. In DevExpress, this
        /// chooses whether the whole control or only the cells area scrolls.
        /// </summary>
        public PivotGridScrolling HorizontalScrolling { get; set; }
    }

    public class PivotPageSettings
    {
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public bool Landscape { get; set; }
    }

    public class PivotGridOptionsPrint
    {
        public PivotPageSettings PageSettings { get; } = new PivotPageSettings();
        public bool PrintUnusedFilterFields { get; set; } = true;
        public DefaultBoolean PrintFilterHeaders { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean PrintDataHeaders { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnLayout
    {
        // AddNewColumns: keep fields the layout file lacks. RemoveOldColumns: drop fields only the file has.
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
    }

    public class OptionsLayoutPivotGrid : OptionsLayoutBase
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }

    public delegate void PivotGridCustomSummaryEventHandler(object sender, PivotGridCustomSummaryEventArgs e);
    public delegate void PivotCustomGroupIntervalEventHandler(object sender, PivotCustomGroupIntervalEventArgs e);
    public delegate void PivotCellDisplayTextEventHandler(object sender, PivotCellDisplayTextEventArgs e);

    public class PivotGridCustomSummaryEventArgs : EventArgs
    {
        readonly List<DataRow> rows;
        internal PivotGridCustomSummaryEventArgs(string fieldName, List<DataRow> rows)
        {
            FieldName = fieldName;
            this.rows = rows;
        }
        public string FieldName { get; }
        public object CustomValue { get; set; }
        // The source rows of the cell being summarised.
        public PivotDrillDownDataSource CreateDrillDownDataSource() { return new PivotDrillDownDataSource(rows); }
    }

    public class PivotDrillDownDataSource : IEnumerable<PivotDrillDownDataRow>
    {
        readonly List<DataRow> rows;
        internal PivotDrillDownDataSource(List<DataRow> rows) { this.rows = rows; }
        public IEnumerator<PivotDrillDownDataRow> GetEnumerator()
        {
            foreach (DataRow r in rows) yield return new PivotDrillDownDataRow(r);
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class PivotDrillDownDataRow
    {
        readonly DataRow row;
        internal PivotDrillDownDataRow(DataRow row) { this.row = row; }
        // DBNull and a missing column read as null (Convert.ToDecimal(null) is 0).
        public object this[string columnName]
        {
            get { return PivotGridControl.Read(row, columnName); }
        }
    }

    public class PivotCustomGroupIntervalEventArgs : EventArgs
    {
        internal PivotCustomGroupIntervalEventArgs(PivotGridField field, object value)
        {
            Field = field; Value = value; GroupValue = value;
        }
        public PivotGridField Field { get; }
        public object Value { get; }
        public object GroupValue { get; set; }
    }

    public class PivotCellDisplayTextEventArgs : EventArgs
    {
        internal PivotCellDisplayTextEventArgs(PivotGridField dataField, object value, string displayText)
        {
            DataField = dataField; Value = value; DisplayText = displayText;
        }
        public PivotGridField DataField { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public class PivotGridField
    {
        internal PivotGridControl Owner;
        PivotArea area;
        int areaIndex;
        string caption = "", fieldName = "";
        PivotGroupInterval groupInterval;
        PivotSummaryType summaryType;
        PivotSortOrder sortOrder;
        string emptyCellText = "";

        void Changed() { if (Owner != null) Owner.ScheduleRebuild(); }

        public PivotArea Area { get { return area; } set { area = value; Changed(); } }
        public int AreaIndex { get { return areaIndex; } set { areaIndex = value; Changed(); } }
        public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(); } }
        public string Name { get; set; } = "";
        public PivotGroupInterval GroupInterval { get { return groupInterval; } set { groupInterval = value; Changed(); } }
        public PivotSummaryType SummaryType { get { return summaryType; } set { summaryType = value; Changed(); } }
        public PivotSortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; Changed(); } }
        public string EmptyCellText { get { return emptyCellText; } set { emptyCellText = value ?? ""; Changed(); } }
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();

        public override string ToString() { return Caption; }
    }

    public class PivotGridFieldCollection : Collection<PivotGridField>
    {
        readonly PivotGridControl owner;
        internal PivotGridFieldCollection(PivotGridControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, PivotGridField item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.ScheduleRebuild();
        }
        protected override void SetItem(int index, PivotGridField item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = owner;
            owner.ScheduleRebuild();
        }
        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            owner.ScheduleRebuild();
        }
        protected override void ClearItems()
        {
            foreach (PivotGridField f in this) f.Owner = null;
            base.ClearItems();
            owner.ScheduleRebuild();
        }
    }

    public class PivotGridControl : Control, ISupportInitialize
    {
        /// <summary>
        /// A fixed German caption in this stub, whatever the culture. DevExpress takes the grand
        /// total text from its localizer.
        /// </summary>
        const string GrandTotal = "Gesamtergebnis";
        readonly DataGridView grid;
        object dataSource;
        bool initializing, rebuildPending;
        int printRow;
        string[] printHeaders;
        List<string[]> printRows;
        int printHeaderColumns;

        public PivotGridControl()
        {
            Fields = new PivotGridFieldCollection(this);
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells,
            };
            Controls.Add(grid);
        }

        public PivotGridFieldCollection Fields { get; }
        public PivotGridOptionsBehavior OptionsBehavior { get; } = new PivotGridOptionsBehavior();
        public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();

        public event PivotGridCustomSummaryEventHandler CustomSummary;
        public event PivotCustomGroupIntervalEventHandler CustomGroupInterval;
        public event PivotCellDisplayTextEventHandler CustomCellDisplayText;

        // A DataTable.
        public object DataSource
        {
            // Rebuild reads only a DataTable, so a DataView or a list leaves the pivot empty in
            // this stub. DevExpress binds those as well.
            get { return dataSource; }
            set { dataSource = value; ScheduleRebuild(); }
        }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; ScheduleRebuild(); }

        // Changes are coalesced: one rebuild after the caller returns to the message loop; without
        // a window handle the pivot is rebuilt at once.
        internal void ScheduleRebuild()
        {
            if (initializing || rebuildPending || IsDisposed) return;
            if (IsHandleCreated)
            {
                rebuildPending = true;
                BeginInvoke((MethodInvoker)delegate { rebuildPending = false; if (!IsDisposed) Rebuild(); });
            }
            else
            {
                Rebuild();
            }
        }

        internal static object Read(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column)) return null;
            object v = row[column];
            return v == DBNull.Value ? null : v;
        }

        List<PivotGridField> AreaFields(PivotArea area)
        {
            // Fields of one area in AreaIndex order; equal indexes keep the collection order.
            return Fields.Select((f, i) => new { f, i }).Where(x => x.f.Area == area)
                .OrderBy(x => x.f.AreaIndex).ThenBy(x => x.i).Select(x => x.f).ToList();
        }

        object GroupValue(PivotGridField field, DataRow row)
        {
            object v = Read(row, field.FieldName);
            switch (field.GroupInterval)
            {
                case PivotGroupInterval.Custom:
                    PivotCustomGroupIntervalEventArgs e = new PivotCustomGroupIntervalEventArgs(field, v);
                    if (CustomGroupInterval != null) CustomGroupInterval(this, e);
                    return e.GroupValue == DBNull.Value ? null : e.GroupValue;
                case PivotGroupInterval.Alphabetical:
                    string s = v == null ? "" : v.ToString();
                    return s.Length == 0 ? "" : s.Substring(0, 1).ToUpper(CultureInfo.CurrentCulture);
                // The range width is fixed at 10 in this stub. DevExpress takes it from the
                // field's GroupIntervalNumericRange, whose default is 10.
                case PivotGroupInterval.Numeric:
                    // Ranges of 10: 0, 10, 20, ...
                    if (v is IConvertible && !(v is string) && !(v is DateTime))
                        return Math.Floor(Convert.ToDecimal(v) / 10m) * 10m;
                    return v;
            }
            if (!(v is DateTime)) return v;
            DateTime d = (DateTime)v;
            switch (field.GroupInterval)
            {
                case PivotGroupInterval.Date: return d.Date;
                case PivotGroupInterval.DateYear: return d.Year;
                case PivotGroupInterval.DateQuarter: return (d.Month - 1) / 3 + 1;
                case PivotGroupInterval.DateMonth: return d.Month;
                case PivotGroupInterval.DateDayOfWeek: return d.DayOfWeek;
                default: return v;
            }
        }

        static string ValueText(PivotGridField field, object v)
        {
            if (v == null) return "";
            if (field.ValueFormat.FormatType == FormatType.None || string.IsNullOrEmpty(field.ValueFormat.FormatString))
            {
                DateTimeFormatInfo dtf = CultureInfo.CurrentCulture.DateTimeFormat;
                if (field.GroupInterval == PivotGroupInterval.DateMonth && v is int) return dtf.GetMonthName((int)v);
                if (field.GroupInterval == PivotGroupInterval.DateDayOfWeek && v is DayOfWeek) return dtf.GetDayName((DayOfWeek)v);
            }
            return field.ValueFormat.Format(v);
        }

        static int CompareValues(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        static int CompareKeys(object[] a, object[] b, List<PivotGridField> fields)
        {
            for (int i = 0; i < a.Length; i++)
            {
                int c = CompareValues(a[i], b[i]);
                if (c != 0) return fields[i].SortOrder == PivotSortOrder.Descending ? -c : c;
            }
            return 0;
        }

        class KeyComparer : IEqualityComparer<object[]>
        {
            public bool Equals(object[] a, object[] b)
            {
                for (int i = 0; i < a.Length; i++) if (!object.Equals(a[i], b[i])) return false;
                return true;
            }
            public int GetHashCode(object[] k)
            {
                int h = 17;
                foreach (object o in k) h = h * 31 + (o == null ? 0 : o.GetHashCode());
                return h;
            }
        }

        object Summary(PivotGridField field, List<DataRow> rows)
        {
            if (rows == null || rows.Count == 0) return null;
            if (field.SummaryType == PivotSummaryType.Custom)
            {
                PivotGridCustomSummaryEventArgs e = new PivotGridCustomSummaryEventArgs(field.FieldName, rows);
                if (CustomSummary != null) CustomSummary(this, e);
                return e.CustomValue;
            }
            if (field.SummaryType == PivotSummaryType.Count)
                return rows.Count(r => Read(r, field.FieldName) != null);
            decimal sum = 0;
            bool any = false;
            foreach (DataRow r in rows)
            {
                object v = Read(r, field.FieldName);
                if (v == null || v is string || v is DateTime || v is bool || !(v is IConvertible)) continue;
                sum += Convert.ToDecimal(v);
                any = true;
            }
            return any ? (object)sum : null;
        }

        string CellText(PivotGridField field, List<DataRow> rows)
        {
            object value = Summary(field, rows);
            PivotCellDisplayTextEventArgs e = new PivotCellDisplayTextEventArgs(field, value,
                value == null ? field.EmptyCellText : field.CellFormat.Format(value));
            if (CustomCellDisplayText != null) CustomCellDisplayText(this, e);
            return e.DisplayText;
        }

        static void AddRow<K>(Dictionary<K, List<DataRow>> d, K key, DataRow r)
        {
            List<DataRow> l;
            if (!d.TryGetValue(key, out l)) d[key] = l = new List<DataRow>();
            l.Add(r);
        }

        /// <summary>
        /// Only grand totals are built, so with two or more row or column fields there are no
        /// subtotals for the outer values, which DevExpress shows by default. Each line also
        /// repeats the outer values instead of merging them.
        /// </summary>
        void Rebuild()
        {
            List<PivotGridField> rowFields = AreaFields(PivotArea.RowArea);
            List<PivotGridField> colFields = AreaFields(PivotArea.ColumnArea);
            List<PivotGridField> dataFields = AreaFields(PivotArea.DataArea);
            KeyComparer kc = new KeyComparer();
            var cells = new Dictionary<object[], Dictionary<object[], List<DataRow>>>(kc);
            var rowTotals = new Dictionary<object[], List<DataRow>>(kc);
            var colTotals = new Dictionary<object[], List<DataRow>>(kc);
            var all = new List<DataRow>();
            DataTable table = dataSource as DataTable;
            if (table != null)
            {
                foreach (DataRow r in table.Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    object[] rk = rowFields.Select(f => GroupValue(f, r)).ToArray();
                    object[] ck = colFields.Select(f => GroupValue(f, r)).ToArray();
                    Dictionary<object[], List<DataRow>> line;
                    if (!cells.TryGetValue(rk, out line)) cells[rk] = line = new Dictionary<object[], List<DataRow>>(kc);
                    AddRow(line, ck, r);
                    AddRow(rowTotals, rk, r);
                    AddRow(colTotals, ck, r);
                    all.Add(r);
                }
            }
            // Without row fields there is only the grand total row.
            List<object[]> rowKeys = rowFields.Count > 0 ? cells.Keys.ToList() : new List<object[]>();
            rowKeys.Sort((a, b) => CompareKeys(a, b, rowFields));
            List<object[]> colKeys = colTotals.Keys.ToList();
            colKeys.Sort((a, b) => CompareKeys(a, b, colFields));
            bool hasCols = colFields.Count > 0;

            // Header columns for the row fields (at least one, for the grand total's label).
            var headers = new List<string>();
            foreach (PivotGridField f in rowFields) headers.Add(f.Caption);
            if (headers.Count == 0) headers.Add("");
            int headerColumns = headers.Count;
            foreach (object[] ck in colKeys)
            {
                string group = string.Join(" | ", colFields.Select((f, i) => ValueText(f, ck[i])));
                foreach (PivotGridField d in dataFields) headers.Add(hasCols ? group + " | " + d.Caption : d.Caption);
            }
            if (hasCols)
                foreach (PivotGridField d in dataFields) headers.Add(GrandTotal + " | " + d.Caption);

            var lines = new List<string[]>();
            foreach (object[] rk in rowKeys.Concat(new object[][] { null }))
            {
                var line = new List<string>();
                if (rk == null)
                {
                    line.Add(GrandTotal);
                    while (line.Count < headerColumns) line.Add("");
                }
                else
                {
                    for (int i = 0; i < rowFields.Count; i++) line.Add(ValueText(rowFields[i], rk[i]));
                }
                if (hasCols)
                {
                    foreach (object[] ck in colKeys)
                    {
                        List<DataRow> rows = null;
                        if (rk == null) rows = colTotals[ck];
                        else cells[rk].TryGetValue(ck, out rows);
                        foreach (PivotGridField d in dataFields) line.Add(CellText(d, rows));
                    }
                }
                List<DataRow> total = rk == null ? all : rowTotals[rk];
                foreach (PivotGridField d in dataFields) line.Add(CellText(d, total));
                lines.Add(line.ToArray());
            }

            grid.SuspendLayout();
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (int i = 0; i < headers.Count; i++)
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                c.HeaderText = headers[i];
                c.FillWeight = 1; // DataGridView allows a total FillWeight of at most 65535
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (i < headerColumns) c.DefaultCellStyle.Font = new Font(grid.Font, FontStyle.Bold);
                else c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                grid.Columns.Add(c);
            }
            var gridRows = new List<DataGridViewRow>();
            foreach (string[] line in lines)
            {
                DataGridViewRow gr = new DataGridViewRow();
                gr.CreateCells(grid, line);
                gridRows.Add(gr);
            }
            grid.Rows.AddRange(gridRows.ToArray());
            grid.ClearSelection();
            grid.ResumeLayout();
        }

        /// <summary>
        /// The options argument is ignored. The file holds only these eight attributes per field,
        /// in a format of its own that is not the layout XML DevExpress writes or reads.
        /// </summary>
        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options)
        {
            XElement root = new XElement("PivotGridLayout",
                Fields.Select(f => new XElement("Field",
                    new XAttribute("Name", f.Name ?? ""),
                    new XAttribute("FieldName", f.FieldName),
                    new XAttribute("Caption", f.Caption),
                    new XAttribute("Area", f.Area),
                    new XAttribute("AreaIndex", f.AreaIndex),
                    new XAttribute("SortOrder", f.SortOrder),
                    new XAttribute("GroupInterval", f.GroupInterval),
                    new XAttribute("SummaryType", f.SummaryType))));
            // Through a stream: a file name with "\\" must stay one name under Mono, not become a URI path.
            using (Stream s = File.Create(xmlFile)) new XDocument(root).Save(s);
        }

        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options)
        {
            OptionsLayoutPivotGrid pivotOptions = options as OptionsLayoutPivotGrid;
            bool addNewColumns = pivotOptions == null || pivotOptions.Columns.AddNewColumns;
            bool removeOldColumns = pivotOptions == null || pivotOptions.Columns.RemoveOldColumns;
            var names = new HashSet<string>();
            XDocument doc;
            using (Stream s = File.OpenRead(xmlFile)) doc = XDocument.Load(s);
            foreach (XElement x in doc.Root.Elements("Field"))
            {
                string name = (string)x.Attribute("Name") ?? "";
                names.Add(name);
                PivotGridField f = Fields.FirstOrDefault(p => p.Name == name);
                if (f == null)
                {
                    if (removeOldColumns) continue;
                    f = new PivotGridField { Name = name };
                    Fields.Add(f);
                }
                Apply(x, "FieldName", v => f.FieldName = v);
                Apply(x, "Caption", v => f.Caption = v);
                Apply(x, "Area", v => f.Area = (PivotArea)Enum.Parse(typeof(PivotArea), v));
                Apply(x, "AreaIndex", v => f.AreaIndex = int.Parse(v, CultureInfo.InvariantCulture));
                Apply(x, "SortOrder", v => f.SortOrder = (PivotSortOrder)Enum.Parse(typeof(PivotSortOrder), v));
                Apply(x, "GroupInterval", v => f.GroupInterval = (PivotGroupInterval)Enum.Parse(typeof(PivotGroupInterval), v));
                Apply(x, "SummaryType", v => f.SummaryType = (PivotSummaryType)Enum.Parse(typeof(PivotSummaryType), v));
            }
            if (!addNewColumns)
                foreach (PivotGridField f in Fields.Where(p => !names.Contains(p.Name)).ToList()) Fields.Remove(f);
            ScheduleRebuild();
        }

        static void Apply(XElement x, string attribute, Action<string> set)
        {
            XAttribute a = x.Attribute(attribute);
            if (a != null) set(a.Value);
        }

        /// <summary>
        /// In this stub, this shows a WinForms PrintPreviewDialog of the plain table that PrintPage
        /// draws. DevExpress opens its own print preview with the pivot's look.
        /// </summary>
        public void ShowPrintPreview()
        {
            if (rebuildPending) { rebuildPending = false; Rebuild(); }
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = FindForm() != null ? FindForm().Text : "Pivot";
            PivotPageSettings ps = OptionsPrint.PageSettings;
            try
            {
                PaperSize size = doc.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.Kind == ps.PaperKind)
                    ?? new PaperSize("A4", 827, 1169);
                bool landscape = ps.Landscape;
                if (landscape && Type.GetType("Mono.Runtime") != null)
                {
                    // Mono's preview keeps the page upright when Landscape is set: turn the paper instead.
                    size = new PaperSize(size.PaperName, size.Height, size.Width);
                    landscape = false;
                }
                doc.DefaultPageSettings.PaperSize = size;
                doc.DefaultPageSettings.Landscape = landscape;
            }
            catch (InvalidPrinterException) { }
            doc.BeginPrint += delegate { SnapshotForPrint(); };
            doc.PrintPage += PrintPage;
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = doc;
                dialog.Size = new Size(1000, 720);
                dialog.WindowState = FormWindowState.Maximized;
                dialog.ShowDialog(FindForm());
            }
        }

        void SnapshotForPrint()
        {
            printRow = 0;
            printHeaders = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
            printRows = grid.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList();
            printHeaderColumns = Math.Max(1, AreaFields(PivotArea.RowArea).Count);
        }

        static bool Shown(DefaultBoolean b) { return b != DefaultBoolean.False; }

        void PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle m = e.MarginBounds;
            float y = m.Top;
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            using (Font bold = new Font(font, FontStyle.Bold))
            {
                float lineHeight = font.GetHeight(g) + 4;
                if (printRow == 0)
                {
                    // Filter fields are "unused" here: the stand-in has no filter values.
                    List<PivotGridField> filter = AreaFields(PivotArea.FilterArea);
                    if (Shown(OptionsPrint.PrintFilterHeaders) && OptionsPrint.PrintUnusedFilterFields && filter.Count > 0)
                    {
                        g.DrawString(string.Join("   ", filter.Select(f => f.Caption)), bold, Brushes.Black, m.Left, y);
                        y += lineHeight;
                    }
                    List<PivotGridField> data = AreaFields(PivotArea.DataArea);
                    if (Shown(OptionsPrint.PrintDataHeaders) && data.Count > 0)
                    {
                        g.DrawString(string.Join("   ", data.Select(f => f.Caption)), bold, Brushes.Black, m.Left, y);
                        y += lineHeight;
                    }
                }
                int n = printHeaders.Length;
                float[] widths = new float[n];
                for (int i = 0; i < n; i++)
                {
                    float w = g.MeasureString(printHeaders[i], bold).Width;
                    foreach (string[] r in printRows) w = Math.Max(w, g.MeasureString(r[i], i < printHeaderColumns ? bold : font).Width);
                    widths[i] = Math.Min(w + 6, 250);
                }
                float scale = widths.Sum() > m.Width ? m.Width / widths.Sum() : 1f;
                StringFormat left = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
                StringFormat right = new StringFormat(left) { Alignment = StringAlignment.Far };
                Action<string[], bool> drawLine = (cells, isHeader) =>
                {
                    float x = m.Left;
                    for (int i = 0; i < n; i++)
                    {
                        RectangleF rect = new RectangleF(x, y, widths[i] * scale, lineHeight);
                        g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width, rect.Height);
                        RectangleF text = new RectangleF(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 2);
                        g.DrawString(cells[i], isHeader || i < printHeaderColumns ? bold : font, Brushes.Black, text,
                            isHeader || i < printHeaderColumns ? left : right);
                        x += rect.Width;
                    }
                    y += lineHeight;
                };
                drawLine(printHeaders, true);
                while (printRow < printRows.Count && y + lineHeight <= m.Bottom)
                {
                    drawLine(printRows[printRow], false);
                    printRow++;
                }
                e.HasMorePages = printRow < printRows.Count;
            }
        }
    }
}
