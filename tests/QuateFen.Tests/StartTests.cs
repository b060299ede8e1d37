/*
 * Tests the start of Mainform and the query helpers. The listed views must match the delivered
 * rows of PIV_QUERY in their stored order. A wrong password must show the error box and then the
 * details box. RallanoCon.ExecuteData and GetDataTable must return the same rows, and
 * CustomQuerys.DataSetToArrayList must read one column of them.
 */
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateFen.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartListsOnlyTheDeliveredViews()
        {
            var form = TestSupport.Start();
            // The entries are read before Close, while the toolbar still exists.
            var listed = TestSupport.ViewEntries(form).Select(i => i.Text).ToList();
            form.Close();

            var delivered = new DataTable();
            new OdbcDataAdapter("SELECT Ansicht FROM PUB.PIV_QUERY WHERE KzAuslieferung = 1 ORDER BY AnzReihenfolge",
                TestSupport.ConnectionString).Fill(delivered);
            // Assert.Equal on sequences also compares order, so the list must follow
            // AnzReihenfolge.
            Assert.Equal(delivered.Rows.Cast<DataRow>().Select(r => r[0].ToString()), listed);
            Assert.Contains("Kontakthistorie", listed);
            Assert.DoesNotContain("Kontaktarten (Entwurf)", listed);
        }

        [Fact]
        public void WrongPasswordShowsTheErrorBoxThenTheDetailsAndClosesTheWindow()
        {
            string details = null;
            var boxes = new System.Collections.Generic.List<string>();
            // Each box is recorded by caption. The details box's control texts are kept, "No"
            // answers the error box and "OK" answers the rest.
            var form = TestSupport.Start(TestSupport.ConnectionString.Replace("Password=quatefen", "Password=falsch"), f =>
            {
                boxes.Add(f.Text);
                if (f.Text == "Details") details = string.Join(" ", TestSupport.All(f).Select(c => c.Text));
                TestSupport.Press(f, f.Text == "Verbindungsfehler!" ? "No" : "OK");
                return true;
            });
            // Pending window messages are processed so the window's close takes effect before
            // Visible is checked.
            Application.DoEvents();

            Assert.Equal(new[] { "Verbindungsfehler!", "Details" }, boxes);
            // 28000 is the SQLSTATE class for invalid authorization.
            Assert.Contains("28000", details);
            Assert.False(form.Visible);
        }

        [Fact]
        public void ExecuteDataReadsTheSameRowsAsGetDataTableAndDataSetToArrayListOneColumn()
        {
            // ConnectionString and Query are static, shared by every call below.
            RallanoCon.ConnectionString = TestSupport.ConnectionString;
            // A failed query leaves the connection closed, so the next call opens it again.
            RallanoCon.Query = "SELECT Query_ID FROM PUB.KEINE_TABELLE";
            Assert.Throws<OdbcException>(() => RallanoCon.ExecuteData());
            RallanoCon.Query = "SELECT Query_ID, Ansicht, KzAuslieferung FROM PUB.PIV_QUERY ORDER BY Query_ID";
            DataTable read = RallanoCon.ExecuteData();
            DataTable filled = RallanoCon.GetDataTable();

            Assert.True(read.Rows.Count >= 3);
            // Count must match the row count of the last ExecuteData call.
            Assert.Equal(read.Rows.Count, RallanoCon.Count);
            Assert.Equal(filled.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)),
                read.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            // Index 1 selects the Ansicht column, and its values must come back in row order.
            Assert.Equal(read.Rows.Cast<DataRow>().Select(r => r["Ansicht"]), CustomQuerys.DataSetToArrayList(1, read).Cast<object>());
        }
    }
}
