using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraPivotGrid;
using QuateFen.Properties;
using Xunit;

namespace QuateFen.Tests
{
    /// <summary>
    /// Each view as the toolbar loads it, on the stand-in data of stubs/db/pub.sql; the expected values
    /// are what the view's own computation makes of the rows seeded there.
    /// </summary>
    public class ViewTests
    {
        static DataTable Load(string view, string von, string bis, Action<Mainform> check, List<string> forms = null)
        {
            var form = TestSupport.Start();
            try
            {
                var seen = TestSupport.PickView(form, view, von, bis);
                if (forms != null) forms.AddRange(seen);
                Application.DoEvents();
                check?.Invoke(form);
                return (DataTable)TestSupport.Get<PivotGridControl>(form, "pivotGrid").DataSource;
            }
            finally { form.Close(); }
        }

        static DataTable Load(string view, string von = null, string bis = null) { return Load(view, von, bis, null); }

        static decimal Sum(DataTable t, string column, string filter = null)
        {
            object v = t.Compute("SUM([" + column + "])", filter);
            return v == DBNull.Value ? 0 : Convert.ToDecimal(v);
        }

        static string Caption(Mainform form, string item) { return TestSupport.Get<BarStaticItem>(form, item).Caption; }

        [Fact]
        public void PlainViewRunsItsSqlWithThePeriodInToDate()
        {
            DataTable t = Load("Kontakthistorie", "01.03.2026", "31.05.2026",
                f => Assert.Equal("Zeitraum: 01.03.2026 - 31.05.2026", Caption(f, "barZeitraum")));

            Assert.Equal(new[] { new DateTime(2026, 3, 2), new DateTime(2026, 3, 15), new DateTime(2026, 5, 20) },
                t.Rows.Cast<DataRow>().Select(r => (DateTime)r["KTH_DATUM"]).OrderBy(d => d));
            Assert.Equal(2.75m, Sum(t, "Dauer"));
        }

        [Theory]
        [InlineData("Lohn Faktur Auswertung (Objektbezogen)", "SOB_NAME1", "Rathaus", "Schule Nord")]
        [InlineData("Lohn Faktur Auswertung (Kundenbezogen)", "SKU_NAME1", "Stadt Hamburg", "Bildungswerk Nord")]
        [InlineData("Lohn Faktur Auswertung einfach", "SOB_NAME1", "Rathaus", "Schule Nord")]
        public void LohnFakturMergesPayAndInvoiceRowsWithDifferences(string view, string key, string first, string second)
        {
            string status = null;
            DataTable t = Load(view, "01.12.2026", "31.12.2026", f => status = Caption(f, "barStatistics"));

            // Three pay rows and three invoice rows of Niederlassung 1 in December; Niederlassung 2 is left out.
            Assert.Equal(6, t.Rows.Count);
            if (!view.EndsWith("einfach")) Assert.StartsWith("6 Datensätze in ", status);   // CustomQuerys.Count
            Assert.Equal(50m, Sum(t, "Lohn Betrag", key + " = '" + first + "'"));
            Assert.Equal(100m, Sum(t, "Faktur Betrag", key + " = '" + first + "'"));
            Assert.Equal(50m, Sum(t, "Differenz Betrag", key + " = '" + first + "'"));
            Assert.Equal(300m, Sum(t, "Lohn Betrag", key + " = '" + second + "'"));
            Assert.Equal(400m, Sum(t, "Faktur Betrag", key + " = '" + second + "'"));
            Assert.Equal(100m, Sum(t, "Differenz Betrag", key + " = '" + second + "'"));
            Assert.Equal(2.5m, Sum(t, "Lohn Stunden", key + " = '" + first + "'"));
            Assert.Equal(14m - 12.5m, Sum(t, "Differenz Stunden"));
        }

        [Fact]
        public void AnfangsStundeWritesOneRowPerStartedHour()
        {
            DataTable t = Load("Anzahl Mitarbeiter pro Anfangs-Stunde", "01.12.2026", "31.12.2026");

            Func<int, int, IEnumerable<int>> hours = (spe, begin) => t.Select("SPEKEY = " + spe + " AND Beginn = " + begin)
                .Select(r => (int)r["Von-Stunden"]).OrderBy(h => h);
            Assert.Equal(new[] { 7, 8, 9, 10 }, hours(101, 7));       // 07:30-10:15
            Assert.Equal(new[] { 13, 14, 15 }, hours(102, 13));       // 13:00-16:00: the full hour 16 is not started
            Assert.Equal(new[] { 11, 12 }, hours(102, 11));           // 11:00-12:30
            Assert.Equal(Enumerable.Range(18, 6), hours(101, 18));    // 18:00-24:00
            Assert.Equal(new[] { 30, 0, 0, 0 }, t.Select("SPEKEY = 101 AND Beginn = 7", "[Von-Stunden]").Select(r => (int)r["ESJ_VONMIN"]));
        }

        [Fact]
        public void BestellscheineSkipsTheDialogAndSumsInvoicesEvaluationsAndPlans()
        {
            // Slip 1: query3 (BFA) used to name BFA.BFA_ZUSPRZ and failed; Bewertete Summe comes from it.
            var forms = new List<string>();
            DataTable t = Load("Bestellscheine", null, null, f => Assert.Equal("", Caption(f, "barZeitraum")), forms);

            Assert.Empty(forms);
            Assert.Equal(3, t.Rows.Count);
            Func<int, int, string, object> at = (tbs, sob, col) => t.Select("TBSKEY = " + tbs + " AND SOBKEY = " + sob)[0][col];
            Assert.Equal(190m, at(1, 10, "Rechnungsbetrag gesamt"));   // 200 less 5 %
            Assert.Equal(190m, at(1, 10, "gedruckte Rechnungen"));
            Assert.Equal(120m, at(1, 20, "ungebuchte Rechnungen"));
            Assert.Equal(45m, at(1, 10, "Bewertete Summe"));          // 2 h x 15 + 2 h x 15 x 50 %, flag 2
            Assert.Equal(50m, at(2, 30, "Bewertete Summe"));          // no order, flag 3: the object's order
            Assert.Equal(DBNull.Value, at(1, 20, "Bewertete Summe")); // flag 1 counts as planned instead
            Assert.Equal(150m, at(1, 20, "geplante Summe"));          // 450 min at key rate 20
            Assert.Equal(30m, at(1, 10, "geplante Summe"));           // no key of that person: the object's key, 60 min at 30
            Assert.Equal(50m, at(2, 30, "geplante Summe"));           // no order: the key valid that day, on the object's order
            Assert.Equal(810m, at(1, 10, "Differenz Zeile"));
            Assert.Equal(690m, at(1, 10, "Differenz Gesamt"));        // 1000 - 190 - 120, on the order's first row only
            Assert.Equal(DBNull.Value, at(1, 20, "Differenz Gesamt"));
            Assert.Equal(420m, at(2, 30, "Differenz Gesamt"));
        }

        [Fact]
        public void SollstundenAddsTargetHoursPerPersonMonthAndObject()
        {
            DataTable t = Load("Lohnabrechnung gesamt mit Sollstunden", "01.11.2026", "30.11.2026");

            Assert.Equal(17.5m, Sum(t, "Ist-Stunden", "SPEKEY = 101"));
            Assert.Equal(168m, Sum(t, "Soll-Stunden", "SPEKEY = 101"));   // Mon-Fri: 21 days x 8 h
            Assert.Equal(52m, Sum(t, "Soll-Stunden", "SPEKEY = 102"));    // Mon/Wed/Fri: 13 days x 4 h
            Assert.All(t.Select("[Soll-Stunden] IS NOT NULL"), r => Assert.Equal(new DateTime(2026, 11, 1), r["BLO_DATUM"]));
            // Slip 3: 90 + 60 planned minutes are 2.5 hours, not 2. Object 30 has no Ist rows and gets no row.
            Assert.Equal(2.5m, Sum(t, "Soll-Stunden Objekt", "SOB_NAME1 = 'Rathaus'"));
            Assert.Equal(8m, Sum(t, "Soll-Stunden Objekt", "SOB_NAME1 = 'Schule Nord' AND Leistungsbezeichnung = 'Glasreinigung'"));
            Assert.Empty(t.Select("SOBKEY = 30"));
        }

        [Fact]
        public void SollstundenSkipsOnlyTheHolidayForWhoDoesNotWorkOnHolidays()
        {
            // The calendar entry of one day was kept for the later days: after 25.12. no day counted (144 h).
            TestSupport.Sql("UPDATE PUB.SPL SET spl_arbtF = 0 WHERE SPEKEY = 101");
            try
            {
                DataTable t = Load("Lohnabrechnung gesamt mit Sollstunden", "01.12.2026", "31.12.2026");
                Assert.Equal(176m, Sum(t, "Soll-Stunden", "SPEKEY = 101"));   // 23 weekdays less 25.12. x 8 h
            }
            finally { TestSupport.Sql("UPDATE PUB.SPL SET spl_arbtF = 1 WHERE SPEKEY = 101"); }
        }

        [Fact]
        public void AbwesenheitenSpreadsAnAbsenceWithoutObjectOverTheAssignedObjects()
        {
            DataTable t = Load("Abwesenheiten pro Objekt", "01.06.2026", "31.12.2026");

            var rows = t.Rows.Cast<DataRow>().Select(r => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3:0.##}", r["SPEKEY"], r["SOBKEY"], r["SOB_NAME1"], r["Stunden"])).OrderBy(s => s);
            Assert.Equal(new[]
            {
                "101 10 Rathaus 8", "101 20 Schule Nord 8",    // no object, active assignments 10 and 20
                "102 20 Schule Nord 4",                             // on an object: copied
                "103 0  8",                                         // no assignment: copied
            }, rows);
        }

        [Fact]
        public void ZeitimportShowsMinutesAsClockTimesAnd1440As2400()
        {
            // Slip 4: the 24:00 case tested the field "BisZeit" and showed 1440 as 00:00.
            Load("Zeitimport", "01.12.2026", "31.12.2026", f =>
            {
                var t = TestSupport.Shown(f);
                Func<string, string, string, string> cell = (day, who, field) => TestSupport.Cell(t, field, day, who);
                Assert.Equal("18:00", cell("02.12.2026", "Becker, Anna", "Von (Ist)"));
                Assert.Equal("24:00", cell("02.12.2026", "Becker, Anna", "Bis (Ist)"));
                Assert.Equal("07:30", cell("01.12.2026", "Becker, Anna", "Von (Ist)"));
                Assert.Equal("10:15", cell("01.12.2026", "Becker, Anna", "Bis (Ist)"));
            });
        }

        [Fact]
        public void SollstundenDefaultsToTheRegPeriod()
        {
            // Slip 2: the REG branch came after the branch that takes the same caption. The dialog shows
            // the REG period (01.11.-30.11.2026) rather than the stored one, and OK keeps it.
            Settings.Default.VonDatLohn = "01.12.2026";
            Settings.Default.BisDatLohn = "31.12.2026";
            var form = TestSupport.Start();
            TestSupport.PickView(form, "Lohnabrechnung gesamt mit Sollstunden");
            Assert.Equal("Zeitraum: 01.11.2026 - 30.11.2026", Caption(form, "barZeitraum"));
            var t = (DataTable)TestSupport.Get<PivotGridControl>(form, "pivotGrid").DataSource;
            form.Close();
            Assert.Equal(168m, Sum(t, "Soll-Stunden", "SPEKEY = 101"));
            Assert.Equal("01.11.2026", Settings.Default.VonDatLohn);
        }

        [Fact]
        public void PeriodDialogRefusesBadDatesCompletesTheYearAndCancelLoadsNothing()
        {
            var form = TestSupport.Start();
            var von = TestSupport.Get<Mainform.InputBoxValidation>(form, "validationVonDatum");
            var bis = TestSupport.Get<Mainform.InputBoxValidation>(form, "validationBisDatum");
            Assert.Equal("Bitte geben Sie ein Von-Datum ein.", von(""));
            Assert.Equal("Das eingegebene Von-Datum ist nicht gültig.", von("31.02.2026"));
            Assert.Equal("Bitte geben Sie ein Bis-Datum ein.", bis(""));
            Assert.Equal("Das eingegebene Bis-Datum ist nicht gültig.", bis("1.13.2026"));
            Assert.Equal("", von("01.12.2026") + bis("31.12.2026"));

            // OK on the dialog itself. Its refusal box is modal inside the dialog's FormClosing, so each next
            // input goes in from a timer once the box is answered. Leaving the Von box completes "01.12." (typed
            // "0112") with the current year.
            Form dialog = null;
            List<MaskedTextBox> box = null;
            int year = DateTime.Today.Year;
            var refusals = new List<string>();
            var inputs = new Queue<string[]>(new[] { new[] { "", "31.12.2026" }, new[] { "31.02.2026", "31.12.2026" },
                new[] { "10.12.2026", "01.12.2026" }, new[] { "0112", "31.12." + year } });
            TestSupport.ClickView(form, "Zeitimport", f =>
            {
                if (f.Text == "Zeitraum wählen") { dialog = f; box = TestSupport.All(f).OfType<MaskedTextBox>().ToList(); }
                else { refusals.Add(f.Text + ": " + TestSupport.Get<string>(f, "msgbox_text")); TestSupport.Press(f, "OK"); }
                string[] v = inputs.Dequeue();
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop(); timer.Dispose();
                    box[0].Text = v[0];
                    dialog.ActiveControl = box[0]; dialog.ActiveControl = box[1];
                    box[1].Text = v[1];
                    TestSupport.Press(dialog, "OK");
                };
                timer.Start();
                return true;
            });

            // Mono's empty masked box reads "  .  .", which fails as an invalid date rather than as an empty one.
            Assert.Equal(new[] { "Falsches Datum: Das eingegebene Von-Datum ist nicht gültig.",
                "Falsches Datum: Das eingegebene Von-Datum ist nicht gültig.",
                "Falsches Datum: Das Bis-Datum muss größer als das Von-Datum sein" }, refusals);
            Assert.Equal("Zeitraum: 01.12." + year + " - 31.12." + year, Caption(form, "barZeitraum"));
            Assert.Equal("01.12." + year, Settings.Default.VonDat);
            var loaded = TestSupport.Get<PivotGridControl>(form, "pivotGrid").DataSource;

            string kontakt = Settings.Default.VonDatKontakt;
            TestSupport.ClickView(form, "Kontakthistorie",
                f => { TestSupport.Press(f, "Abbrechen"); return true; });
            Assert.Same(loaded, TestSupport.Get<PivotGridControl>(form, "pivotGrid").DataSource);
            Assert.Equal("", Caption(form, "barZeitraum"));
            Assert.Equal(kontakt, Settings.Default.VonDatKontakt);
            form.Close();
        }
    }
}
