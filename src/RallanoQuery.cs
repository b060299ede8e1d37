/*
 * Loads query definitions and field definitions into two public static tables by running two
 * SELECTs in turn through RallanoCon.
 */
using System.Data;

namespace QuateFen
{
  public static class RallanoQuery
  {
    public static DataTable dtQuery = new DataTable ();
    public static DataTable dtField = new DataTable ();

    public static void ReadQuerys (string knd = "LF")
    {
      RallanoCon.Query =
        "SELECT PUB.PIV_QUERY.Query_ID, PUB.PIV_QUERY.Typ, PUB.PIV_QUERY.SQL_Query, PUB.PIV_QUERY.Ansicht, PUB.PIV_QUERY.Benutzerliste, PUB.PIV_QUERY.KzAuslieferung, PUB.PIV_QUERY.AENBEN FROM PUB.PIV_QUERY ORDER BY PUB.PIV_QUERY.AnzReihenfolge";
      dtQuery = RallanoCon.GetDataTable ();
      //  Select all column fields
      RallanoCon.Query =
        "SELECT PUB.PIV_Fields.Query_ID, PUB.PIV_Fields.Positionierung, PUB.PIV_Fields.PosIndex, PUB.PIV_Fields.Caption, PUB.PIV_Fields.Name, PUB.PIV_Fields.Feldname, PUB.PIV_Fields.Gruppierung FROM PUB.PIV_Fields ORDER BY PUB.PIV_Fields.Query_ID";
      // Field rows share Query_ID with dtQuery rows and are sorted by it; afterwards
      // RallanoCon.Count holds this table's row count, not dtQuery's.
      dtField = RallanoCon.GetDataTable ();
    }
  }
}
