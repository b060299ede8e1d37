/*
 * Drives a pivot-table report window. Mainform_Load takes the ODBC connection string from the
 * command-line arguments, has RallanoQuery load the report definitions, fills the view list and
 * reads per-user date settings from PUB.REG. Choosing a view in barListItem1_ListItemClick picks a
 * date range from REG values, saved settings or month/year defaults, and asks for it through
 * InputBox unless the view is exempt. It then substitutes placeholders into the view's SQL and
 * loads the data directly through RallanoCon, through CustomQuerys, or through in-memory joins
 * over hashtables for a few views. The result is bound to pivotGrid, fields are built from the
 * view's rows in RallanoQuery.dtField, and a layout XML saved under the view's caption is restored
 * if present. The selected caption is the shared state every later step and several pivot event
 * handlers branch on, while the bar buttons save, load and relocate layout files and open a print
 * preview.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraPivotGrid;
using System;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Data;
using QuateFen.Properties;
using System.Collections;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.IO;


namespace QuateFen
{
    public partial class Mainform : FForm
    {      

        /// <summary>       
        /// ODBC-Verbindung
        /// </summary>
        OdbcConnection con = new OdbcConnection();

        /// <summary>
        /// Startzeit
        /// </summary>
        DateTime tstart;

        /// <summary>
        /// ODBC-Command
        /// </summary>
        OdbcCommand cmd = new OdbcCommand();


        /// <summary>
        /// ODBC-Data-Adapter
        /// </summary>
        OdbcDataAdapter da = new OdbcDataAdapter();

        /// <summary>
        /// DataTable für das Ergebnis. Speziell für das PivotGrid Control
        /// </summary>
        DataTable dt = new DataTable();

        /// <summary>
        /// Benutzer der in der REG die Rechte und Einstellungen für den pivotaufrufer hat
        /// </summary>
        string sBenutzer;

        /// <summary>
        /// Kennzeichen, ob in der REG Datum für Lohnabrechnung vorhanden ist 
        /// sonst wird diese aus den Einstellungen geladen
        /// </summary>
        bool bLohnabrechnungSollstunden;

        /// <summary>
        /// Datum aus der REG
        /// </summary>
        DateTime dVon;

        /// <summary>
        /// Datum aus der REG
        /// </summary>
        DateTime dBis;

        #region PivotGrid Fields
        PivotGridField[] Field = new PivotGridField[20];
        #endregion

        /// <summary>
        /// Only builds the designer controls and wires their handlers; the connection and the view
        /// list are set up later in Mainform_Load, which the Load event fires.
        /// </summary>
        public Mainform()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Joins every command-line argument after the first, which Environment.GetCommandLineArgs
        /// fills with the program path, with no separator. For arguments "app.exe", "DSN=x;" and
        /// "UID=y" the result is "DSN=x;UID=y"; spaces that separated the arguments are lost. With
        /// no extra arguments the result is an empty string, which Mainform_Load then uses as the
        /// connection string.
        /// </summary>
        private string GetCommandLine()
        {
            int i = 0;
            string val = "";
            foreach (string s in Environment.GetCommandLineArgs())
            {
                // The counter skips element 0, so only the user-supplied arguments are
                // concatenated.
                if (i > 0)
                {
                    val += s;
                }
                i++;
            }
            return val;
        }

        /// <summary>
        /// Creates one pivot field with the given area, caption, data column and name, asks for
        /// position 0 in its area and appends it to pivotGrid.Fields.
        /// </summary>
        private void PivotField(PivotArea Area, string Caption, string FieldName, string Name)
        {
            PivotGridField PivotField = new PivotGridField();
            PivotField.Area = Area;
            PivotField.AreaIndex = 0;
            PivotField.Caption = Caption;
            PivotField.FieldName = FieldName;
            PivotField.Name = Name;
            pivotGrid.Fields.Add(PivotField);
        }

        /// <summary>
        /// Same as the four-argument overload but also sets GroupInterval; with
        /// PivotGroupInterval.Custom the values pass through pivotGrid_CustomGroupInterval, which
        /// only regroups fields captioned Tageszeit.
        /// </summary>
        private void PivotField(PivotArea Area, string Caption, string FieldName, string Name, PivotGroupInterval GroupInterval)
        {
            PivotGridField PivotField = new PivotGridField();
            PivotField.Area = Area;
            PivotField.AreaIndex = 0;
            PivotField.Caption = Caption;
            PivotField.FieldName = FieldName;
            PivotField.Name = Name;
            PivotField.GroupInterval = GroupInterval;
            pivotGrid.Fields.Add(PivotField);
        }

        #region Datei Mainform_Load
        // Datei - OpenGrid
        private void Mainform_Load(object sender, EventArgs e)
        {            
            // Status texts start empty and the layout buttons stay disabled until a view has been
            // loaded, because saving builds its file name from the selected view's caption; both
            // are enabled at the end of barListItem1_ListItemClick.
            barStatistics.Caption = "";
            barLadeDaten.Caption = "";
            barZeitraum.Caption = "";
            barButtonSave.Enabled = false;
            barButtonLoad.Enabled = false;

            try
            {
                // The joined command-line arguments become the connection string. After ReadQuerys
                // returns, the view definitions are read from RallanoQuery.dtQuery and their pivot
                // fields from RallanoQuery.dtField; an exception from either call lands in the
                // catch below.
                RallanoCon.ConnectionString = GetCommandLine();
                RallanoQuery.ReadQuerys("LF");
            }
            catch (Exception exp)
            {
                // On failure the user gets a two-button dialog, and choosing No opens a second
                // dialog with the full exception text. Either way the form closes and the method
                // returns, so FillAnsicht and the REG lookup never run without a connection.
                DialogResult[] diaRes = new[] { DialogResult.OK, DialogResult.No };
                DialogResult dialogResult = RallanoCon.Show(this, "Es konnte keine Verbindung aufgebaut werden. Für weitere Details klicken sie auf NEIN", "Verbindungsfehler!", diaRes, Data.close);
                if (dialogResult == DialogResult.No)
                {
                    RallanoCon.Show(this, exp.ToString(), "Details", new[] { DialogResult.OK }, Data.close);
                }
                Close();
                return;
            }
            // FillAnsicht has to run before the REG query because it sets sBenutzer, which the
            // query's TBNKEY filter uses.
            FillAnsicht();

            // Single quotes in the user name are doubled so they stay inside the SQL string
            // literal; a name like O'Neil becomes O''Neil.
            RallanoCon.Query = "SELECT r.reg_dat1, r.reg_dat2, r.reg_log2 FROM PUB.REG r WHERE r.TBNKEY = '" + sBenutzer.Replace("'", "''") + "' AND r.REGKEY = 'pivotaufr.p'";
            DataTable dtReg = RallanoCon.GetDataTable();
            // The flag and both dates are reset before scanning, so without a matching REG row the
            // Sollstunden view falls back to the saved Lohn settings. When several rows have
            // reg_log2 True, the last one read supplies dVon and dBis.
            bLohnabrechnungSollstunden = false;
            dVon = DateTime.MinValue;
            dBis = DateTime.MinValue;
            foreach (DataRow dr in dtReg.Rows)
            {
                // reg_log2 is compared in its string form, so a boolean true column matches
                // because bool.ToString() gives "True".
                if (dr["reg_log2"].ToString() == "True")
                {
                    bLohnabrechnungSollstunden = true;
                    dVon = (DateTime)dr["reg_dat1"];
                    dBis = (DateTime)dr["reg_dat2"];
                }
            }
        }

        // Belegen der Liste mit den Ansichten
        private void FillAnsicht()
        {            
            // Adds each view whose KzAuslieferung is True to barListAnsicht in dtQuery row order;
            // barListItem1_ListItemClick maps a chosen entry back to its row by the Ansicht text.
            // sBenutzer takes the first non-empty AENBEN of any row, including rows whose view is
            // not listed, since a DBNull value turns into an empty string and keeps the search
            // going.
            sBenutzer = "";
            foreach (DataRow row in RallanoQuery.dtQuery.Rows)
            {
                // Liste mit aufrufbaren Ansichten füllen
                if (row["KzAuslieferung"].ToString() == "True")
                {
                    barListAnsicht.Strings.Add(row["Ansicht"].ToString());
                }
                // Benutzer aus den Einstellungen merken
                if (sBenutzer == "")
                {
                    sBenutzer = row["AENBEN"].ToString();                    
                }
            }
        }
        #endregion

        private void GetData()
        {
        }

        /// <summary>
        /// RunWorkerAsync starts backgroundWorker1_DoWork on a thread-pool thread; BackgroundWorker
        /// throws InvalidOperationException if it is called while a run is still busy.
        /// </summary>
        private void StartWorker()
        {
            this.backgroundWorker1.RunWorkerAsync();            
        }

        #region MouseDownHandler   

        /// <summary> 
        /// Wird beim Klicken der Maus aufgerufen
        /// </summary>
        /// <param name="sender"> Auslöser </param>
        /// <param name="e"> Der Mousebutton </param>
        private void mouseDownHandler(object sender, MouseEventArgs e)
        {
            // Only the left and right buttons produce a message box; middle and extra buttons
            // match no case and do nothing.
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Left:
                    MessageBox.Show(this, "Left Button Click");
                    break;
                case System.Windows.Forms.MouseButtons.Right:
                    MessageBox.Show(this, "Right Button Click");
                    break;
            }
        }
        #endregion

        #region Hilfs-Funktion LastDayOfMonth
        /// <summary>
        /// Hilfsfunktion um den letzten Tag des Monats auszurechnen
        /// </summary>
        /// <param name="date"> Aktuelles Datum </param>
        /// <returns> Gibt das letzte Datum des Monats zurück </returns>
        public DateTime LastDayOfMonth(DateTime date)
        {
            // Moving one month ahead and then back by that date's day number lands on the last day
            // of the original month. For the 15th of a 31-day month, AddMonths(1) gives the 15th
            // of the next month, and minus 15 days gives the 31st. For the 31st of a month
            // followed by a 30-day month, AddMonths clamps to the 30th, and minus 30 days again
            // gives the 31st. The time of day is kept.
            DateTime tempDate = date.AddMonths(1);
            return tempDate.AddDays(tempDate.Day * -1);
        }
        #endregion

        #region Auswahlliste
        /// <summary>
        /// Auswahl der Ansichtsliste
        /// </summary>

        private void barListItem1_ListItemClick(object sender, DevExpress.XtraBars.ListItemClickEventArgs e)
        {
            // Each selection starts from a clean state: status texts are blanked and all pivot
            // fields removed, because the fields for the new view are appended later from its
            // dtField rows. The list caption is set to the chosen view name, and every branch
            // below keys off that caption text.
            barZeitraum.Caption = "";
            barLadeDaten.Caption = "";
            barStatistics.Caption = "";
            pivotGrid.Fields.Clear();
            barListAnsicht.Caption = barListAnsicht.Strings[e.Index];
            string vonDat; string bisDat; string query; string query2; string layout;
            // Ansicht aktualisieren
            DataRow[] results = RallanoQuery.dtQuery.Select("Ansicht = '" + barListAnsicht.Strings[e.Index] + "'");
            // results[0] is the first dtQuery row whose Ansicht equals the chosen text. Its
            // Query_ID selects the field definitions, sorted by PosIndex so the fields are added
            // in their configured order.
            DataRow[] resultsField = RallanoQuery.dtField.Select("Query_ID = " + results[0]["Query_ID"]. ToString(), "PosIndex");
            // The view's stored SQL goes into RallanoCon.Query; later steps either run it as it is
            // or split it into parameter parts, depending on the view.
            RallanoCon.Query = results[0]["SQL_Query"].ToString();

            // Temporär verwendete längerfristige Zeiträume inital mit längerfristigem Datum befüllen
            #region Datums Berechnung
            if (bLohnabrechnungSollstunden && barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {                
                // Only when Mainform_Load found a REG row with reg_log2 True does this view take
                // dVon and dBis, formatted as short dates in the current culture; otherwise it
                // shares the Lohn settings in the next branch.
                vonDat = dVon.ToShortDateString();
                bisDat = dBis.ToShortDateString();
            }
            else if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt") || barListAnsicht.Caption.Equals("unbewertete Lohn Datensätze") || barListAnsicht.Caption.Equals("unbewertete Faktur Datensätze") || barListAnsicht.Caption.Equals("bewertete Faktur Datensätze ohne Rechnung") || barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                // Periods are remembered in three setting pairs: one shared by the five views
                // named in this condition, one for Kontakthistorie and one for every other view.
                // The values are the strings last confirmed in the dialog and may be empty.
                vonDat = Settings.Default.VonDatLohn;
                bisDat = Settings.Default.BisDatLohn;
            }
            else if (barListAnsicht.Caption.Equals("Kontakthistorie"))
            {
                vonDat = Settings.Default.VonDatKontakt;
                bisDat = Settings.Default.BisDatKontakt;
            }
            else
            {
                vonDat = Settings.Default.VonDat;
                bisDat = Settings.Default.BisDat;
            }

            // ggf. defaults für von- / bis_dat setzen 

            // Monatsspanne
            if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt") || barListAnsicht.Caption.Equals("unbewertete Lohn Datensätze") || barListAnsicht.Caption.Equals("unbewertete Faktur Datensätze") || barListAnsicht.Caption.Equals("bewertete Faktur Datensätze ohne Rechnung") || barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                // Empty values for the five views named in the condition default to the current
                // month. With today in month 3, vonDat becomes "01.03." plus the year and bisDat
                // "31.03." plus the year. The day from LastDayOfMonth is always 28 to 31, so it
                // needs no padding, while the month is padded to two digits.
                if(vonDat.Equals(""))
                { 
                    vonDat = "01." + DateTime.Today.Month.ToString().PadLeft(2, '0') + "." + DateTime.Today.Year;
                }
                if(bisDat.Equals(""))
                {
                    bisDat = LastDayOfMonth(DateTime.Today).Day + "." + DateTime.Today.Month.ToString().PadLeft(2, '0') + "." + DateTime.Today.Year;
                }
            }
            // Jahresspanne
            else
            {
                // Every other view defaults to the whole current calendar year, from 01.01 to
                // 31.12.
                if (vonDat.Equals(""))
                {
                    vonDat = "01.01." + DateTime.Today.Year;
                }
                if (bisDat.Equals(""))
                {
                    bisDat = "31.12." + DateTime.Today.Year;
                }
            }
            #endregion

            // Bestellschein-Liste braucht nicht nach Daten gefiltert zu werden
            if (results[0]["Typ"].ToString() != "P" && !barListAnsicht.Caption.Equals("Bestellscheine"))
            {
                // Views of Typ P and the Bestellscheine list load without asking for a period. For
                // all others the dialog edits vonDat and bisDat in place; any result but OK ends
                // the handler, leaving the pivot without fields and the previous data source
                // bound.
                if (InputBox.Show("Zeitraum wählen", "&Bitte geben Sie den Zeitraum ein:", ref vonDat, ref bisDat, validationVonDatum, validationBisDatum) != DialogResult.OK)
                {
                    return;
                }
            }

            // Timing starts after the dialog closes, so the time shown in barStatistics covers
            // loading and field setup, not the user's input.
            tstart = DateTime.Now;

            #region DateTime formatierung

            // The confirmed period is written back to the same setting pair it was read from, so
            // the next visit to a view of that group proposes it again.
            if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt") || barListAnsicht.Caption.Equals("unbewertete Lohn Datensätze") || barListAnsicht.Caption.Equals("unbewertete Faktur Datensätze") || barListAnsicht.Caption.Equals("bewertete Faktur Datensätze ohne Rechnung") || barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            { Settings.Default.VonDatLohn = vonDat; Settings.Default.BisDatLohn = bisDat; }
            else if (barListAnsicht.Caption.Equals("Kontakthistorie"))
            { Settings.Default.VonDatKontakt = vonDat; Settings.Default.BisDatKontakt = bisDat; }
            else
            { Settings.Default.VonDat = vonDat; Settings.Default.BisDat = bisDat; }

            // An empty layout folder is replaced by the program's startup folder, so the layout
            // path built at the end of this handler always has a directory part.
            if (Settings.Default.Dateipfad == "")
            {
                Settings.Default.Dateipfad = Application.StartupPath;
            }

            // Settings.Save persists the dates and the folder before any query runs, so they are
            // kept even if loading fails afterwards.
            Settings.Default.Save();

            // Slashes become dots so the dates match the DD.MM.YYYY pattern handed to TO_DATE.
            vonDat = vonDat.Replace("/", ".");
            bisDat = bisDat.Replace("/", ".");

            // Every occurrence of the placeholder words vondatum and bisdatum in the stored SQL
            // becomes a quoted date plus its format, so TO_DATE(vondatum) turns into
            // TO_DATE('dd.mm.yyyy','DD.MM.YYYY') with the chosen date filled in. The substitution
            // is plain, case-sensitive text replacement.
            RallanoCon.Query = RallanoCon.Query.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
            RallanoCon.Query = RallanoCon.Query.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");
            #endregion

            // The whole load runs on the UI thread; Application.DoEvents after each caption change
            // lets the status bar repaint before the next blocking query.
            barLadeDaten.Caption = "Lade Daten...";
            Application.DoEvents();
            // For this view the stored SQL is not executed: it is split at ';' and its first two
            // parts are pasted after the SMAKEY and SNLKEY columns, so each part must carry its
            // own comparison, such as "= 3". Two fixed queries, one over BLO and one over RKO, are
            // registered with CustomQuerys instead.
            if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Objektbezogen)"))
            {
                // Resets CustomQuerys before this view's two tables are added.
                CustomQuerys.DeleteDataSet();

                string[] sArrQueryValue = RallanoCon.Query.Split(';');

                // Per group, 'Lohn Stunden' sums BLO_MIN / 60 only for rows with
                // AAZ_NormalArbeitszeit = 1. 'Lohn Betrag' sums BLO_BETR times a factor times a
                // quantity: the factor is BLO_ZUSPRZ / 100 when BLO_ZUSPRZ is above 0, else 1, and
                // the quantity is BLO_MENGE when BLO_MIN is 0, else BLO_MIN / 60. Only rows in the
                // period with SOBKEY above 0 count.
                query = "SELECT l.TOBKEY, g.SOG_BEZ, l.SOBKEY, o.SOB_NAME1, l.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, l.SPEKEY, " +
                        "l.BLO_DATUM, SUM(CASE WHEN l.AAZ_NormalArbeitszeit = 1 THEN (l.BLO_MIN / 60) ELSE 0 END) AS 'Lohn Stunden', " +
                        "SUM(l.BLO_BETR * (CASE WHEN l.BLO_ZUSPRZ > 0 THEN l.BLO_ZUSPRZ / 100 ELSE 1 END) * (CASE WHEN l.BLO_MIN = 0 THEN l.BLO_MENGE ELSE l.BLO_MIN / 60 END)) AS 'Lohn Betrag' " +
                        "FROM PUB.BLO l LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SOBKEY = o.SOBKEY " +
                        "LEFT OUTER JOIN PUB.SOG g ON o.SMAKEY = g.SMAKEY AND o.SOGKEY = g.SOGKEY " +
                        "LEFT OUTER JOIN PUB.SSA s ON o.SMAKEY = s.SMAKEY AND o.SNLKEY = s.SNLKEY AND o.SSAKEY = s.SSAKEY " +
                        "LEFT OUTER JOIN PUB.TBL t ON o.TBLKEY = t.TBLKEY " +
                        "WHERE l.SMAKEY mandant AND l.SNLKEY niederlassung AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum) AND l.SOBKEY > 0 " +
                        "GROUP BY l.TOBKEY, g.SOG_BEZ, l.SOBKEY, o.SOB_NAME1, l.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, l.SPEKEY, l.BLO_DATUM";

                // Replace acts on every occurrence in the text, so no other identifier in the
                // query may contain the lowercase words mandant, niederlassung, vondatum or
                // bisdatum.
                query = query.Replace("mandant", sArrQueryValue[0]);
                query = query.Replace("niederlassung", sArrQueryValue[1]);
                query = query.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
                query = query.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");

                // The wage rows are registered under the key O-BLO; the invoice rows follow under
                // O-RKO.
                CustomQuerys.AddTable("O-BLO", query);

                // 'Faktur Stunden' sums RPZ_MENGE only for lines with a non-empty RPZ_AAKKEY,
                // AAZ_NormalArbeitszeit = 1 and TMEKEY '1', while 'Faktur Betrag' sums RPZ_SUMME
                // of all joined lines. Rows are limited to RKO_BUCHDAT inside the period and
                // SOBKEY above 0.
                query2 = "SELECT r.TOBKEY, g.SOG_BEZ, r.SOBKEY, o.SOB_NAME1, z.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, r.SPEKEY, " +
                         "r.RKO_BUCHDAT, r.RKO_RECHNR, SUM(CASE WHEN z.RPZ_AAKKEY <> '' AND z.AAZ_NormalArbeitszeit = 1 AND z.TMEKEY = '1' THEN (z.RPZ_MENGE) ELSE 0 END) AS 'Faktur Stunden', " +
                         "SUM(z.RPZ_SUMME) AS 'Faktur Betrag' " +
                         "FROM PUB.RKO r LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY " +
                         "LEFT OUTER JOIN PUB.SOB o ON r.SMAKEY = o.SMAKEY AND r.SOBKEY = o.SOBKEY " +
                         "LEFT OUTER JOIN PUB.SOG g ON o.SMAKEY = g.SMAKEY AND o.SOGKEY = g.SOGKEY " +
                         "LEFT OUTER JOIN PUB.SSA s ON o.SMAKEY = s.SMAKEY AND o.SNLKEY = s.SNLKEY AND o.SSAKEY = s.SSAKEY " +
                         "LEFT OUTER JOIN PUB.TBL t ON o.TBLKEY = t.TBLKEY " +
                         "WHERE r.SMAKEY mandant AND r.SNLKEY niederlassung AND r.RKO_BUCHDAT >= TO_DATE(vondatum) AND r.RKO_BUCHDAT <= TO_DATE(bisdatum) AND r.SOBKEY > 0 " +
                         "GROUP BY r.TOBKEY, g.SOG_BEZ, r.SOBKEY, o.SOB_NAME1, z.SKSKEY, s.SSA_TEXT1, t.TBL_BLAND, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR";

                query2 = query2.Replace("mandant", sArrQueryValue[0]);
                query2 = query2.Replace("niederlassung", sArrQueryValue[1]);
                query2 = query2.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
                query2 = query2.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("O-RKO", query2);

                // The pivot binds to the table CustomQuerys.GetDataTable returns once both tables
                // are registered; the statistics at the end read CustomQuerys.Count for this view.
                pivotGrid.DataSource = CustomQuerys.GetDataTable();
            }
            else if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Kundenbezogen)"))
            {
                // Same flow as the object view, but both queries reach SKU and group by SKUKEY and
                // the SSA, TKB, TKG and TKT texts; only rows with a SKUKEY above 0 count.
                CustomQuerys.DeleteDataSet();
                string[] sArrQueryValue = RallanoCon.Query.Split(';');

                query = "SELECT l.TOBKEY, k.SKUKEY, k.SKU_NAME1, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET, k.SKU_NAME1, " +
                        "SUM(CASE WHEN l.AAZ_NormalArbeitszeit = 1 THEN (l.BLO_MIN / 60) ELSE 0 END) AS 'Lohn Stunden', " +
                        "SUM(l.BLO_BETR * (CASE WHEN l.BLO_ZUSPRZ > 0 THEN l.BLO_ZUSPRZ / 100 ELSE 1 END) * (CASE WHEN l.BLO_MIN = 0 THEN l.BLO_MENGE ELSE l.BLO_MIN / 60 END)) AS 'Lohn Betrag' " +
                        "FROM PUB.BLO l LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SNLKEY = o.SNLKEY AND l.SOBKEY = o.SOBKEY " +
                        "LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SNLKEY = k.SNLKEY AND o.SKUKEY = k.SKUKEY " +
                        "LEFT OUTER JOIN PUB.SSA s ON k.SMAKEY = s.SMAKEY AND k.SNLKEY = s.SNLKEY AND k.SSAKEY = s.SSAKEY " +
                        "LEFT OUTER JOIN PUB.TKB b ON k.SMAKEY = b.SMAKEY AND k.TKBKEY = b.TKBKEY " +
                        "LEFT OUTER JOIN PUB.TKG g ON k.SMAKEY = g.SMAKEY AND k.TKGKEY = g.TKGKEY " +
                        "LEFT OUTER JOIN PUB.TKT t ON k.SMAKEY = t.SMAKEY AND k.TKTKEY = t.TKTKEY " +
                        "WHERE l.SMAKEY mandant AND l.SNLKEY niederlassung AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum) AND k.SKUKEY > 0 " +
                        "GROUP BY l.TOBKEY, k.SKUKEY, k.SKU_NAME1, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET";
                
                query = query.Replace("mandant", sArrQueryValue[0]);
                query = query.Replace("niederlassung", sArrQueryValue[1]);
                query = query.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
                query = query.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");

                // Wage rows go in under K-BLO and invoice rows under K-RKO.
                CustomQuerys.AddTable("K-BLO", query);                
                
                query2 = "SELECT r.TOBKEY, k.SKUKEY, k.SKU_NAME1, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET, " +
                         "SUM(CASE WHEN z.RPZ_AAKKEY <> '' AND z.AAZ_NormalArbeitszeit = 1 AND z.TMEKEY = '1' THEN (z.RPZ_MENGE) ELSE 0 END) AS 'Faktur Stunden', " +
                         "SUM(z.RPZ_SUMME) AS 'Faktur Betrag' " +
                         "FROM PUB.RKO r LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY " +
                         "LEFT OUTER JOIN PUB.SKU k ON r.SMAKEY = k.SMAKEY AND r.SNLKEY = k.SNLKEY AND r.SKUKEY = k.SKUKEY " +
                         "LEFT OUTER JOIN PUB.SSA s ON k.SMAKEY = s.SMAKEY AND k.SNLKEY = s.SNLKEY AND k.SSAKEY = s.SSAKEY " +
                         "LEFT OUTER JOIN PUB.TKB b ON k.SMAKEY = b.SMAKEY AND k.TKBKEY = b.TKBKEY " +
                         "LEFT OUTER JOIN PUB.TKG g ON k.SMAKEY = g.SMAKEY AND k.TKGKEY = g.TKGKEY " +
                         "LEFT OUTER JOIN PUB.TKT t ON k.SMAKEY = t.SMAKEY AND k.TKTKEY = t.TKTKEY " +
                         "WHERE r.SMAKEY mandant AND r.SNLKEY niederlassung AND r.RKO_BUCHDAT >= TO_DATE(vondatum) AND r.RKO_BUCHDAT <= TO_DATE(bisdatum) AND r.SKUKEY > 0 " +
                         "GROUP BY r.TOBKEY, k.SKUKEY, k.SKU_NAME1, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, s.SSA_TEXT1, b.TKB_BRANCHE, g.TKG_BEZ, t.TKT_GEBIET";

                query2 = query2.Replace("mandant", sArrQueryValue[0]);
                query2 = query2.Replace("niederlassung", sArrQueryValue[1]);
                query2 = query2.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
                query2 = query2.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");            

                CustomQuerys.AddTable("K-RKO", query2);

                pivotGrid.DataSource = CustomQuerys.GetDataTable();
            }
            else if (barListAnsicht.Caption.Equals("Anzahl Mitarbeiter pro Anfangs-Stunde"))
            {
                // Runs the stored SQL and expands each shift into one row per occupied hour, so
                // counting rows per hour in the pivot gives the staff present in that hour.
                // DTErgebnis is a schema copy of the result, so every column written below must
                // exist in the stored query's output.
                DataTable dtQuery = RallanoCon.GetDataTable();

                DataTable DTErgebnis = dtQuery.Clone();
                DataRow row;

                foreach (DataRow row1 in dtQuery.Rows)
                {
                    // The hour range is inclusive, and when the end minute is 0 the end hour is
                    // not occupied and is dropped. A shift from 8:30 to 11:00 gives von 8 and bis
                    // 10, so rows for hours 8, 9 and 10. A shift whose end hour lies before its
                    // start hour, such as 22 to 6, yields no rows.
                    int von = int.Parse(row1["ESJ_VONSTD"].ToString());
                    int bis = int.Parse(row1["ESJ_BISSTD"].ToString());
                    if (int.Parse(row1["ESJ_BISMIN"].ToString()) == 0)
                    { bis -= 1; }
                    for (int j = von; j <= bis; j++)
                    {
                        row = DTErgebnis.NewRow();
                        row["SPEKEY"] = row1["SPEKEY"];
                        row["SOBKEY"] = row1["SOBKEY"];
                        row["SKUKEY"] = row1["SKUKEY"];
                        row["ESJ_DATUM"] = row1["ESJ_DATUM"];
                        row["ESJ_VONSTD"] = j;
                        row["Von-Stunden"] = j;
                        // Only the first hour keeps the real start minute; every following hour
                        // starts at minute 0. In the example above, hour 8 keeps minute 30 and
                        // hours 9 and 10 get 0.
                        if (j == von)
                        {
                        row["ESJ_VONMIN"] = row1["ESJ_VONMIN"];
                        }
                        else
                        {
                        row["ESJ_VONMIN"] = 0;
                        }
                        row["ESJ_BISSTD"] = row1["ESJ_BISSTD"];
                        row["ESJ_BISMIN"] = row1["ESJ_BISMIN"];
                        row["SLKKEY"] = row1["SLKKEY"];
                        row["ESJ_DISKZ"] = row1["ESJ_DISKZ"]; 
                        row["SNLKEY_Heimat"] = row1["SNLKEY_Heimat"];
                        row["SNLKEY_Einsatz"] = row1["SNLKEY_Einsatz"];
                        row["SPE_NAME1"] = row1["SPE_NAME1"]; 
                        row["SOB_NAME1"] = row1["SOB_NAME1"];
                        row["SKU_NAME1"] = row1["SKU_NAME1"];
                        row["SLK_BEZ"] = row1["SLK_BEZ"];
                        row["ESJ_DISKZ"] = row1["ESJ_DISKZ"];
                        row["ESJ_Arbeitszeit"] = row1["ESJ_Arbeitszeit"];
                        row["Bewertet"] = row1["Bewertet"];
                        row["Uhrzeit"] = row1["Uhrzeit"];
                        row["Anzahl"] = row1["Anzahl"];
                        row["Beginn"] = row1["Beginn"];
                        
                        DTErgebnis.Rows.Add(row);
                    }                   
                }
                // AcceptChanges marks the built rows as unchanged before binding.
                DTErgebnis.AcceptChanges();
                pivotGrid.DataSource = DTErgebnis;
            }
            else if (barListAnsicht.Caption.Equals("Bestellscheine"))
            {            
                // Keyed lookups that join the results of separate queries in memory. Five are
                // keyed by "TBSKEY;SOBKEY" strings so invoice, valuation and planned amounts can
                // be matched to the order-object rows of query1; htDataTableObjekte maps SOBKEY to
                // TBSKEY, htDataTableStundennachweise maps ESJKEY to a TBSKEY, htDataTableZusaetze
                // maps AAK_ID to AAZ_KDEBETR, htDataTableGesamtdifferenz holds one difference per
                // TBSKEY, and htDataTableDifferenzDuplikat records which TBSKEY has already
                // received it.
                Hashtable htDataTableBestellscheinPosten = new Hashtable();
                Hashtable htDataTableRechnungenGedruckt = new Hashtable();
                Hashtable htDataTableRechnungenUngebucht = new Hashtable();
                Hashtable htDataTableObjekte = new Hashtable();
                Hashtable htDataTableStundennachweise = new Hashtable();
                Hashtable htDataTableZusaetze = new Hashtable();
                Hashtable htDataTableGesamtdifferenz = new Hashtable();
                Hashtable htDataTableBewertung = new Hashtable();
                Hashtable htDataTableFakturierung = new Hashtable();
                Hashtable htDataTableDifferenzDuplikat = new Hashtable();

                CustomQuerys.DeleteDataSet();
                // Only the first ';'-separated part of the stored SQL is used, as the mandant
                // comparison. None of the seven queries below has a date placeholder, so this
                // view's data does not depend on a period, matching the skipped dialog.
                string[] sArrQueryValue = RallanoCon.Query.Split(';');
                // Orders with TBS_STATUS 'A' and a TBSKEY other than '0', one row per order and
                // linked object, with texts, contact fields and TBS_AuftrSumme.
                string query1 = "SELECT b.TBSKEY, b.TBS_BEGDAT, b.TBS_ENDDAT, b.TBS_ErstellDatum, b.TBS_Bez, b.TBS_AuftrSumme, o.SOBKEY, o.SOGKEY, o.SKUKEY, o.SOB_NAME1, o.SOB_NAME2, g.SOG_BEZ, k.SKU_NAME1,\r\n                            b.TBS_KreditorNr, b.TBS_VORNAME, b.TBS_NAME, b.TBS_TEL, b.TBS_FAX, b.TBS_MOBILTEL, b.TBS_EMAIL, b.TBS_Rahmenvertrag, t.TAR_ANREDE\r\n                            FROM PUB.TBS b \r\n                            LEFT OUTER JOIN PUB.SOB o ON b.SMAKEY = o.SMAKEY AND b.TBSKEY = o.TBSKEY\r\n                            LEFT OUTER JOIN PUB.SOG g ON o.SMAKEY = g.SMAKEY AND o.SOGKEY = g.SOGKEY\r\n                            LEFT OUTER JOIN PUB.SKU k ON o.SMAKEY = k.SMAKEY AND o.SKUKEY = k.SKUKEY\r\n                            LEFT OUTER JOIN PUB.TAR t ON b.TARKEY = t.TARKEY\r\n                            WHERE b.SMAKEY mandant AND b.TBS_STATUS = 'A' AND b.TBSKEY <> '0'  \r\n                            GROUP BY b.TBSKEY, b.TBS_BEGDAT, b.TBS_ENDDAT, b.TBS_ErstellDatum, b.TBS_Bez, b.TBS_AuftrSumme, o.SOBKEY, o.SOGKEY, o.SKUKEY, o.SOB_NAME1, o.SOB_NAME2, g.SOG_BEZ, k.SKU_NAME1,\r\n                            b.TBS_KreditorNr, b.TBS_VORNAME, b.TBS_NAME, b.TBS_TEL, b.TBS_FAX, b.TBS_MOBILTEL, b.TBS_EMAIL, b.TBS_Rahmenvertrag, t.TAR_ANREDE";
                // Per invoice line the amount after the RPZ_RBPRZ percentage is RPZ_SUMME -
                // RPZ_SUMME * RPZ_RBPRZ / 100, so 200 with 10 percent gives 180. The same amount
                // goes to 'gedruckte Rechnungen' when RKO_RECHNR is not 0 and to 'ungebuchte
                // Rechnungen' when it is 0, so the two columns split the total. Only RKO_ART R, S
                // or G with a TBSKEY other than '0' count.
                query2 = "SELECT r.TBSKEY, z.RPZKEY, (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) AS 'Rechnungsbetrag gesamt', z.SOBKEY,\r\n                            (CASE WHEN r.RKO_RECHNR <> 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) AS 'gedruckte Rechnungen',\r\n                            (CASE WHEN r.RKO_RECHNR = 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) AS 'ungebuchte Rechnungen'\r\n                            FROM PUB.RKO r\r\n                            LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY \r\n                            WHERE r.SMAKEY mandant AND r.TBSKEY <> '0' AND (r.RKO_ART = 'R' OR r.RKO_ART = 'S' OR r.RKO_ART = 'G')\r\n                            GROUP BY r.TBSKEY, z.RPZKEY, (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))), z.SOBKEY,\r\n                            (CASE WHEN r.RKO_RECHNR <> 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) ,\r\n                            (CASE WHEN r.RKO_RECHNR = 0 THEN (z.RPZ_SUMME - (z.RPZ_SUMME * (z.RPZ_RBPRZ / 100))) ELSE 0 END) ";
                // Valuation per BFA_DATUM, ESJKEY and SOBKEY: zero when BFA_BETR is 0; for
                // BFA_WTPROTWMSH 'H' or empty, hours (BFA_MIN / 60) times BFA_BETR; otherwise
                // BFA_MENGE times BFA_BETR when BFA_MIN is at most 1, else the same hours formula.
                // Each variant is scaled by BFA_ZUSPRZ percent when that is not 0. BFA_MIN 120
                // with BFA_BETR 20 and no BFA_ZUSPRZ adds 40.
                string query3 = "SELECT b.BFA_DATUM, b.ESJKEY, b.SOBKEY, SUM(CASE WHEN BFA_BETR = 0 THEN 0 ELSE CASE WHEN b.BFA_WTPROTWMSH = 'H' OR b.BFA_WTPROTWMSH = '' THEN CASE WHEN b.BFA_ZUSPRZ = 0 THEN (b.BFA_MIN / 60) * b.BFA_BETR ELSE (((b.BFA_MIN / 60) / 100) * b.BFA_ZUSPRZ) * b.BFA_BETR END ELSE CASE WHEN b.BFA_MIN <= 1 THEN CASE WHEN b.BFA_ZUSPRZ = 0 THEN (b.BFA_MENGE * b.BFA_BETR) ELSE ((b.BFA_MENGE * b.BFA_BETR) * b.BFA_ZUSPRZ) / 100 END ELSE CASE WHEN b.BFA_ZUSPRZ = 0 THEN (b.BFA_MIN / 60) * b.BFA_BETR ELSE (((b.BFA_MIN / 60) / 100) * b.BFA_ZUSPRZ) * b.BFA_BETR END END END END) AS 'Bewertete Summe'\r\n                            FROM PUB.BFA b \r\n                            WHERE b.SMAKEY mandant    \r\n                            GROUP BY b.BFA_DATUM, b.ESJKEY, b.SOBKEY";
                // Maps every object to its order key; it feeds htDataTableObjekte for time records
                // that carry no order key of their own.
                string query4 = "SELECT o.SOBKEY, o.TBSKEY\r\n                            FROM PUB.SOB o \r\n                            WHERE o.SMAKEY mandant\r\n                            GROUP BY o.SOBKEY, o.TBSKEY";
                // Time records with ESJ_SLKANFAKT = 1, with the fields needed to find their order
                // and their billing key.
                string query5 = "SELECT e.ESJKEY, e.SOBKEY, e.TBSKEY, e.ESJ_STDNWUEBNKZ, e.ESJ_Arbeitszeit, e.SPEKEY, e.AAKKEY, ESJ_DATUM\r\n                            FROM PUB.ESJ e \r\n                            WHERE e.SMAKEY mandant AND e.ESJ_SLKANFAKT = 1   \r\n                            GROUP BY e.ESJKEY, e.SOBKEY, e.TBSKEY, e.ESJ_STDNWUEBNKZ, e.ESJ_Arbeitszeit, e.SPEKEY, e.AAKKEY, ESJ_DATUM";
                // Active AAK rows other than key PA, with no TPKKEY and zero branch keys; time
                // records are matched to them by AAKKEY, object, person and validity period.
                string query6 = "SELECT a.AAK_ID, a.AAKKEY, a.SOBKEY, a.SPEKEY, a.AAK_VONDATUM, a.AAK_BISDATUM\r\n                            FROM PUB.AAK a\r\n                            WHERE a.SMAKEY mandant AND a.SMAKEY_Einsatz mandant AND a.SNLKEY_Heimat = 0 AND a.SNLKEY_Einsatz = 0 AND a.SOBKEY > 0 AND a.AAKKEY <> 'PA' AND a.AAK_STATUS = 'A' AND a.TPKKEY = ''\r\n                            GROUP BY a.AAK_ID, a.AAKKEY, a.SOBKEY, a.SPEKEY, a.AAK_VONDATUM, a.AAK_BISDATUM";
                // AAZ_KDEBETR per AAK_ID for AZTKEY 1, only positive amounts on objects above 0;
                // these are the rates for the planned amounts.
                string query7 = "SELECT z.AAK_ID, z.AAKKEY, z.AAK_VONDATUM, z.AAZ_KDEBETR\r\n                            FROM PUB.AAZ z\r\n                            WHERE z.SMAKEY mandant AND z.AZTKEY = 1 AND z.AAZ_KDEBETR > 0 AND z.SOBKEY > 0\r\n                            GROUP BY z.AAK_ID, z.AAKKEY, z.AAK_VONDATUM, z.AAZ_KDEBETR";

                // Only the mandant placeholder appears in these queries, and query6 uses it twice,
                // which the all-occurrence replacement covers.
                query1 = query1.Replace("mandant", sArrQueryValue[0]);
                query2 = query2.Replace("mandant", sArrQueryValue[0]);
                query3 = query3.Replace("mandant", sArrQueryValue[0]);
                query4 = query4.Replace("mandant", sArrQueryValue[0]);
                query5 = query5.Replace("mandant", sArrQueryValue[0]);
                query6 = query6.Replace("mandant", sArrQueryValue[0]);
                query7 = query7.Replace("mandant", sArrQueryValue[0]);

                barLadeDaten.Caption = "Lade Bestellscheine...";
                Application.DoEvents();

                RallanoCon.Query = query1;
                DataTable dtQuery = RallanoCon.GetDataTable();

                // These five columns are added empty and filled from the hashtables at the end;
                // where no entry matches, the cell stays DBNull.
                dtQuery.Columns.Add(new DataColumn("Rechnungsbetrag gesamt", typeof(decimal)));
                dtQuery.Columns.Add(new DataColumn("gedruckte Rechnungen", typeof(decimal)));
                dtQuery.Columns.Add(new DataColumn("ungebuchte Rechnungen", typeof(decimal)));
                dtQuery.Columns.Add(new DataColumn("Bewertete Summe", typeof(decimal)));
                dtQuery.Columns.Add(new DataColumn("geplante Summe", typeof(decimal)));

                barLadeDaten.Caption = "Lade Rechnungen...";
                Application.DoEvents();

                RallanoCon.Query = query2;
                DataTable dtDruck = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Konvertiere Rechnungen...";
                Application.DoEvents();

                // Sums invoice amounts per "TBSKEY;SOBKEY" into three tables; two lines for key
                // 17;4 worth 100 and 50 leave 150 in htDataTableBestellscheinPosten. An exception,
                // such as a DBNull amount failing the decimal cast, stops work on that row only,
                // and sums already added for it stay.
                foreach (DataRow rwDruck in dtDruck.Rows)
                {
                    try
                    {
                        if (!htDataTableBestellscheinPosten.ContainsKey(rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()))
                        {
                            htDataTableBestellscheinPosten.Add(rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString(), (decimal)rwDruck["Rechnungsbetrag gesamt"]);
                        }
                        else
                        {
                            htDataTableBestellscheinPosten[rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()] = (decimal)htDataTableBestellscheinPosten[rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()] + (decimal)rwDruck["Rechnungsbetrag gesamt"];
                        }
                        if (!htDataTableRechnungenGedruckt.ContainsKey(rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()))
                        {
                            htDataTableRechnungenGedruckt.Add(rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString(), (decimal)rwDruck["gedruckte Rechnungen"]);
                        }
                        else
                        {
                            htDataTableRechnungenGedruckt[rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()] = (decimal)htDataTableRechnungenGedruckt[rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()] + (decimal)rwDruck["gedruckte Rechnungen"];
                        }
                        if (!htDataTableRechnungenUngebucht.ContainsKey(rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()))
                        {
                            htDataTableRechnungenUngebucht.Add(rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString(), (decimal)rwDruck["ungebuchte Rechnungen"]);
                        }
                        else
                        {
                            htDataTableRechnungenUngebucht[rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()] = (decimal)htDataTableRechnungenUngebucht[rwDruck["TBSKEY"].ToString() + ";" + rwDruck["SOBKEY"].ToString()] + (decimal)rwDruck["ungebuchte Rechnungen"];
                        }                       
                    }
                    catch (Exception)
                    {}
                }

                barLadeDaten.Caption = "Lade Bewertung Faktur...";
                Application.DoEvents();

                RallanoCon.Query = query3;
                // The valuation rows are loaded here but summed only after the time records,
                // because matching them needs htDataTableStundennachweise.
                DataTable dtBewertung = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Lade Objekte...";
                Application.DoEvents();

                RallanoCon.Query = query4;
                DataTable dtObj = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Konvertiere Objekte...";
                Application.DoEvents();

                // The first TBSKEY seen for each SOBKEY is kept; later rows for the same object
                // are ignored.
                foreach (DataRow rwObj in dtObj.Rows)
                {
                    try
                    {
                        if (!htDataTableObjekte.ContainsKey(rwObj["SOBKEY"].ToString()))
                        {
                            htDataTableObjekte.Add(rwObj["SOBKEY"].ToString(), rwObj["TBSKEY"].ToString());
                        }
                    }
                    catch (Exception)
                    {}
                }

                barLadeDaten.Caption = "Lade Abrechnungsschlüssel...";
                Application.DoEvents();

                // Both billing-key tables must be ready before the time records are processed,
                // since the planned path looks up keys in dtAbrKey and rates in
                // htDataTableZusaetze.
                RallanoCon.Query = query6;
                DataTable dtAbrKey = RallanoCon.GetDataTable();

                RallanoCon.Query = query7;
                DataTable dtAbrKeyArten = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Konvertiere Abrechnungsschlüssel...";
                Application.DoEvents();

                // The first AAZ_KDEBETR per AAK_ID is kept. A time record whose matched key has no
                // entry here unboxes null, which throws inside the record's try, so that record
                // adds nothing.
                foreach (DataRow rwAbrKeyBetr in dtAbrKeyArten.Rows)
                {
                    try
                    {                        
                        if (!htDataTableZusaetze.ContainsKey(rwAbrKeyBetr["AAK_ID"].ToString()))
                        {
                            htDataTableZusaetze.Add(rwAbrKeyBetr["AAK_ID"].ToString(), (decimal)rwAbrKeyBetr["AAZ_KDEBETR"]);
                        }                        
                    }
                    catch (Exception)
                    {}
                }

                barLadeDaten.Caption = "Lade Stundennachweise...";
                Application.DoEvents();

                RallanoCon.Query = query5;
                DataTable dtStundennachweise = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Konvertiere Stundennachweise...";
                Application.DoEvents();

                // Progress is reported in tenths: iPercent is the completed share times 10,
                // truncated. With 1000 records the caption changes at records 100, 200 and so on,
                // about ten times in all, instead of repainting for every row. An empty table
                // skips the loop, so the division never runs with a zero count.
                int iCount = dtStundennachweise.Rows.Count;
                float fCur = 1;
                int iPercent;
                int iPercentOld = 0;                
                
                foreach (DataRow rwStundennachweise in dtStundennachweise.Rows)
                {
                    try
                    {
                        iPercent = (int)(fCur / iCount * 10);
                        if (iPercent > iPercentOld)
                        {
                            barLadeDaten.Caption = "Stundennachweise werden konvertiert... " + fCur + " Datensätze von " + iCount + " konvertiert";
                            Application.DoEvents();
                            iPercentOld = iPercent;
                        }
                        fCur = fCur + 1;


                        // A TBSKEY of "0", "" or " " counts as no order. Such records are used
                        // only when their object is in htDataTableObjekte, and the object's TBSKEY
                        // is stored or used as their key instead.
                        if (rwStundennachweise["TBSKEY"].ToString() == "0" || rwStundennachweise["TBSKEY"].ToString() == "" || rwStundennachweise["TBSKEY"].ToString() == " ")
                        {
                            // Without an order key of its own, a record counts only if its object
                            // has one in htDataTableObjekte, and that key stands in for the
                            // missing one.
                            if (htDataTableObjekte.ContainsKey(rwStundennachweise["SOBKEY"].ToString()))
                            {
                                // ESJ_STDNWUEBNKZ 2 or 3 sends a record to the valuation path: its
                                // ESJKEY is mapped to an order key so matching BFA rows are summed
                                // later. Any other value sends it to the planned path, which
                                // prices its working time with a billing-key rate.
                                if (rwStundennachweise["ESJ_STDNWUEBNKZ"].ToString() == "2" || rwStundennachweise["ESJ_STDNWUEBNKZ"].ToString() == "3")
                                {
                                    if (!htDataTableStundennachweise.ContainsKey(rwStundennachweise["ESJKEY"].ToString()))
                                    {
                                        htDataTableStundennachweise.Add(rwStundennachweise["ESJKEY"].ToString(), htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString());
                                    }
                                }
                                else
                                {
                                    // Looks for a billing key with the record's AAKKEY, object and
                                    // person whose validity covers ESJ_DATUM, an empty
                                    // AAK_BISDATUM meaning open-ended. The counter i lets only the
                                    // first match count, even when several keys are valid.
                                    DataRow[] dRows = dtAbrKey.Select("AAKKEY = '" + rwStundennachweise["AAKKEY"] + "' AND SOBKEY = " + rwStundennachweise["SOBKEY"] + " AND SPEKEY = " + rwStundennachweise["SPEKEY"] + " AND AAK_VONDATUM <= '" + rwStundennachweise["ESJ_DATUM"] + "' AND (AAK_BISDATUM  >= '" + rwStundennachweise["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                    int i = 0;
                                    foreach (DataRow dRow in dRows)
                                    {
                                        if (i == 0)
                                        {
                                            // ESJ_Arbeitszeit is divided by 60 as a decimal, so 90
                                            // becomes 1.5; with a rate of 20 from
                                            // htDataTableZusaetze the record adds 30 to its
                                            // "TBSKEY;SOBKEY" entry.
                                            decimal fArbeitszeit = (decimal)int.Parse(rwStundennachweise["ESJ_Arbeitszeit"].ToString()) / 60;
                                            if (!htDataTableFakturierung.ContainsKey(htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()))
                                            {
                                                htDataTableFakturierung.Add(htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString(), fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()]);
                                            }
                                            else
                                            {
                                                htDataTableFakturierung[htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] = (decimal)htDataTableFakturierung[htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] + fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()];
                                            }
                                            i = i + 1;
                                        }
                                    }
                                    // When no person-specific key matched, the lookup is repeated
                                    // without the SPEKEY condition, so a key for the same AAKKEY,
                                    // object and date can still supply the rate; again only the
                                    // first match counts.
                                    if (i == 0)
                                    {
                                        dRows = dtAbrKey.Select("AAKKEY = '" + rwStundennachweise["AAKKEY"] + "' AND SOBKEY = " + rwStundennachweise["SOBKEY"] + " AND AAK_VONDATUM <= '" + rwStundennachweise["ESJ_DATUM"] + "' AND (AAK_BISDATUM  >= '" + rwStundennachweise["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                        foreach (DataRow dRow in dRows)
                                        {
                                            if (i == 0)
                                            {
                                                decimal fArbeitszeit = (decimal)int.Parse(rwStundennachweise["ESJ_Arbeitszeit"].ToString()) / 60;
                                                if (!htDataTableFakturierung.ContainsKey(htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()))
                                                {
                                                    htDataTableFakturierung.Add(htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString(), fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()]);
                                                }
                                                else
                                                {
                                                    htDataTableFakturierung[htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] = (decimal)htDataTableFakturierung[htDataTableObjekte[rwStundennachweise["SOBKEY"].ToString()].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] + fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()];
                                                }
                                                i = i + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Records with their own order key follow the same two paths, but map
                            // and sum under that TBSKEY directly.
                            if (rwStundennachweise["ESJ_STDNWUEBNKZ"].ToString() == "2" || rwStundennachweise["ESJ_STDNWUEBNKZ"].ToString() == "3")
                            {
                                if (!htDataTableStundennachweise.ContainsKey(rwStundennachweise["ESJKEY"].ToString()))
                                {
                                    htDataTableStundennachweise.Add(rwStundennachweise["ESJKEY"].ToString(), rwStundennachweise["TBSKEY"].ToString());
                                }
                            }   
                            else
                            {
                                // Same two-step key lookup as for records without an order key:
                                // person-specific first, then without SPEKEY.
                                DataRow[] dRows = dtAbrKey.Select("AAKKEY = '" + rwStundennachweise["AAKKEY"] + "' AND SOBKEY = " + rwStundennachweise["SOBKEY"] + " AND SPEKEY = " + rwStundennachweise["SPEKEY"] + " AND AAK_VONDATUM <= '" + rwStundennachweise["ESJ_DATUM"] + "' AND (AAK_BISDATUM  >= '" + rwStundennachweise["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                int i = 0;
                                foreach (DataRow dRow in dRows)
                                {
                                    if (i == 0)
                                    {
                                        decimal fArbeitszeit = (decimal)int.Parse(rwStundennachweise["ESJ_Arbeitszeit"].ToString()) / 60;
                                        if (!htDataTableFakturierung.ContainsKey(rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()))
                                        {
                                            htDataTableFakturierung.Add(rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString(), fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()]);
                                        }
                                        else
                                        {
                                            htDataTableFakturierung[rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] = (decimal)htDataTableFakturierung[rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] + fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()];
                                        }
                                        i = i + 1;
                                    }
                                }
                                if (i == 0)
                                {
                                    // Fallback without SPEKEY, taken only when the person-specific
                                    // search found nothing.
                                    dRows = dtAbrKey.Select("AAKKEY = '" + rwStundennachweise["AAKKEY"] + "' AND SOBKEY = " + rwStundennachweise["SOBKEY"] + " AND AAK_VONDATUM <= '" + rwStundennachweise["ESJ_DATUM"] + "' AND (AAK_BISDATUM  >= '" + rwStundennachweise["ESJ_DATUM"] + "' OR AAK_BISDATUM IS NULL)");
                                    foreach (DataRow dRow in dRows)
                                    {
                                        if (i == 0)
                                        {
                                            decimal fArbeitszeit = (decimal)int.Parse(rwStundennachweise["ESJ_Arbeitszeit"].ToString()) / 60;
                                            if (!htDataTableFakturierung.ContainsKey(rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()))
                                            {
                                                htDataTableFakturierung.Add(rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString(), fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()]);
                                            }
                                            else
                                            {
                                                htDataTableFakturierung[rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] = (decimal)htDataTableFakturierung[rwStundennachweise["TBSKEY"].ToString() + ";" + rwStundennachweise["SOBKEY"].ToString()] + fArbeitszeit * (decimal)htDataTableZusaetze[dRow["AAK_ID"].ToString()];
                                            }
                                            i = i + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                barLadeDaten.Caption = "Konvertiere Bewertung Faktur...";
                Application.DoEvents();

                // Only BFA rows whose ESJKEY was mapped in the valuation path count; their
                // 'Bewertete Summe' is added under the mapped order key and the BFA row's own
                // SOBKEY. Time records of type 2 or 3 therefore appear as valued amounts, all
                // others as planned amounts.
                foreach (DataRow rwBewertung in dtBewertung.Rows)
                {
                    try
                    {
                        if (htDataTableStundennachweise.ContainsKey(rwBewertung["ESJKEY"].ToString()))
                        {
                            if (!htDataTableBewertung.ContainsKey(htDataTableStundennachweise[rwBewertung["ESJKEY"].ToString()].ToString() + ";" + rwBewertung["SOBKEY"].ToString()))
                            {
                                htDataTableBewertung.Add(htDataTableStundennachweise[rwBewertung["ESJKEY"].ToString()].ToString() + ";" + rwBewertung["SOBKEY"].ToString(), (decimal)rwBewertung["Bewertete Summe"]);
                            }
                            else
                            {
                                htDataTableBewertung[htDataTableStundennachweise[rwBewertung["ESJKEY"].ToString()].ToString() + ";" + rwBewertung["SOBKEY"].ToString()] = (decimal)htDataTableBewertung[htDataTableStundennachweise[rwBewertung["ESJKEY"].ToString()].ToString() + ";" + rwBewertung["SOBKEY"].ToString()] + (decimal)rwBewertung["Bewertete Summe"];
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                barLadeDaten.Caption = "Verknüpfe Tabellen mit Bestellscheinen...";
                Application.DoEvents();

                // 'Differenz Zeile' is each row's order sum minus its own invoices; 'Differenz
                // Gesamt' is the order sum minus the invoices of all the order's rows.
                dtQuery.Columns.Add(new DataColumn("Differenz Zeile", typeof(decimal)));
                dtQuery.Columns.Add(new DataColumn("Differenz Gesamt", typeof(decimal)));
                // The first row of an order starts from TBS_AuftrSumme minus its invoices, and
                // later rows subtract only their invoices. Order 17 with TBS_AuftrSumme 1000 and
                // rows for objects 4 and 5 invoiced 300 and 200 goes to 700, then 500;
                // TBS_AuftrSumme is taken from the first row only.
                foreach (DataRow rwdTSumme in dtQuery.Rows)
                {
                    if (!htDataTableGesamtdifferenz.ContainsKey(rwdTSumme["TBSKEY"].ToString()))
                    {
                        if (htDataTableBestellscheinPosten.ContainsKey(rwdTSumme["TBSKEY"].ToString() + ";" + rwdTSumme["SOBKEY"].ToString()))
                        {
                            htDataTableGesamtdifferenz.Add(rwdTSumme["TBSKEY"].ToString(), (decimal)rwdTSumme["TBS_AuftrSumme"] - (decimal)htDataTableBestellscheinPosten[rwdTSumme["TBSKEY"].ToString() + ";" + rwdTSumme["SOBKEY"].ToString()]);
                        }
                        else
                        {
                            htDataTableGesamtdifferenz.Add(rwdTSumme["TBSKEY"].ToString(), (decimal)rwdTSumme["TBS_AuftrSumme"]);
                        }
                    }
                    else
                    {
                        if (htDataTableBestellscheinPosten.ContainsKey(rwdTSumme["TBSKEY"].ToString() + ";" + rwdTSumme["SOBKEY"].ToString()))
                        {
                            htDataTableGesamtdifferenz[rwdTSumme["TBSKEY"].ToString()] = (decimal)htDataTableGesamtdifferenz[rwdTSumme["TBSKEY"].ToString()] - (decimal)htDataTableBestellscheinPosten[rwdTSumme["TBSKEY"].ToString() + ";" + rwdTSumme["SOBKEY"].ToString()];
                        }
                    }
                }

                // Copies the hashtable sums into the added columns of each order-object row;
                // columns without a matching key stay DBNull.
                foreach (DataRow rwQ in dtQuery.Rows)
                {
                    if (htDataTableBestellscheinPosten.ContainsKey(rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()))
                    {
                        rwQ["Rechnungsbetrag gesamt"] = htDataTableBestellscheinPosten[rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()];
                        rwQ["Differenz Zeile"] = (decimal)rwQ["TBS_AuftrSumme"] - (decimal)htDataTableBestellscheinPosten[rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()];
                    }
                    else
                    {
                        rwQ["Differenz Zeile"] = (decimal)rwQ["TBS_AuftrSumme"];
                    }

                    // htDataTableDifferenzDuplikat lets only the first row of each order receive
                    // 'Differenz Gesamt', so summing that column over an order counts the total
                    // once; in the example above the first row gets 500 and the second stays
                    // empty.
                    if (!htDataTableDifferenzDuplikat.ContainsKey(rwQ["TBSKEY"].ToString()))
                    {
                        rwQ["Differenz Gesamt"] = (decimal)htDataTableGesamtdifferenz[rwQ["TBSKEY"].ToString()];
                        htDataTableDifferenzDuplikat.Add(rwQ["TBSKEY"].ToString(), rwQ["TBSKEY"].ToString());
                    }

                    if (htDataTableRechnungenGedruckt.ContainsKey(rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()))
                    {
                        rwQ["gedruckte Rechnungen"] = htDataTableRechnungenGedruckt[rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()];
                    }

                    if (htDataTableRechnungenUngebucht.ContainsKey(rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()))
                    {
                        rwQ["ungebuchte Rechnungen"] = htDataTableRechnungenUngebucht[rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()];
                    }

                    if (htDataTableBewertung.ContainsKey(rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()))
                    {
                        rwQ["Bewertete Summe"] = htDataTableBewertung[rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()];
                    }

                    if (htDataTableFakturierung.ContainsKey(rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()))
                    {
                        rwQ["geplante Summe"] = htDataTableFakturierung[rwQ["TBSKEY"].ToString() + ";" + rwQ["SOBKEY"].ToString()];
                    }                    
                }
                // Binds the enriched order table: the query1 columns plus the seven computed ones.
                pivotGrid.DataSource = dtQuery;

            }
            else if (barListAnsicht.Caption.Equals("Lohnabrechnung gesamt mit Sollstunden"))
            {
                // Builds one table of actual wage rows plus target rows: per person, monthly
                // targets from weekday flags, calendar days and personal settings; per object,
                // monthly target minutes from SLP converted to hours. The stored query supplies
                // the actual rows, and four extra queries supply settings, calendar, parameters
                // and object targets.
                Hashtable htDataTablePE = new Hashtable();
                Hashtable htArbeitszeiten = new Hashtable();
                Hashtable htPersonaleinst = new Hashtable();
                Hashtable htKalender = new Hashtable();
                Hashtable htKalenderMandant = new Hashtable();
                Hashtable htArbZeitenResult = new Hashtable();
                Hashtable htSollstunden = new Hashtable();
                Hashtable htObjektname = new Hashtable();
                string sSQL;
                // sMandant is the text between "WHERE l.SMAKEY =" and the next "AND" in the stored
                // SQL, so "WHERE l.SMAKEY = 5 AND ..." gives " 5 ". The stored query must contain
                // that phrase, or the index 1 access throws; the extra queries supply their own
                // '=' before the value.
                string sMandant = System.Text.RegularExpressions.Regex.Split(System.Text.RegularExpressions.Regex.Split(RallanoCon.Query, "WHERE l.SMAKEY =")[1], "AND")[0];
                bool bFeiertagString = false;
                bool bSamstagSonntag = false;
                // The stored query, with its dates already substituted, runs first and gives the
                // actual rows that are copied into the result.
                DataTable dtErgPivot = RallanoCon.GetDataTable();
                // Per person the seven weekday flags, spl_arbtF and the two time values; the
                // calendar query reads KTK entries with SOBKEY 0 in the period; the parameter
                // query reads TPAKEY 803 and 960; the last reads SLP target minutes per object in
                // the period.
                sSQL = "SELECT s.SPEKEY, s.spl_arbtnr1, s.spl_arbtnr2, s.spl_arbtnr3, s.spl_arbtnr4, s.spl_arbtnr5, s.spl_arbtnr6, s.spl_arbtnr7, s.spl_arbtF, s.SPL_PAZTGL, s.SPL_MNORMAZ\r\n                            FROM PUB.SPL s\r\n                            WHERE s.SMAKEY = mandant";
                string sSQL2 = "SELECT k.TBLKEY, k.KTKKEY, k.TTTKEY    \r\n                            FROM PUB.KTK k\r\n                            WHERE k.SMAKEY = mandant AND k.SOBKEY = 0 AND k.KTKKEY >= TO_DATE(vondatum) AND k.KTKKEY <= TO_DATE(bisdatum)";
                string sSQL3 = "SELECT t.TPA_FLOGICAL, t.TPAKEY   \r\n                            FROM PUB.TPA t\r\n                            WHERE (t.SMAKEY = 0 OR t.SMAKEY = mandant) AND (t.TPAKEY = 803 OR t.TPAKEY = 960)";
                string sSQL4 = "SELECT s.SOBKEY, s.SLZ_Datum, s.SLP_SummeMinuten, s.SLKKEY, s.SLK_BEZ\r\n                            FROM PUB.SLP s\r\n                            WHERE s.SMAKEY = mandant AND s.SLZ_Datum >= TO_DATE(vondatum) AND s.SLZ_Datum <= TO_DATE(bisdatum)";
                sSQL = sSQL.Replace("mandant", sMandant);                              
                sSQL3 = sSQL3.Replace("mandant", sMandant); 
                // Only the calendar and SLP queries carry date placeholders; the settings and
                // parameter queries are not limited to the period.
                string sSQL2a = sSQL2.Replace("mandant", sMandant).Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'").Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");                
                sSQL4 = sSQL4.Replace("mandant", sMandant);
                sSQL4 = sSQL4.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
                sSQL4 = sSQL4.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");
                
                barLadeDaten.Caption = "Lade Taegliche Arbeitszeit...";
                Application.DoEvents();

                RallanoCon.Query = sSQL;
                DataTable dtErgebnis = RallanoCon.GetDataTable();                
                
                barLadeDaten.Caption = "Lade Kalender...";
                Application.DoEvents();

                RallanoCon.Query = sSQL2a;
                DataTable dtKalender = RallanoCon.GetDataTable();
                
                barLadeDaten.Caption = "Lade Parameter...";
                Application.DoEvents();

                RallanoCon.Query = sSQL3;
                DataTable dtParameter = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Lade Objekt Sollstunden...";
                Application.DoEvents();

                RallanoCon.Query = sSQL4;
                DataTable dtSoll = RallanoCon.GetDataTable();

                // The result keeps the stored query's schema and adds columns for person targets,
                // object targets and the SLKKEY and SLK_BEZ of object target rows, stored as
                // 'Leistung' and 'Leistungsbezeichnung'. 'Differenz Soll-Ist' is never filled in
                // rows; pivotGrid_CustomSummary computes it for a field with a custom summary.
                DataTable dtErgebnisSollstunden = dtErgPivot.Clone();
                dtErgebnisSollstunden.Columns.Add(new DataColumn("Soll-Stunden", typeof(decimal)));
                dtErgebnisSollstunden.Columns.Add(new DataColumn("Differenz Soll-Ist", typeof(decimal)));
                dtErgebnisSollstunden.Columns.Add(new DataColumn("Soll-Stunden Objekt", typeof(decimal)));
                dtErgebnisSollstunden.Columns.Add(new DataColumn("Leistung", typeof(string)));
                dtErgebnisSollstunden.Columns.Add(new DataColumn("Leistungsbezeichnung", typeof(string)));

                barLadeDaten.Caption = "Konvertiere Parameter...";
                Application.DoEvents();

                DataRow dRSS;
                DateTime dVonDat;
                DateTime dBisDat;
                DateTime dEintritt;
                DateTime dAustritt;
                string sKalenderEintragKey = "";
                // TPAKEY 803 sets bFeiertagString and 960 sets bSamstagSonntag, and a missing
                // parameter leaves its flag false. Both flags must be known before the settings
                // loop, which chooses SPL_PAZTGL or SPL_MNORMAZ by bFeiertagString.
                foreach (DataRow rwParameter in dtParameter.Rows)
                {
                    if (rwParameter["TPAKEY"].ToString() == "803")
                    {
                        bFeiertagString = (bool)rwParameter["TPA_FLOGICAL"];
                    }
                    if (rwParameter["TPAKEY"].ToString() == "960")
                    {
                        bSamstagSonntag = (bool)rwParameter["TPA_FLOGICAL"];
                    }                    
                }

                barLadeDaten.Caption = "Konvertiere Taegliche Arbeitszeit...";
                Application.DoEvents();

                // The weekday flags are joined with spl_arbtnr7 first, so indexes 0 to 6 of the
                // split string line up with DayOfWeek: Sunday (0) reads spl_arbtnr7 and Monday (1)
                // reads spl_arbtnr1. Index 7 holds spl_arbtF. The first row per SPEKEY wins in
                // both tables.
                foreach (DataRow rwErgebnis in dtErgebnis.Rows)
                {
                    try
                    {
                        if (!htArbeitszeiten.ContainsKey(rwErgebnis["SPEKEY"].ToString()))
                        {
                            htArbeitszeiten.Add(rwErgebnis["SPEKEY"].ToString(), rwErgebnis["spl_arbtnr7"].ToString() + ";" + rwErgebnis["spl_arbtnr1"].ToString() + ";" + rwErgebnis["spl_arbtnr2"].ToString() + ";" + rwErgebnis["spl_arbtnr3"].ToString() + ";" + rwErgebnis["spl_arbtnr4"].ToString() + ";" + rwErgebnis["spl_arbtnr5"].ToString() + ";" + rwErgebnis["spl_arbtnr6"].ToString() + ";" + rwErgebnis["spl_arbtF"].ToString());
                        }
                        if (!htPersonaleinst.ContainsKey(rwErgebnis["SPEKEY"].ToString()))
                        {   
                            // With bFeiertagString set, the per-person value is SPL_PAZTGL, added
                            // once for every counted day later; otherwise SPL_MNORMAZ, which ends
                            // up once per month.
                            if(bFeiertagString)
                            { 
                                htPersonaleinst.Add(rwErgebnis["SPEKEY"].ToString(), rwErgebnis["SPL_PAZTGL"]);
                            }
                            else
                            {
                                htPersonaleinst.Add(rwErgebnis["SPEKEY"].ToString(), rwErgebnis["SPL_MNORMAZ"]);
                            }
                        }                        
                    }
                    catch (Exception)
                    {}
                }

                barLadeDaten.Caption = "Konvertiere Kalender...";
                Application.DoEvents();

                foreach (DataRow rwKalender in dtKalender.Rows)
                {
                    try
                    {
                        // Entries with TBLKEY 0 go into htKalender keyed by the KTKKEY text,
                        // others into htKalenderMandant keyed by "TBLKEY;KTKKEY". Keys are the
                        // DateTime text from ToString, and the day loop builds its lookup keys the
                        // same way, so both sides share the current culture's format. A repeated
                        // key in htKalenderMandant throws on Add and is swallowed by the catch.
                        if (rwKalender["TBLKEY"].ToString() == "0")
                        {
                            if (!htKalender.ContainsKey(rwKalender["KTKKEY"].ToString()))
                            {
                                htKalender.Add(rwKalender["KTKKEY"].ToString(), rwKalender["TTTKEY"].ToString());
                            }
                        }
                        else
                        {
                            if (!htKalenderMandant.ContainsKey(rwKalender["KTKKEY"].ToString()))
                            {
                                htKalenderMandant.Add(rwKalender["TBLKEY"].ToString() + ";" + rwKalender["KTKKEY"].ToString(), rwKalender["TTTKEY"].ToString());
                            }
                        }
                    }
                    catch (Exception)
                    { }
                }
                
                htSollstunden.Clear();

                barLadeDaten.Caption = "Konvertiere Sollstunden...";
                Application.DoEvents();

                // Sums SLP_SummeMinuten per object, SLKKEY, SLK_BEZ, year and month; 120 and 30
                // minutes in the same month give 150, later shown as 2.5 hours.
                foreach (DataRow rwSoll in dtSoll.Rows)
                {
                    try
                    {
                        DateTime sollDatKonvert = DateTime.Parse(rwSoll["SLZ_Datum"].ToString());
                        Int32 sollMinutenKonvert = Convert.ToInt32(rwSoll["SLP_SummeMinuten"]);
                        if (htSollstunden.ContainsKey(rwSoll["SOBKEY"].ToString() +  ";" + rwSoll["SLKKEY"].ToString() +  ";" + rwSoll["SLK_BEZ"].ToString() +  ";" + sollDatKonvert.Year +  ";" + sollDatKonvert.Month))
                        {
                            htSollstunden[rwSoll["SOBKEY"].ToString() + ";" + rwSoll["SLKKEY"].ToString() + ";" + rwSoll["SLK_BEZ"].ToString() + ";" + sollDatKonvert.Year + ";" + sollDatKonvert.Month] = Convert.ToInt32(htSollstunden[rwSoll["SOBKEY"].ToString() + ";" + rwSoll["SLKKEY"].ToString() + ";" + rwSoll["SLK_BEZ"].ToString() + ";" + sollDatKonvert.Year + ";" + sollDatKonvert.Month]) + sollMinutenKonvert;
                        }
                        else
                        {
                            htSollstunden.Add(rwSoll["SOBKEY"].ToString() + ";" + rwSoll["SLKKEY"].ToString() + ";" + rwSoll["SLK_BEZ"].ToString() + ";" + sollDatKonvert.Year + ";" + sollDatKonvert.Month, sollMinutenKonvert);
                        }                        
                    }
                    catch (Exception)
                    { }                
                }

                // The period strings are parsed with the current culture; they are parsed again
                // per person below, because each person's range is clipped separately.
                dVonDat = DateTime.Parse(vonDat);
                dBisDat = DateTime.Parse(bisDat);

                barLadeDaten.Caption = "Berechne Taegliche Arbeitszeit...";
                Application.DoEvents();

                // Each actual row is copied with the listed columns; uncopied columns and the
                // target columns stay DBNull.
                foreach (DataRow rwErgPivot in dtErgPivot.Rows)
                {
                    dRSS = dtErgebnisSollstunden.NewRow();
                    dRSS["TOB_BEZ"] = rwErgPivot["TOB_BEZ"];
                    dRSS["SPEKEY"] = rwErgPivot["SPEKEY"];
                    dRSS["AAKKEY"] = rwErgPivot["AAKKEY"];
                    dRSS["BLO_AbrechnungsGruppe"] = rwErgPivot["BLO_AbrechnungsGruppe"];
                    dRSS["BLO_DATUM"] = rwErgPivot["BLO_DATUM"];
                    dRSS["Ist-Stunden"] = rwErgPivot["Ist-Stunden"];
                    dRSS["Ist-Betrag"] = rwErgPivot["Ist-Betrag"];
                    dRSS["ALAKEY"] = rwErgPivot["ALAKEY"];
                    dRSS["SKSKEY"] = rwErgPivot["SKSKEY"];
                    dRSS["Satz"] = rwErgPivot["Satz"];
                    dRSS["Tage / Menge"] = rwErgPivot["Tage / Menge"];
                    dRSS["Prozent"] = rwErgPivot["Prozent"];
                    dRSS["SPE_NAME1"] = rwErgPivot["SPE_NAME1"];
                    dRSS["ALA_BEZ"] = rwErgPivot["ALA_BEZ"];
                    dRSS["SOBKEY"] = rwErgPivot["SOBKEY"];
                    dRSS["SOB_NAME1"] = rwErgPivot["SOB_NAME1"];
                    dRSS["SKUKEY"] = rwErgPivot["SKUKEY"];
                    dRSS["SKU_NAME1"] = rwErgPivot["SKU_NAME1"];
                    dRSS["SNLKEY"] = rwErgPivot["SNLKEY"];
                    dRSS["SNL_NAME"] = rwErgPivot["SNL_NAME"];
                    dRSS["AAZ_NormalArbeitszeit"] = rwErgPivot["AAZ_NormalArbeitszeit"];
                    dtErgebnisSollstunden.Rows.Add(dRSS);

                    // Remembers the first name per object; only objects present in the actual rows
                    // later receive object target rows.
                    if (!htObjektname.ContainsKey(rwErgPivot["SOBKEY"].ToString()))
                    {
                        htObjektname.Add(rwErgPivot["SOBKEY"].ToString(), rwErgPivot["SOB_NAME1"].ToString());
                    }


                    DateTime dBetr = (DateTime)rwErgPivot["BLO_DATUM"];

                    // Targets are computed once per person, on the person's first actual row, and
                    // htArbZeitenResult is cleared first so months of the previous person do not
                    // carry over.
                    if (!htDataTablePE.ContainsKey(rwErgPivot["SPEKEY"].ToString()))
                    {
                        htDataTablePE.Add(rwErgPivot["SPEKEY"].ToString(), rwErgPivot["SPEKEY"].ToString());
                        string[] sWoche = htArbeitszeiten[rwErgPivot["SPEKEY"].ToString()].ToString().Split(';');
                        htArbZeitenResult.Clear();
                        // The value comes from htPersonaleinst and is unboxed as decimal, so the
                        // settings column must hold decimal values.
                        decimal dMinuten = (decimal)htPersonaleinst[rwErgPivot["SPEKEY"].ToString()];

                        // Zeitraum auf Eintritts- und Austrittsdatum begrenzen
                        dEintritt = (DateTime)rwErgPivot["SPE_EINTRDAT"];
                        // The period is clipped to the person's entry date and, when SPE_AUSTRDAT
                        // is not empty, to the exit date: a period from the 1st to the 31st with
                        // entry on the 10th starts on the 10th. A DBNull exit date gives an empty
                        // string and leaves the end unchanged.
                        dVonDat = DateTime.Parse(vonDat);
                        dBisDat = DateTime.Parse(bisDat);
                        if (dEintritt > dVonDat) { dVonDat = dEintritt; }
                        if (rwErgPivot["SPE_AUSTRDAT"].ToString() != String.Empty)
                        {
                            dAustritt = (DateTime)rwErgPivot["SPE_AUSTRDAT"];
                            if (dAustritt < dBisDat) { dBisDat = dAustritt; }
                        }

                        // Aufsumme der Sollstundenanzahl pro PersNr (Kalendertag Mandant, Kalendertag System)
                        for (DateTime i = dVonDat; i.Date <= dBisDat.Date; i = i.AddDays(1))
                        {
                            // A company calendar entry for the person's TBLKEY is used only when
                            // bSamstagSonntag is true; otherwise, or when none exists, the system
                            // calendar entry for the day applies. With no entry at all the key
                            // stays empty and the day is treated like any other day.
                            sKalenderEintragKey = "";
                            if (htKalenderMandant.ContainsKey(rwErgPivot["TBLKEY"].ToString() + ";" + i.ToString()) & bSamstagSonntag == true)
                            {
                                sKalenderEintragKey = htKalenderMandant[rwErgPivot["TBLKEY"].ToString() + ";" + i.ToString()].ToString();
                            }
                            else if (htKalender.ContainsKey(i.ToString()))
                            {
                                sKalenderEintragKey = htKalender[i.ToString()].ToString();
                            }
                            // Days marked F count only when the person's flag at index 7 is True,
                            // and every counted day must also have its weekday flag True.
                            if (sKalenderEintragKey != "F" || (sKalenderEintragKey == "F" && sWoche[7] == "True"))
                            {
                                int iWoche = (int)i.DayOfWeek;
                                if (sWoche[iWoche] == "True")
                                {
                                    // The first counted day of a month adds dMinuten; further days
                                    // add it again only when bFeiertagString is true. With
                                    // bFeiertagString true, 20 counted days and a value of 480
                                    // give 9600 for the month; with it false the month gets
                                    // dMinuten once, provided at least one day counts.
                                    if (htArbZeitenResult.ContainsKey(i.Year + ";" + i.Month))
                                    {
                                        if (bFeiertagString == true)
                                        {
                                            htArbZeitenResult[i.Year + ";" + i.Month] = (decimal)htArbZeitenResult[i.Year + ";" + i.Month] + dMinuten;
                                        }
                                    }
                                    else
                                    {
                                        htArbZeitenResult.Add(i.Year + ";" + i.Month, dMinuten);
                                    }
                                }
                            }
                        }

                        // Sollstunden nach Datum schreiben
                        foreach (DictionaryEntry iValuePair in htArbZeitenResult) // iKey = YYYY;MM | iValue = Sollstunden
                        {
                            // One target row per person and month, dated the 1st of that month,
                            // with AAZ_NormalArbeitszeit true; 'Soll-Stunden' receives the summed
                            // value without conversion.
                            string[] sDatKonvert = iValuePair.Key.ToString().Split(';');
                            dRSS = dtErgebnisSollstunden.NewRow();
                            dRSS["SPEKEY"] = rwErgPivot["SPEKEY"];
                            dRSS["SPE_NAME1"] = rwErgPivot["SPE_NAME1"];
                            dRSS["BLO_DATUM"] = new DateTime(int.Parse(sDatKonvert[0]), int.Parse(sDatKonvert[1]), 1);
                            dRSS["AAZ_NormalArbeitszeit"] = true;
                            dRSS["Soll-Stunden"] = iValuePair.Value;                                                                                    
                            dtErgebnisSollstunden.Rows.Add(dRSS);
                        }                        
                       
                    }

                }

                // Sollstunden/Ist-Stunden - Zusatzzeile
                foreach (DictionaryEntry iValuePair in htSollstunden) // iKey = Objekt + Leistung + Leistungsbezeichnung + Jahr + Monat | iValue = Sollminuten
                {
                    // The key is split back into object, SLKKEY, SLK_BEZ, year and month; objects
                    // without actual rows in the result are skipped.
                    string[] sDatKonvert = iValuePair.Key.ToString().Split(';');
                    // Objekte müssen in der Ergebnis-Tabelle enthalten sein
                    if (htObjektname.ContainsKey(sDatKonvert[0]))
                    {
                        dRSS = dtErgebnisSollstunden.NewRow();
                        dRSS["SOBKEY"] = sDatKonvert[0];
                        dRSS["SOB_NAME1"] = htObjektname[sDatKonvert[0]].ToString();
                        dRSS["Leistung"] = sDatKonvert[1];
                        dRSS["Leistungsbezeichnung"] = sDatKonvert[2];
                        dRSS["BLO_DATUM"] = new DateTime(int.Parse(sDatKonvert[3]), int.Parse(sDatKonvert[4]), 1);
                        // Minutes become hours as a decimal: 150 minutes give 2.5.
                        dRSS["Soll-Stunden Objekt"] = Convert.ToDecimal(iValuePair.Value) / 60;
                        dtErgebnisSollstunden.Rows.Add(dRSS);
                    }
                }                    
                                

                // Marks all built rows unchanged and binds the combined actual and target table.
                dtErgebnisSollstunden.AcceptChanges();
                pivotGrid.DataSource = dtErgebnisSollstunden;
            }
            else if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung einfach"))
            {
                // Object-level comparison without the group and region joins: wage rows grouped by
                // object, person, date and AAKKEY, invoice rows by object, person, booking date,
                // invoice number and RPZ_AAKKEY, with the same hour and amount formulas as the
                // object view.
                CustomQuerys.DeleteDataSet();
                string[] sArrQueryValue = RallanoCon.Query.Split(';');

                query = "SELECT l.SOBKEY, o.SOB_NAME1, o.SKUKEY, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, l.AAKKEY, " +
                        "SUM(CASE WHEN l.AAZ_NormalArbeitszeit = 1 THEN (l.BLO_MIN / 60) ELSE 0 END) AS 'Lohn Stunden', " +
                        "SUM(l.BLO_BETR * (CASE WHEN l.BLO_ZUSPRZ > 0 THEN l.BLO_ZUSPRZ / 100 ELSE 1 END) * (CASE WHEN l.BLO_MIN = 0 THEN l.BLO_MENGE ELSE l.BLO_MIN / 60 END)) AS 'Lohn Betrag' " +
                        "FROM PUB.BLO l LEFT OUTER JOIN PUB.SOB o ON l.SMAKEY = o.SMAKEY AND l.SOBKEY = o.SOBKEY " +
                        "WHERE l.SMAKEY mandant AND l.SNLKEY niederlassung AND l.BLO_DATUM >= TO_DATE(vondatum) AND l.BLO_DATUM <= TO_DATE(bisdatum) AND l.SOBKEY > 0 " +
                        "GROUP BY l.SOBKEY, o.SOB_NAME1, o.SKUKEY, l.SKSKEY, l.SPEKEY, l.BLO_DATUM, l.AAKKEY";

                query = query.Replace("mandant", sArrQueryValue[0]);
                query = query.Replace("niederlassung", sArrQueryValue[1]);
                query = query.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
                query = query.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("O-BLO", query);

                query2 = "SELECT r.SOBKEY, o.SOB_NAME1, o.SKUKEY, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, z.RPZ_AAKKEY, " +
                         "SUM(CASE WHEN z.RPZ_AAKKEY <> '' AND z.AAZ_NormalArbeitszeit = 1 AND z.TMEKEY = '1' THEN (z.RPZ_MENGE) ELSE 0 END) AS 'Faktur Stunden', " +
                         "SUM(z.RPZ_SUMME) AS 'Faktur Betrag' " +
                         "FROM PUB.RKO r LEFT OUTER JOIN PUB.RPZ z ON r.SMAKEY = z.SMAKEY AND r.RKOKEY = z.RKOKEY " +
                         "LEFT OUTER JOIN PUB.SOB o ON r.SMAKEY = o.SMAKEY AND r.SOBKEY = o.SOBKEY " +
                         "WHERE r.SMAKEY mandant AND r.SNLKEY niederlassung AND r.RKO_BUCHDAT >= TO_DATE(vondatum) AND r.RKO_BUCHDAT <= TO_DATE(bisdatum) AND r.SOBKEY > 0 " +
                         "GROUP BY r.SOBKEY, o.SOB_NAME1, o.SKUKEY, z.SKSKEY, r.SPEKEY, r.RKO_BUCHDAT, r.RKO_RECHNR, z.RPZ_AAKKEY";

                query2 = query2.Replace("mandant", sArrQueryValue[0]);
                query2 = query2.Replace("niederlassung", sArrQueryValue[1]);
                query2 = query2.Replace("vondatum", "'" + vonDat + "','DD.MM.YYYY'");
                query2 = query2.Replace("bisdatum", "'" + bisDat + "','DD.MM.YYYY'");

                CustomQuerys.AddTable("O-RKO", query2);

                pivotGrid.DataSource = CustomQuerys.GetDataTable();                
               
            }
            else if (barListAnsicht.Caption.Equals("Abwesenheiten pro Objekt"))
            {
                // The stored query supplies the records; persons with active DPO assignments get
                // records without an object repeated once per assigned object.
                DataTable NVTTage = RallanoCon.GetDataTable();
                Hashtable htPE = new Hashtable();
                Hashtable htO = new Hashtable();
                string sObjekte;
                // sMandant is the text between "WHERE e.SMAKEY =" and the next "AND" of the stored
                // SQL, which must contain that phrase for the index 1 access to succeed.
                string sMandant = Regex.Split(Regex.Split(RallanoCon.Query, "WHERE e.SMAKEY =")[1], "AND")[0];
                string sDPOZuordnung = @"SELECT d.SMAKEY, d.SMAKEY_Heimat, d.SOBKEY, d.SPEKEY, d.DPO_STATUS
                            FROM PUB.DPO d
                            WHERE d.SMAKEY = mandant AND d.SMAKEY_Heimat = mandant AND d.DPO_STATUS = 'A'";
                sObjekte = @"SELECT o.SMAKEY, o.SOBKEY, o.SOB_NAME1, o.SOB_NAME2
                            FROM PUB.SOB o
                            WHERE o.SMAKEY = mandant";

                string sDPOZuordnungQ = sDPOZuordnung.Replace("mandant", sMandant);
                sObjekte = sObjekte.Replace("mandant", sMandant);

                barLadeDaten.Caption = "Lade Personal/Objekt Zuordnung...";
                Application.DoEvents();

                RallanoCon.Query = sDPOZuordnungQ;
                DataTable dtDPOObj = RallanoCon.GetDataTable();

                barLadeDaten.Caption = "Lade Objektdaten...";
                Application.DoEvents();

                RallanoCon.Query = sObjekte;
                DataTable dtObjekte = RallanoCon.GetDataTable();
                DataTable NVTTageV = NVTTage.Clone();
                htPE.Clear();

                barLadeDaten.Caption = "Konvertiere Personal/Objekt Zuordnung...";
                Application.DoEvents();

                // Collects each person's assigned objects as a ';'-joined list, so assignments to
                // objects 4 and 7 give "4;7".
                foreach (DataRow rwDPOZuordnung in dtDPOObj.Rows)
                {
                    try
                    {
                        if (htPE.ContainsKey(rwDPOZuordnung["SPEKEY"].ToString()))
                        {
                            sObjekte = htPE[rwDPOZuordnung["SPEKEY"].ToString()].ToString();
                            sObjekte = sObjekte + ";" + rwDPOZuordnung["SOBKEY"].ToString();
                            htPE[rwDPOZuordnung["SPEKEY"].ToString()] = sObjekte;
                        }
                        else
                        {
                            sObjekte = rwDPOZuordnung["SOBKEY"].ToString();
                            htPE.Add(rwDPOZuordnung["SPEKEY"].ToString(), sObjekte);
                        }
                    }
                    catch (Exception)
                    { }
                }

                // Stores both object names as "NAME1;NAME2", first row per SOBKEY, for the
                // repeated rows below.
                foreach (DataRow rwObjDat in dtObjekte.Rows)
                {
                    try
                    {
                        if (!htO.ContainsKey(rwObjDat["SOBKEY"].ToString()))
                        {
                            htO.Add(rwObjDat["SOBKEY"].ToString(), rwObjDat["SOB_NAME1"].ToString() + ";" + rwObjDat["SOB_NAME2"].ToString());
                        }
                    }
                    catch (Exception)
                    { }
                }

                barLadeDaten.Caption = "Berechne Abwesenheiten pro Objekt...";
                Application.DoEvents();

                // Three cases: a person with assignments and a record object above 0 is copied as
                // it is; a person with assignments and object 0 or less gets one copy per assigned
                // object; a person without assignments is copied as it is. Person 12 with "4;7"
                // and a record on object 0 yields two rows, SOBKEY 4 and 7. The SOBKEY conversion
                // runs only for persons in htPE, because && skips it otherwise.
                foreach (DataRow rwDPOTage in NVTTage.Rows)
                {
                    if (htPE.ContainsKey(rwDPOTage["SPEKEY"].ToString()) && Convert.ToInt32(rwDPOTage["SOBKEY"].ToString()) > 0)
                    {
                        DataRow QueryResultRW = NVTTageV.NewRow();
                        QueryResultRW["SPEKEY"] = rwDPOTage["SPEKEY"];
                        QueryResultRW["SOBKEY"] = rwDPOTage["SOBKEY"];
                        QueryResultRW["SKUKEY"] = rwDPOTage["SKUKEY"];
                        QueryResultRW["ESJ_DATUM"] = rwDPOTage["ESJ_DATUM"];
                        QueryResultRW["SLKKEY"] = rwDPOTage["SLKKEY"];
                        QueryResultRW["AAKKEY"] = rwDPOTage["AAKKEY"];
                        QueryResultRW["SMAKEY_Heimat"] = rwDPOTage["SMAKEY_Heimat"];
                        QueryResultRW["SNLKEY_Heimat"] = rwDPOTage["SNLKEY_Heimat"];
                        QueryResultRW["SNLKEY_Einsatz"] = rwDPOTage["SNLKEY_Einsatz"];
                        QueryResultRW["ESJ_STDNWNR"] = rwDPOTage["ESJ_STDNWNR"];
                        QueryResultRW["SPE_NAME1"] = rwDPOTage["SPE_NAME1"];
                        QueryResultRW["SOB_NAME1"] = rwDPOTage["SOB_NAME1"];
                        QueryResultRW["SOB_NAME2"] = rwDPOTage["SOB_NAME2"];
                        QueryResultRW["SKU_NAME1"] = rwDPOTage["SKU_NAME1"];
                        QueryResultRW["SLK_BEZ"] = rwDPOTage["SLK_BEZ"];
                        QueryResultRW["ESJ_Arbeitszeit"] = rwDPOTage["ESJ_Arbeitszeit"];
                        QueryResultRW["TPKKEY"] = rwDPOTage["TPKKEY"];
                        QueryResultRW["TPK_BEZ"] = rwDPOTage["TPK_BEZ"];
                        QueryResultRW["Stunden"] = rwDPOTage["Stunden"];
                        QueryResultRW["Anzahl"] = rwDPOTage["Anzahl"];
                        QueryResultRW["Dispo-Kennz."] = rwDPOTage["Dispo-Kennz."];
                        QueryResultRW["Bewertet"] = rwDPOTage["Bewertet"];
                        QueryResultRW["Uhrzeit"] = rwDPOTage["Uhrzeit"];
                        NVTTageV.Rows.Add(QueryResultRW);
                    }
                    else if (htPE.ContainsKey(rwDPOTage["SPEKEY"].ToString()))
                    {

                        // Each copy takes the assigned object's names from htO when known, else
                        // the record's own names; every copy carries the record's full Stunden and
                        // Anzahl values.
                        string[] sArrObjekte = htPE[rwDPOTage["SPEKEY"].ToString()].ToString().Split(';');
                        foreach (string SOBZuordnung in sArrObjekte)
                        {
                            DataRow QueryResultRW = NVTTageV.NewRow();
                            QueryResultRW["SPEKEY"] = rwDPOTage["SPEKEY"];
                            QueryResultRW["SOBKEY"] = SOBZuordnung;
                            QueryResultRW["SKUKEY"] = rwDPOTage["SKUKEY"];
                            QueryResultRW["ESJ_DATUM"] = rwDPOTage["ESJ_DATUM"];
                            QueryResultRW["SLKKEY"] = rwDPOTage["SLKKEY"];
                            QueryResultRW["AAKKEY"] = rwDPOTage["AAKKEY"];
                            QueryResultRW["SMAKEY_Heimat"] = rwDPOTage["SMAKEY_Heimat"];
                            QueryResultRW["SNLKEY_Heimat"] = rwDPOTage["SNLKEY_Heimat"];
                            QueryResultRW["SNLKEY_Einsatz"] = rwDPOTage["SNLKEY_Einsatz"];
                            QueryResultRW["ESJ_STDNWNR"] = rwDPOTage["ESJ_STDNWNR"];
                            QueryResultRW["SPE_NAME1"] = rwDPOTage["SPE_NAME1"];

                            if (htO.ContainsKey(SOBZuordnung))
                            {
                                QueryResultRW["SOB_NAME1"] = htO[SOBZuordnung].ToString().Split(';')[0];
                                QueryResultRW["SOB_NAME2"] = htO[SOBZuordnung].ToString().Split(';')[1];
                            }
                            else
                            {
                                QueryResultRW["SOB_NAME1"] = rwDPOTage["SOB_NAME1"];
                                QueryResultRW["SOB_NAME2"] = rwDPOTage["SOB_NAME2"];
                            }

                            QueryResultRW["SKU_NAME1"] = rwDPOTage["SKU_NAME1"];
                            QueryResultRW["SLK_BEZ"] = rwDPOTage["SLK_BEZ"];
                            QueryResultRW["ESJ_Arbeitszeit"] = rwDPOTage["ESJ_Arbeitszeit"];
                            QueryResultRW["TPKKEY"] = rwDPOTage["TPKKEY"];
                            QueryResultRW["TPK_BEZ"] = rwDPOTage["TPK_BEZ"];
                            QueryResultRW["Stunden"] = rwDPOTage["Stunden"];
                            QueryResultRW["Anzahl"] = rwDPOTage["Anzahl"];
                            QueryResultRW["Dispo-Kennz."] = rwDPOTage["Dispo-Kennz."];
                            QueryResultRW["Bewertet"] = rwDPOTage["Bewertet"];
                            QueryResultRW["Uhrzeit"] = rwDPOTage["Uhrzeit"];
                            NVTTageV.Rows.Add(QueryResultRW);
                        }
                    }
                    else
                    {
                        DataRow QueryResultRW = NVTTageV.NewRow();
                        QueryResultRW["SPEKEY"] = rwDPOTage["SPEKEY"];
                        QueryResultRW["SOBKEY"] = rwDPOTage["SOBKEY"];
                        QueryResultRW["SKUKEY"] = rwDPOTage["SKUKEY"];
                        QueryResultRW["ESJ_DATUM"] = rwDPOTage["ESJ_DATUM"];
                        QueryResultRW["SLKKEY"] = rwDPOTage["SLKKEY"];
                        QueryResultRW["AAKKEY"] = rwDPOTage["AAKKEY"];
                        QueryResultRW["SMAKEY_Heimat"] = rwDPOTage["SMAKEY_Heimat"];
                        QueryResultRW["SNLKEY_Heimat"] = rwDPOTage["SNLKEY_Heimat"];
                        QueryResultRW["SNLKEY_Einsatz"] = rwDPOTage["SNLKEY_Einsatz"];
                        QueryResultRW["ESJ_STDNWNR"] = rwDPOTage["ESJ_STDNWNR"];
                        QueryResultRW["SPE_NAME1"] = rwDPOTage["SPE_NAME1"];
                        QueryResultRW["SOB_NAME1"] = rwDPOTage["SOB_NAME1"];
                        QueryResultRW["SOB_NAME2"] = rwDPOTage["SOB_NAME2"];
                        QueryResultRW["SKU_NAME1"] = rwDPOTage["SKU_NAME1"];
                        QueryResultRW["SLK_BEZ"] = rwDPOTage["SLK_BEZ"];
                        QueryResultRW["ESJ_Arbeitszeit"] = rwDPOTage["ESJ_Arbeitszeit"];
                        QueryResultRW["TPKKEY"] = rwDPOTage["TPKKEY"];
                        QueryResultRW["TPK_BEZ"] = rwDPOTage["TPK_BEZ"];
                        QueryResultRW["Stunden"] = rwDPOTage["Stunden"];
                        QueryResultRW["Anzahl"] = rwDPOTage["Anzahl"];
                        QueryResultRW["Dispo-Kennz."] = rwDPOTage["Dispo-Kennz."];
                        QueryResultRW["Bewertet"] = rwDPOTage["Bewertet"];
                        QueryResultRW["Uhrzeit"] = rwDPOTage["Uhrzeit"];
                        NVTTageV.Rows.Add(QueryResultRW);
                    }
                }
                // Marks the rows unchanged and binds the expanded table.
                NVTTageV.AcceptChanges();
                pivotGrid.DataSource = NVTTageV;
            }
            else
            {
                // Every other view runs its stored SQL, with the dates substituted, as it is.
                pivotGrid.DataSource = RallanoCon.GetDataTable();
            }

            barLadeDaten.Caption = "Gruppiere Ergebnisse...";
            Application.DoEvents();

            // Builds one pivot field per dtField row of the view, in PosIndex order.
            // Positionierung picks the area, unknown values going to the filter area; Gruppierung
            // sets grouping, formats and summary type, and an unknown value leaves the library
            // defaults.
            foreach (DataRow rowField in resultsField)
            {
                #region PivotGroupInterval
                
                PivotGridField f = new PivotGridField();

                switch (rowField["Positionierung"].ToString())
                {
                    case "Row":
                        f.Area = PivotArea.RowArea;
                        break;
                    case "Column":
                        f.Area = PivotArea.ColumnArea;
                        break;
                    case "Data":
                        f.Area = PivotArea.DataArea;
                        break;
                    case "Filter":
                        f.Area = PivotArea.FilterArea;
                        break;
                    default:
                        f.Area = PivotArea.FilterArea;
                        break;
                }

                // Every case that sets PivotGroupInterval.Custom routes values through
                // pivotGrid_CustomGroupInterval, which only regroups fields captioned Tageszeit.
                switch (rowField["Gruppierung"].ToString())
                {
                    case "Alphabetical":
                        f.GroupInterval = PivotGroupInterval.Alphabetical;
                        break;
                    case "Numeric":
                        f.GroupInterval = PivotGroupInterval.Numeric;
                        break;
                    case "DateDayOfWeek":
                        f.GroupInterval = PivotGroupInterval.DateDayOfWeek;
                        break;
                    case "DateMonth":
                        f.GroupInterval = PivotGroupInterval.DateMonth;
                        break;
                    case "DateQuarter":
                        f.GroupInterval = PivotGroupInterval.DateQuarter;
                        break;
                    case "DateYear":
                        f.GroupInterval = PivotGroupInterval.DateYear;
                        break;
                    // Two decimals with group separators and a leading minus for negatives; under
                    // German culture 1234.5 shows as 1.234,50, and empty cells show nothing.
                    case "Decimal":
                        f.GroupInterval = PivotGroupInterval.Custom;
                        f.CellFormat.FormatString = "#,##0.00;-#,##0.00";
                        f.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        f.EmptyCellText = "";
                        break;
                    // The standard 'p' format with a custom summary, so values come from
                    // pivotGrid_CustomSummary; a ratio of 0.8 shows as 80 percent.
                    case "Percentage":
                        f.GroupInterval = PivotGroupInterval.Custom;
                        f.CellFormat.FormatString = "p";
                        f.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        f.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Custom;
                        break;
                    // Cells count the source rows instead of summing a value.
                    case "Count":
                        f.GroupInterval = PivotGroupInterval.Custom;
                        f.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Count;
                        break;
                    // Formats the field's values, not its cells, as short dates.
                    case "Date":
                        f.GroupInterval = PivotGroupInterval.Custom;
                        f.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        f.ValueFormat.FormatString = "d";                        
                        break;
                    case "Time":
                        f.GroupInterval = PivotGroupInterval.Custom;
                        f.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        f.EmptyCellText = "";
                        break;
                    // Combines the two-decimal format with a custom summary computed in
                    // pivotGrid_CustomSummary.
                    case "CustomSummary":
                        f.GroupInterval = PivotGroupInterval.Custom;
                        f.CellFormat.FormatString = "#,##0.00;-#,##0.00";
                        f.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        f.SummaryType = DevExpress.Data.PivotGrid.PivotSummaryType.Custom;
                        f.EmptyCellText = "";
                        break;
                    case "CustomGroup":
                        f.GroupInterval = PivotGroupInterval.Custom;
                        f.CellFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        f.EmptyCellText = "";
                        break;
                }
                    
                #endregion
                // Position, caption and column come from the definition, and Name reuses the
                // caption. The Tageszeit field sorts descending, which orders the group names from
                // pivotGrid_CustomGroupInterval as Vormittag, Nachmittag, Abend.
                f.AreaIndex = Convert.ToInt32(rowField["PosIndex"]);
                f.Caption = rowField["Caption"].ToString();
                f.FieldName = rowField["Feldname"].ToString();
                f.Name = rowField["Caption"].ToString();
                if (rowField["Caption"].ToString() == "Tageszeit")
                {
                    f.SortOrder = PivotSortOrder.Descending;
                }
                pivotGrid.Fields.Add(f);
            }

            // Shows the row count and the time since the dialog closed. The TimeSpan's ticks are
            // turned into a DateTime only for formatting, so 83.5 seconds show as 00:01:23.50 and
            // hours wrap after 24. The two combined views read CustomQuerys.Count; the others read
            // RallanoCon.Count after their last query.
            DateTime tend = DateTime.Now;

            if (barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Objektbezogen)") || barListAnsicht.Caption.Equals("Lohn Faktur Auswertung (Kundenbezogen)"))
            {
                barStatistics.Caption = CustomQuerys.Count.ToString() + " Datensätze in " + String.Format("{0:HH:mm:ss.ff}", new DateTime((tend - tstart).Ticks));
            }
            else
            { 
                barStatistics.Caption = RallanoCon.Count.ToString() + " Datensätze in " + String.Format("{0:HH:mm:ss.ff}", new DateTime((tend - tstart).Ticks));
            }

            // Views loaded without a period show no period text.
            if (barListAnsicht.Caption.Equals("Bestellscheine") || barListAnsicht.Caption.Equals("Personalstamm") || barListAnsicht.Caption.Equals("Kunde/Objekt-Zuordnung (Übersicht)"))
            {
                barZeitraum.Caption = "";
            }
            else
            {
                barZeitraum.Caption = "Zeitraum: " + vonDat + " - " + bisDat;
            }

            // The layout file is the view caption plus .xml in the layout folder, the same name
            // barButtonSave_ItemClick writes.
            layout = Settings.Default.Dateipfad + "\\" + barListAnsicht.Caption + ".xml";

            barLadeDaten.Caption = "";
            // Save and load become available only now that the view's fields exist.
            barButtonSave.Enabled= true;
            barButtonLoad.Enabled = true;

            if (File.Exists(layout))
            {
                // A saved layout is restored after the fields are added, so it overrides areas and
                // positions taken from dtField. AddNewColumns true keeps fields that are in the
                // grid but missing from the file, and RemoveOldColumns false adds fields that
                // exist only in the file.
                OptionsLayoutPivotGrid options = new OptionsLayoutPivotGrid();
                // Füge neue Angaben zum Layout ein
                options.Columns.AddNewColumns = true;
                options.Columns.RemoveOldColumns = false;
                // Restore the layout. 
                pivotGrid.RestoreLayoutFromXml(layout, options);
                barLadeDaten.Caption = "Benutzerdefiniertes Layout geladen: " + layout;
            }
            
        }

        private void Mainform_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        #region PivotGrid Druckansicht
        
        // Druck
        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }
        // Druckvorschau
        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Print preview on A4 landscape, leaving out unused filter fields and the filter and
            // data header areas.
            pivotGrid.OptionsPrint.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            pivotGrid.OptionsPrint.PageSettings.Landscape = true;
            pivotGrid.OptionsPrint.PrintUnusedFilterFields = false;
            pivotGrid.OptionsPrint.PrintFilterHeaders = DevExpress.Utils.DefaultBoolean.False;
            pivotGrid.OptionsPrint.PrintDataHeaders = DevExpress.Utils.DefaultBoolean.False;
            pivotGrid.ShowPrintPreview();

        }
        #endregion

        #endregion

        #region BackgroundWorker (Datenabfrage)
        /// <summary>
        /// Runs on a thread-pool thread, so whatever GetData does happens away from the UI thread.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            GetData();
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Button zum Aktualisieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Starts the background run; BackgroundWorker throws InvalidOperationException if a
            // run is still in progress.
            backgroundWorker1.RunWorkerAsync();
        }
        #endregion
        
        #region PivotGrid
        
        /// <summary>
        /// Damit die Tageszeiten in einem Pivot richtig sortiert werden können, den Fenstertext mit Formel einbauen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pivotGrid_CustomGroupInterval(object sender, PivotCustomGroupIntervalEventArgs e)
        {
            // Groups the hour values of the Tageszeit field into day periods: up to 11 is
            // Vormittag, 12 to 17 Nachmittag, 18 and later Abend, so 11, 12 and 18 land in those
            // three groups. The value must parse as an integer; other fields keep their values.
            if (e.Field.Caption == "Tageszeit")
            {
                int time = int.Parse(e.Value.ToString());
                if (time <= 11)
                    e.GroupValue = "Vormittag";
                else if (time > 11 && time < 18)
                    e.GroupValue = "Nachmittag";
                else if (time >= 18)
                    e.GroupValue = "Abend";
            }
        }

        // Eigene Berechnungen
        private void pivotGrid_CustomSummary(object sender, PivotGridCustomSummaryEventArgs e)
        {

            //''' Fakturaquoten-Berechnung '''//
            if (e.FieldName == "Lohn %" || e.FieldName == "Differenz %")
            {
                // Ratios are recomputed from the source rows behind the cell, so a subtotal is a
                // ratio of sums, not a sum of ratios. Lohn % is total Lohn Betrag over total
                // Faktur Betrag, so 800 and 1000 give 0.8; Differenz % divides Differenz Betrag by
                // the same total. A zero invoice total gives 0 instead of a division by zero, and
                // the source must contain all three amount columns.
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();
                decimal TotalLohnBetrag = 0;
                decimal TotalFakturaBetrag = 0;
                decimal TotalDifferenzBetrag = 0;
                // Iterate through all the rows in the data source.
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal rowLohnBetrag = Convert.ToDecimal(row["Lohn Betrag"]);
                    decimal rowFakturaBetrag = Convert.ToDecimal(row["Faktur Betrag"]);
                    decimal rowDifferenzBetrag = Convert.ToDecimal(row["Differenz Betrag"]);
                    TotalLohnBetrag = TotalLohnBetrag + rowLohnBetrag;
                    TotalFakturaBetrag = TotalFakturaBetrag + rowFakturaBetrag;
                    TotalDifferenzBetrag = TotalDifferenzBetrag + rowDifferenzBetrag;
                }
                if (e.FieldName == "Lohn %")
                {
                    e.CustomValue = TotalFakturaBetrag == 0 ? 0 : TotalLohnBetrag / TotalFakturaBetrag;
                }
                if (e.FieldName == "Differenz %")
                {
                    e.CustomValue = TotalFakturaBetrag == 0 ? 0 : TotalDifferenzBetrag / TotalFakturaBetrag;
                }
            }
            //''' Ø-Stundenpreis-Berechnung '''//
            else if (e.FieldName == "Lohn Ø-Satz" || e.FieldName == "Faktur Ø-Satz")
            {
                // Average rates are summed amount over summed hours across the cell's rows, so
                // 1500 over 60 hours gives 25; a zero amount or zero hours gives 0.
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();
                decimal TotalLohnBetrag = 0;
                decimal TotalFakturaBetrag = 0;
                decimal TotalLohnStunden = 0;
                decimal TotalFakturaStunden = 0;
                // Iterate through all the rows in the data source.
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal rowLohnBetrag = Convert.ToDecimal(row["Lohn Betrag"]);
                    decimal rowFakturaBetrag = Convert.ToDecimal(row["Faktur Betrag"]);
                    decimal rowLohnStunden = Convert.ToDecimal(row["Lohn Stunden"]);
                    decimal rowFakturaStunden = Convert.ToDecimal(row["Faktur Stunden"]);
                    TotalLohnBetrag = TotalLohnBetrag + rowLohnBetrag;
                    TotalFakturaBetrag = TotalFakturaBetrag + rowFakturaBetrag;
                    TotalLohnStunden = TotalLohnStunden + rowLohnStunden;
                    TotalFakturaStunden = TotalFakturaStunden + rowFakturaStunden;
                }
                if (e.FieldName == "Lohn Ø-Satz")
                {
                    e.CustomValue = TotalLohnBetrag == 0 || TotalLohnStunden == 0 ? 0 : TotalLohnBetrag / TotalLohnStunden;
                }
                if (e.FieldName == "Faktur Ø-Satz")
                {
                    e.CustomValue = TotalFakturaBetrag == 0 || TotalFakturaStunden == 0 ? 0 : TotalFakturaBetrag / TotalFakturaStunden;
                }
            }
            //''' Soll-Ist-Differenz '''//
            if (e.FieldName == "Differenz Soll-Ist")
            {
                // Actual minus target hours over the cell's rows. When either total is 0 the
                // result is 0, so 160 against 150 gives 10, while 0 against 150 gives 0, not -150.
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();
                decimal TotalIstStunden = 0;
                decimal TotalSollStunden = 0;
                // Iterate through all the rows in the data source.
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal rowIstStunden = Convert.ToDecimal(row["Ist-Stunden"]);
                    decimal rowSollStunden = Convert.ToDecimal(row["Soll-Stunden"]);
                    TotalIstStunden = TotalIstStunden + rowIstStunden;
                    TotalSollStunden = TotalSollStunden + rowSollStunden;
                }
                e.CustomValue = TotalIstStunden == 0 || TotalSollStunden == 0 ? 0 : TotalIstStunden - TotalSollStunden;
            }
            //''' Soll-Ist-Differenz Objekt '''//
            if (e.FieldName == "Differenz Soll-Ist Objekt")
            {
                // Same as the person difference, but against the object target column
                // 'Soll-Stunden Objekt'.
                PivotDrillDownDataSource ds = e.CreateDrillDownDataSource();
                decimal TotalIstStunden = 0;
                decimal TotalSollStunden = 0;
                // Iterate through all the rows in the data source.
                foreach (PivotDrillDownDataRow row in ds)
                {
                    decimal rowIstStunden = Convert.ToDecimal(row["Ist-Stunden"]);
                    decimal rowSollStunden = Convert.ToDecimal(row["Soll-Stunden Objekt"]);
                    TotalIstStunden = TotalIstStunden + rowIstStunden;
                    TotalSollStunden = TotalSollStunden + rowSollStunden;
                }
                e.CustomValue = TotalIstStunden == 0 || TotalSollStunden == 0 ? 0 : TotalIstStunden - TotalSollStunden;
            }

        }

        private void pivotGrid_CustomCellDisplayText(object sender, PivotCellDisplayTextEventArgs e)
        {

            // For the Zeitimport view the Von (Ist) and Bis (Ist) cells are read as minutes and
            // shown as hh:mm: 450 becomes 07:30 and negative values are blank. Bis (Ist) of
            // exactly 1440 is a whole day whose TimeSpan has 0 hours, so the literal format "24"
            // prints 24:00 instead of 00:00. The return skips the zero blanking below.
            if (barListAnsicht.Caption.Equals("Zeitimport"))
            {
                if (e.DataField.ToString() == "Von (Ist)" || e.DataField.ToString() == "Bis (Ist)")
                {
                    if (Convert.ToInt32(e.Value) < 0)
                    {
                        e.DisplayText = "";
                    }
                    else
                    {
                        TimeSpan timeSpan = TimeSpan.FromMinutes(Convert.ToDouble(e.Value));
                        if (e.DataField.ToString() == "Bis (Ist)" && e.Value.ToString() == "1440")
                        {
                            e.DisplayText = timeSpan.Hours.ToString("24") + ":" + timeSpan.Minutes.ToString("00");
                        }
                        else
                        {
                            e.DisplayText = timeSpan.Hours.ToString("00") + ":" + timeSpan.Minutes.ToString("00");
                        }
                    }
                    return;
                }
            }
            // Any other cell whose value is zero shows blank; the value must convert to decimal.
            if (Convert.ToDecimal(e.Value) == 0)
            {
                e.DisplayText = "";
            }
        }
        #endregion PivotGrid
        
        /// <summary>
        /// Writes the full layout to the caption-named file in the layout folder, replacing an
        /// earlier one; the next load of the same view restores it automatically.
        /// </summary>
        private void barButtonSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string filename = Settings.Default.Dateipfad + "\\" + barListAnsicht.Caption + ".xml";
            pivotGrid.SaveLayoutToXml(filename, DevExpress.Utils.OptionsLayoutBase.FullLayout);
            barLadeDaten.Caption = "Layout erfolgreich gespeichert unter: " + filename;
        }

        /// <summary>
        /// Changes only the folder used by later saves and automatic restores; existing layout
        /// files stay where they are. An empty selection leaves the setting unchanged.
        /// </summary>
        private void barButtonPfad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();

            // Setze den aktuellen Pfad
            FolderBrowserDialog1.SelectedPath = Settings.Default.Dateipfad;

            FolderBrowserDialog1.Description = "Bitte wählen Sie den Ordner aus, in welchem die Layouts gespeichert werden sollen: ";

            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                if (FolderBrowserDialog1.SelectedPath != "")
                {

                    Settings.Default.Dateipfad = FolderBrowserDialog1.SelectedPath;

                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Restores a layout from any chosen XML file using full layout options, whatever view is
        /// loaded. The file's folder is saved in FileDialogPath so the next dialog opens there.
        /// </summary>
        private void barButtonLoad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenFileDialog FileDialog = new OpenFileDialog();

            FileDialog.Filter = "XML-Dateien (*.xml)|*.xml";
            FileDialog.Title = "Layout laden";
            FileDialog.InitialDirectory = Settings.Default.FileDialogPath;
            FileDialog.RestoreDirectory = true;

            if (FileDialog.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.FileDialogPath = new FileInfo(FileDialog.FileName).DirectoryName;
                Settings.Default.Save();
                // Restore the layout. 
                pivotGrid.RestoreLayoutFromXml(FileDialog.FileName, DevExpress.Utils.OptionsLayoutBase.FullLayout);

                barLadeDaten.Caption = "Benutzerdefiniertes Layout geladen: " + FileDialog.FileName;
            }
        }
    }
}
