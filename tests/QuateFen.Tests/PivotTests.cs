/*
 * Each test starts Mainform through TestSupport, picks a view and its period, and reads the pivot
 * back as string arrays: the header line first, then one line per pivot row, with the grand total
 * row last. Cells are found by column header plus leading row values and compared with the grid's
 * own formatting. Tests that add database rows or change Settings undo that in finally, so later
 * tests start from the seeded data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraPivotGrid;
using QuateFen.Properties;
using Xunit;

namespace QuateFen.Tests
{
    /// <summary>The pivot Mainform shows for a view, read from the grid inside its pivotGrid.</summary>
    public class PivotTests
    {
        /// <summary>
        /// Group separators and two decimals in the current culture, so 2.5m gives "2.50" with
        /// invariant separators and "2,50" under German ones. With only a positive and a negative
        /// section, zero still formats as "0.00", which is why blank cells are compared with ""
        /// instead.
        /// </summary>
        static string Dec(decimal d) { return string.Format("{0:#,##0.00;-#,##0.00}", d); }

        /// <summary>The pivot shown once the view is picked for this period, read before the form closes.</summary>
        static List<string[]> ShownFor(string view, string von, string bis)
        {
            var form = TestSupport.Start();
            TestSupport.PickView(form, view, von, bis);
            var t = TestSupport.Shown(form);
            form.Close();
            return t;
        }

        [Fact]
        public void KontakthistorieShowsTheSumsOfDauerPerKundeBearbeiterAndArt()
        {
            var t = ShownFor("Kontakthistorie", "01.01.2026", "31.12.2026");

            // Row field captions come first, then one column per column-field value and data
            // field, joined with " | ", and a Gesamtergebnis group at the end.
            Assert.Equal(new[] { "Kunde", "Bearbeiter", "Besuch | Dauer", "Besuch | Anzahl", "Telefon | Dauer", "Telefon | Anzahl",
                "Gesamtergebnis | Dauer", "Gesamtergebnis | Anzahl" }, t[0]);
            Assert.Equal(Dec(2.00m), TestSupport.Cell(t, "Besuch | Dauer", "Stadtwerke Nord", "Meier"));
            Assert.Equal(Dec(0.75m), TestSupport.Cell(t, "Telefon | Dauer", "Stadtwerke Nord", "Schulz"));
            // A Kunde/Bearbeiter pair with no Besuch contact shows an empty cell, not a zero.
            Assert.Equal("", TestSupport.Cell(t, "Besuch | Dauer", "Klinik am Park", "Schulz"));
            Assert.Equal(Dec(2.50m), TestSupport.Cell(t, "Gesamtergebnis | Dauer", "Stadtwerke Nord", "Meier"));
            // Passing only "Gesamtergebnis" matches the grand total row by its first cell alone.
            Assert.Equal(Dec(3.50m), TestSupport.Cell(t, "Besuch | Dauer", "Gesamtergebnis"));
            Assert.Equal(Dec(5.00m), TestSupport.Cell(t, "Gesamtergebnis | Dauer", "Gesamtergebnis"));
            // Anzahl is a count and shows as a plain integer, not in the Dec format.
            Assert.Equal("5", TestSupport.Cell(t, "Gesamtergebnis | Anzahl", "Gesamtergebnis"));
            Assert.Equal(6, t.Count); // header, four Kunde/Bearbeiter rows, grand total
        }

        [Fact]
        public void AZeroSumIsShownBlank()
        {
            // 2027 holds only this contact, so other tests' periods do not see it.
            TestSupport.Sql("INSERT INTO PUB.KTH VALUES (1, 9901, '2027-06-01', 'Brief', 'Stadtwerke Nord', 'Meier', 0.00)");
            // The delete sits in finally so the extra row is gone even when an assertion fails.
            try
            {
                var t = ShownFor("Kontakthistorie", "01.01.2027", "31.12.2027");

                // Dauer sums to 0 and shows blank, while Anzahl still shows 1, so the blank means
                // a zero sum and not a missing row.
                Assert.Equal("", TestSupport.Cell(t, "Brief | Dauer", "Stadtwerke Nord", "Meier"));
                Assert.Equal("1", TestSupport.Cell(t, "Brief | Anzahl", "Stadtwerke Nord", "Meier"));
                Assert.Equal("", TestSupport.Cell(t, "Gesamtergebnis | Dauer", "Gesamtergebnis"));
            }
            finally { TestSupport.Sql("DELETE FROM PUB.KTH WHERE KTHKEY = 9901"); }
        }

        [Fact]
        public void LohnPercentIsTheRatioOfTheSums()
        {
            var t = ShownFor("Lohn Faktur Auswertung einfach", "01.12.2026", "31.12.2026");

            // Lohn 50 / Faktur 100 and Lohn 300 / Faktur 400: 350 / 500.
            int c = Array.FindLastIndex(t[0], h => h == "Lohn %" || h.EndsWith(" | Lohn %"));
            Assert.True(c >= 0, string.Join(", ", t[0]));
            Assert.Equal("Gesamtergebnis", t.Last()[0]);
            // The percent is 350 / 500 = 0.7, the ratio of the summed amounts, not the mean of 0.5
            // and 0.75, which would be 0.625.
            Assert.Equal(string.Format("{0:p}", 0.7m), t.Last()[c]);
        }

        [Fact]
        public void OSatzIsBetragPerStundeWithTheCaptionWhole()
        {
            // The captions hold "Ø", which Debian's MariaDB driver cut one character short (stubs/db/maodbc-wchar.c).
            var t = ShownFor("Lohn Faktur Auswertung einfach", "01.12.2026", "31.12.2026");

            Assert.Equal(Dec(20m), TestSupport.Cell(t, "Lohn Ø-Satz", "Rathaus"));            // 50 / 2.5 h
            Assert.Equal(Dec(25m), TestSupport.Cell(t, "Faktur Ø-Satz", "Rathaus"));          // 100 / 4 h
            Assert.Equal(Dec(28m), TestSupport.Cell(t, "Lohn Ø-Satz", "Gesamtergebnis"));     // 350 / 12.5 h
            // 500 / 14 is 35.714…, so this also checks that the shown value is rounded to two
            // decimals.
            Assert.Equal(Dec(500m / 14m), TestSupport.Cell(t, "Faktur Ø-Satz", "Gesamtergebnis"));
        }

        [Fact]
        public void TageszeitGroupsAreVormittagNachmittagAbend()
        {
            var t = ShownFor("Anzahl Mitarbeiter pro Anfangs-Stunde", "01.12.2026", "31.12.2026");

            // Tageszeit as a column field names the column groups, as a row field fills its column.
            int c = Array.IndexOf(t[0], "Tageszeit");
            // If Tageszeit is a row field it has its own column and its values are read from the
            // data lines. Otherwise the column headers are split at " | " to find the group names.
            var seen = c >= 0 ? t.Skip(1).Select(l => l[c]) : t[0].SelectMany(h => h.Split(new[] { " | " }, StringSplitOptions.None));
            // Distinct keeps first-seen order, so the order of the groups is checked as well as
            // their set.
            Assert.Equal(new[] { "Vormittag", "Nachmittag", "Abend" },
                seen.Where(s => s == "Vormittag" || s == "Nachmittag" || s == "Abend").Distinct());
        }

        [Fact]
        public void ASavedLayoutIsRestoredWhenTheViewIsPickedAgain()
        {
            // Dateipfad is persisted user state; the old value is restored and saved in finally.
            string before = Settings.Default.Dateipfad;
            string folder = Path.Combine(Path.GetTempPath(), "quatefen-layout-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Mainform joins folder and file with "\\"; under Mono that is one file name.
            string file = folder + "\\Kontakthistorie.xml";
            try
            {
                Settings.Default.Dateipfad = folder;
                var form = TestSupport.Start();
                TestSupport.PickView(form, "Kontakthistorie", "01.01.2026", "31.12.2026");
                // The user drags Bearbeiter from the rows to the columns.
                TestSupport.Get<PivotGridControl>(form, "pivotGrid").Fields.First(f => f.Caption == "Bearbeiter").Area = PivotArea.ColumnArea;
                // The toolbar item with the same text as the bar button's caption is clicked, as a
                // user would.
                string save = TestSupport.Get<BarButtonItem>(form, "barButtonSave").Caption;
                TestSupport.All(form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Text == save).PerformClick();
                Assert.True(File.Exists(file));

                // Picking the view again must load the saved file, so Bearbeiter stays a column
                // field and the headers gain its values, such as "Besuch | Meier | Dauer".
                TestSupport.PickView(form, "Kontakthistorie", "01.01.2026", "31.12.2026");
                var t = TestSupport.Shown(form);
                form.Close();

                Assert.Equal("Kunde", t[0][0]);
                Assert.DoesNotContain("Bearbeiter", t[0]);
                Assert.Equal(Dec(2.00m), TestSupport.Cell(t, "Besuch | Meier | Dauer", "Stadtwerke Nord"));
                Assert.Equal(Dec(0.75m), TestSupport.Cell(t, "Telefon | Schulz | Dauer", "Stadtwerke Nord"));
            }
            finally
            {
                Settings.Default.Dateipfad = before;
                Settings.Default.Save();
                // The file is deleted first because Directory.Delete without recursion needs an
                // empty folder.
                File.Delete(file);
                Directory.Delete(folder);
            }
        }
    }
}
