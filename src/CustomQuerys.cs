/*
 * Collects query results in one shared static DataSet and merges them into a single table with
 * difference columns. AddTable stores each result under a name, and GetDataTable expects at least
 * two tables: it aligns the second table's column names with the first, merges them, and adds
 * computed differences. DeleteDataSet empties the set, and it must run before the next round,
 * because calling GetDataTable again would add the same computed columns twice and throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace QuateFen
{
    public static class CustomQuerys
    {
        static DataSet ds = new DataSet();
        static int RowCount;
        public static void Init()
        {
        }
        public static void AddTable(string TableName, string Query)
        {
            // The query is handed over through shared state, so it must be set before GetDataTable
            // reads it.
            RallanoCon.Query = Query;
            DataTable dt = RallanoCon.GetDataTable();
            dt.TableName = TableName;
            ds.Tables.Add(dt);
        }
        public static DataTable GetDataTable()
        {
            // Merge matches columns by name, so these renames let the second table's values land
            // in the first table's columns instead of new ones.
            if (ds.Tables[1].Columns.Contains("RKO_BUCHDAT"))
            {
                ds.Tables[1].Columns["RKO_BUCHDAT"].ColumnName = "BLO_DATUM";
            }
            if (ds.Tables[1].Columns.Contains("RPZ_AAKKEY"))
            {
                ds.Tables[1].Columns["RPZ_AAKKEY"].ColumnName = "AAKKEY";
            }
            ds.Tables[0].Merge(ds.Tables[1]);
            DataTable dt = ds.Tables[0];
            // ISNULL counts a missing amount as zero, so Faktur 100 with no Lohn row gives 100.
            ds.Tables[0].Columns.Add(new DataColumn("Differenz Betrag",typeof(decimal),"ISNULL([Faktur Betrag],0) - ISNULL([Lohn Betrag],0)"));
            ds.Tables[0].Columns.Add(new DataColumn("Differenz Stunden", typeof(decimal), "ISNULL([Faktur Stunden],0) - ISNULL([Lohn Stunden],0)"));
            RowCount = dt.Rows.Count;
            return dt;
        }
        public static int Count
        {
            get
            {
                return RowCount;
            }
        }
        public static void DeleteDataSet()
        {
            ds.Clear();
            ds.Relations.Clear();
            if (ds.Tables.Count > 0)
            {
                // Index 1 is removed first so that index 0 still points to the first table.
                if (ds.Tables.Count > 1)
                    ds.Tables.Remove(ds.Tables[1]);
                ds.Tables.Remove(ds.Tables[0]);
            }
        }
        public static ArrayList DataSetToArrayList(int ColumnIndex, DataTable dataTable)
        {
            ArrayList AList = new ArrayList();
            foreach (DataRow dr in dataTable.Rows)
            {
               AList.Add(dr[ColumnIndex]);
            }
            return AList;
        }
    }
}
