/*
 * Typed ADO.NET tables that the table adapters fill. One generic table class creates an int ID
 * column and one string column whose name the caller passes, and takes a row factory so DataTable
 * builds the right typed row. Each row class only reads those two columns back by name and casts
 * them.
 */
using System;
using System.Data;

namespace LORVIVIO.TechArt.ToolsUsage
{
    /// <summary>
    /// Typed tables over the TechArt database (schema in TechArtDataSet.sql): each lookup table
    /// holds an identity ID and one name column, which Utility filters with LINQ.
    /// </summary>
    public class TechArtDataSet : DataSet
    {
        public class LookupDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            private readonly Func<DataRowBuilder, TRow> newRow;

            /// <summary>
            /// The name column passed here must match the column the row class reads, for example
            /// username for TechArtUserNamesRow, or that property's indexer throws for an unknown
            /// column.
            /// </summary>
            internal LookupDataTable(string tableName, string nameColumn, Func<DataRowBuilder, TRow> newRow)
            {
                this.TableName = tableName;
                this.newRow = newRow;
                this.Columns.Add("ID", typeof(int));
                this.Columns.Add(nameColumn, typeof(string));
            }

            /// <summary>
            /// DataTable calls this whenever NewRow or Fill builds a row, so the factory fixes the
            /// concrete row type; GetRowType must name the same type.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return newRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
        }

        public class TechArtUserNamesRow : DataRow
        {
            internal TechArtUserNamesRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get { return (int)this["ID"]; } }
            public string username { get { return (string)this["username"]; } }
        }

        public class TechArtLocationsRow : DataRow
        {
            internal TechArtLocationsRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get { return (int)this["ID"]; } }
            public string location { get { return (string)this["location"]; } }
        }

        public class TechArtUserTypesRow : DataRow
        {
            internal TechArtUserTypesRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get { return (int)this["ID"]; } }
            public string type { get { return (string)this["type"]; } }
        }

        public class GameProjectsRow : DataRow
        {
            internal GameProjectsRow(DataRowBuilder builder) : base(builder) { }
            public int ID { get { return (int)this["ID"]; } }
            public string projectname { get { return (string)this["projectname"]; } }
        }
    }
}
