using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using Xunit;

// The program keeps its connection and views in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuateFen.Tests
{
    /// <summary>Starts the program's form on the stand-in database and drives it as a user does.</summary>
    public static class TestSupport
    {
        /// <summary>The stand-in database that stubs/db/start.sh loads.</summary>
        public const string ConnectionString = "Driver={MariaDB Unicode};Server=localhost;Database=PUB;User=quatefen;Password=quatefen;";

        // Mono keeps the process's arguments here; Environment.GetCommandLineArgs reads them back.
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>Starts Mainform as "QuateFen.exe &lt;connection&gt;" does, answering the boxes that open meanwhile.</summary>
        public static Mainform Start(string connection = ConnectionString, Func<Form, bool> answer = null)
        {
            mono_runtime_set_main_args(2, new[] { "QuateFen.exe", connection });
            var form = new Mainform();
            Answering(() => { form.Show(); Application.DoEvents(); }, answer ?? (f => false));
            return form;
        }

        /// <summary>Runs one statement on the stand-in database, for a test's own rows.</summary>
        public static void Sql(string statement)
        {
            using (var con = new OdbcConnection(ConnectionString))
            {
                con.Open();
                new OdbcCommand(statement, con).ExecuteNonQuery();
            }
        }

        /// <summary>A private field of the program's object, e.g. Get&lt;PivotGridControl&gt;(form, "pivotGrid").</summary>
        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Runs the action; each form that opens meanwhile is handed once to answer, which must close
        /// it (e.g. by PerformClick on one of its buttons) and say whether it knew the form. Returns the
        /// captions of the forms that opened, in order; one that answer did not know, or an exception
        /// that reached the program's message loop, fails the test.
        /// </summary>
        public static List<string> Answering(Action action, Func<Form, bool> answer)
        {
            var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var seen = new List<string>();
            var unknown = new List<string>();
            var errors = new List<Exception>();
            System.Threading.ThreadExceptionEventHandler record = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += record;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Visible || !f.Modal || !before.Add(f)) continue;
                    seen.Add(f.Text);
                    if (!answer(f)) { unknown.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text))); f.Close(); }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); Application.ThreadException -= record; }
            Assert.Empty(unknown);
            if (errors.Count > 0) throw new InvalidOperationException("The program failed: " + errors[0].Message, errors[0]);
            return seen;
        }

        /// <summary>Presses the button with this text on the form.</summary>
        public static void Press(Form form, string text)
        {
            All(form).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>The entries of the toolbar's view list, as the user sees them.</summary>
        public static List<ToolStripItem> ViewEntries(Mainform form)
        {
            return All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownButton>())
                .SelectMany(b => b.DropDownItems.Cast<ToolStripItem>()).ToList();
        }

        /// <summary>Clicks the view's entry in the toolbar list; the forms that open go to answer, as in Answering.</summary>
        public static List<string> ClickView(Mainform form, string caption, Func<Form, bool> answer)
        {
            return Answering(() => { ViewEntries(form).First(i => i.Text == caption).PerformClick(); Application.DoEvents(); }, answer);
        }

        /// <summary>
        /// Picks a view in the toolbar list and answers the period dialog with von / bis (null keeps
        /// what it shows) and OK; other forms go to answer. Returns the captions of the forms seen.
        /// </summary>
        public static List<string> PickView(Mainform form, string caption, string von = null, string bis = null, Func<Form, bool> answer = null)
        {
            return ClickView(form, caption, f =>
            {
                if (f.Text != "Zeitraum wählen") return answer != null && answer(f);
                var boxes = All(f).OfType<MaskedTextBox>().ToList();
                if (von != null) boxes[0].Text = von;
                if (bis != null) boxes[1].Text = bis;
                Press(f, "OK");
                return true;
            });
        }

        /// <summary>The pivot as the grid inside the form's pivotGrid shows it: header line first, then the pivot's rows; the grand total row is the last.</summary>
        public static List<string[]> Shown(Mainform form)
        {
            Application.DoEvents();
            var grid = Get<PivotGridControl>(form, "pivotGrid").Controls.OfType<DataGridView>().Single();
            var lines = new List<string[]> { grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray() };
            lines.AddRange(grid.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()));
            return lines;
        }

        /// <summary>The cell in the column with this header, in the one row that starts with these values.</summary>
        public static string Cell(List<string[]> t, string column, params string[] row)
        {
            int c = Array.IndexOf(t[0], column);
            Assert.True(c >= 0, column + " not in " + string.Join(", ", t[0]));
            return t.Skip(1).Single(l => row.Select((v, i) => l[i] == v).All(b => b))[c];
        }
    }
}
