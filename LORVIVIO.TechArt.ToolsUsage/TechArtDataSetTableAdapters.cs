/*
 * Table adapters that read four lookup tables and insert usage rows on SQL Server. The shared base
 * creates one SqlConnection per adapter instance on first use. Reads go through Fill, where
 * SqlDataAdapter opens and closes the connection itself, while inserts go through Execute, which
 * opens it around a single parameterised non-query. Each derived adapter supplies only the SQL
 * text and, for reads, a typed table built with the matching name column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORVIVIO.TechArt.ToolsUsage.Properties;

namespace LORVIVIO.TechArt.ToolsUsage.TechArtDataSetTableAdapters
{
    /// <summary>
    /// Opens its connection on the TechArtDB setting; every value reaches SQL as a parameter.
    /// </summary>
    public abstract class TechArtTableAdapter
    {
        private SqlConnection connection;

        /// <summary>
        /// Each adapter instance has its own connection, so two adapters never share one.
        /// </summary>
        public SqlConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = new SqlConnection(Settings.Default.TechArtDB);
                }
                return connection;
            }
        }

        /// <summary>
        /// SqlDataAdapter.Fill opens a closed connection and closes it again afterwards, so no Open
        /// is needed here. The SELECT's columns are matched to the table's columns by name: ID plus
        /// the one name column.
        /// </summary>
        protected TTable Fill<TTable>(TTable table, string select) where TTable : DataTable
        {
            using (SqlDataAdapter adapter = new SqlDataAdapter(select, Connection))
            {
                adapter.Fill(table);
            }
            return table;
        }

        protected int Execute(string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand command = new SqlCommand(sql, Connection))
            {
                command.Parameters.AddRange(parameters);
                // The connection is opened only once the command is built and closed in finally,
                // so it is closed again even when the command throws and the next call can open
                // it; finally runs after the return value is computed.
                Connection.Open();
                try
                {
                    // Returns the number of rows affected, which each Insert passes back unchanged
                    // rather than a new ID.
                    return command.ExecuteNonQuery();
                }
                finally
                {
                    Connection.Close();
                }
            }
        }
    }

    public class TechArtUserNamesTableAdapter : TechArtTableAdapter
    {
        public TechArtDataSet.LookupDataTable<TechArtDataSet.TechArtUserNamesRow> GetData()
        {
            return Fill(new TechArtDataSet.LookupDataTable<TechArtDataSet.TechArtUserNamesRow>("TechArtUserNames", "username", b => new TechArtDataSet.TechArtUserNamesRow(b)),
                "SELECT ID, username FROM TechArtUserNames");
        }

        public int Insert(string username)
        {
            return Execute("INSERT INTO TechArtUserNames (username) VALUES (@username)", new SqlParameter("@username", username));
        }
    }

    public class TechArtLocationsTableAdapter : TechArtTableAdapter
    {
        public TechArtDataSet.LookupDataTable<TechArtDataSet.TechArtLocationsRow> GetData()
        {
            return Fill(new TechArtDataSet.LookupDataTable<TechArtDataSet.TechArtLocationsRow>("TechArtLocations", "location", b => new TechArtDataSet.TechArtLocationsRow(b)),
                "SELECT ID, location FROM TechArtLocations");
        }
    }

    public class TechArtUserTypesTableAdapter : TechArtTableAdapter
    {
        public TechArtDataSet.LookupDataTable<TechArtDataSet.TechArtUserTypesRow> GetData()
        {
            // The brackets quote type as an identifier; the result column is still named type,
            // which is the name the row class reads.
            return Fill(new TechArtDataSet.LookupDataTable<TechArtDataSet.TechArtUserTypesRow>("TechArtUserTypes", "type", b => new TechArtDataSet.TechArtUserTypesRow(b)),
                "SELECT ID, [type] FROM TechArtUserTypes");
        }
    }

    public class GameProjectsTableAdapter : TechArtTableAdapter
    {
        public TechArtDataSet.LookupDataTable<TechArtDataSet.GameProjectsRow> GetData()
        {
            return Fill(new TechArtDataSet.LookupDataTable<TechArtDataSet.GameProjectsRow>("GameProjects", "projectname", b => new TechArtDataSet.GameProjectsRow(b)),
                "SELECT ID, projectname FROM GameProjects");
        }
    }

    public class TechArtToolUsageTableAdapter : TechArtTableAdapter
    {
        /// <summary>
        /// The SqlParameter(name, value) overload infers each SQL type from the value: int for the
        /// four IDs, DateTime for timeStamp and NVarChar for the strings.
        /// </summary>
        public int Insert(string toolName, string toolPath, int usernameID, int userTypeID, int locationID, int projectID, DateTime timeStamp)
        {
            return Execute("INSERT INTO TechArtToolUsage (toolName, toolPath, usernameID, userTypeID, locationID, projectID, timeStamp) " +
                "VALUES (@toolName, @toolPath, @usernameID, @userTypeID, @locationID, @projectID, @timeStamp)",
                new SqlParameter("@toolName", toolName),
                new SqlParameter("@toolPath", toolPath),
                new SqlParameter("@usernameID", usernameID),
                new SqlParameter("@userTypeID", userTypeID),
                new SqlParameter("@locationID", locationID),
                new SqlParameter("@projectID", projectID),
                new SqlParameter("@timeStamp", timeStamp));
        }
    }
}
