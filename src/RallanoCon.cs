/*
 * Runs text SQL over one ODBC connection, command and adapter shared through static fields,
 * returns the results as DataTables, and shows DevExpress message boxes. Callers set
 * ConnectionString, then Query, then call GetDataTable or ExecuteData. The query text stays set
 * until it is replaced, and Count gives the row count of the latest result.
 */
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraEditors;

namespace QuateFen
{
  public static class RallanoCon
  {
    static OdbcConnection con = new OdbcConnection ();
    static OdbcCommand cmd    = new OdbcCommand ();
    static OdbcDataAdapter da = new OdbcDataAdapter ();
    /// <summary>
    /// Both fetch methods write this; it keeps its old value if a fetch throws.
    /// </summary>
    static int            RowCount;

    public static string ConnectionString
    {
      get { return con.ConnectionString; }
      set { con.ConnectionString = value; }
    }

    public static string Query
    {
      get { return cmd.CommandText; }
      set { cmd.CommandText = value; }
    }

    public static DataTable GetDataTable ()
    {
      cmd.Connection = con;
      cmd.CommandType = CommandType.Text;
      // The timeout is in seconds, so 2400 allows 40 minutes.
      cmd.CommandTimeout = 2400;
      da.SelectCommand = cmd;
      DataTable dt = new DataTable ();
      // Fill opens the closed connection itself and closes it again when it finishes.
      da.Fill (dt);
      RowCount = dt.Rows.Count;
      con.Close ();
      return dt;
    }

    public static DataTable ExecuteData ()
    {
      cmd.Connection = con;
      cmd.CommandType = CommandType.Text;
      cmd.CommandTimeout = 2400;
      // ExecuteReader needs an open connection, so it is opened here; the finally closes it even
      // when the read fails.
      con.Open ();
      try
      {
        OdbcDataReader reader = cmd.ExecuteReader ();
        DataTable dt = new DataTable ();
        dt.Load (reader);
        RowCount = dt.Rows.Count;
        return dt;
      }
      finally
      {
        con.Close ();
      }
    }

    public static int Count
    {
      get { return RowCount; }
    }

    public static DialogResult Show(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButton = 0)
    {
      // Create a new Form that encapsulates both MessageBoxArgs and MessageBoxForm functionality.
      XtraMessageBoxForm form = new XtraMessageBoxForm();
      // Initialize the form's fields using the XtraMessageBoxArgs class instance.
      XtraMessageBoxArgs args = new XtraMessageBoxArgs (owner, text, caption, buttons, icon, defaultButton);
      return form.ShowMessageBoxDialog (args);
    }
  }
}
