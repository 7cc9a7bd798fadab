/*
 * Logs tool-usage events to a database through typed table adapters. AddToolUsageRecord lowercases
 * the location, user, user type and project names and turns each into a row ID. Each lookup loads
 * its whole table and filters it in memory. It then inserts one usage row that holds those IDs. A
 * user name with no row is created on the spot. An unknown location, user type or project makes
 * First() throw before anything is inserted. The constructor also sends a print command through
 * MaxscriptSDK.
 */
using System;
using System.Linq;
using ManagedServices;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;


namespace LORVIVIO.TechArt.ToolsUsage
{
    public class Utility
    {
        TechArtDataSetTableAdapters.TechArtUserNamesTableAdapter userNameAdapter;
        TechArtDataSetTableAdapters.TechArtLocationsTableAdapter locationAdapter;
        TechArtDataSetTableAdapters.TechArtUserTypesTableAdapter userTypesAdapter;
        TechArtDataSetTableAdapters.TechArtToolUsageTableAdapter toolUsageAdapter;
        TechArtDataSetTableAdapters.GameProjectsTableAdapter projectsAdapter;
        /// <summary>
        /// Holds the usage adapter's connection, read once in the constructor.
        /// </summary>
        public SqlConnection  conState;
        public Utility()
        {
            userNameAdapter = new TechArtDataSetTableAdapters.TechArtUserNamesTableAdapter();
            locationAdapter = new TechArtDataSetTableAdapters.TechArtLocationsTableAdapter();
            userTypesAdapter = new TechArtDataSetTableAdapters.TechArtUserTypesTableAdapter();
            toolUsageAdapter = new TechArtDataSetTableAdapters.TechArtToolUsageTableAdapter();
            projectsAdapter = new TechArtDataSetTableAdapters.GameProjectsTableAdapter();
            MaxscriptSDK.ExecuteStringMaxscriptQuery("print \"Init ToolsUsage\"");
            
           conState = toolUsageAdapter.Connection;

        }    
        
        /// <summary>
        /// Inserts only when no row matches the name exactly; the match is case-sensitive, so
        /// callers pass lowercased names. Any exception, from the read or the insert, is swallowed.
        /// </summary>
        public void AddUserName(string name)
        {
            try
            {
                var userNameTable = userNameAdapter.GetData();
                var userNameRows = userNameTable.Where(item => item.username == name);

                if (userNameRows.Count() == 0)
                {
                    userNameAdapter.Insert(name);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With no match, First() throws InvalidOperationException; with duplicate names, the first
        /// ID returned wins.
        /// </summary>
        private int GetLocationID(string location)
        {
            var locationTable = locationAdapter.GetData();
            var locationRows = locationTable.Where(item => item.location == location);

            var ids = locationRows.Select(item => item.ID);

            return ids.First();
        }

        private int GetUsernameID(string userName)
        {
            var userNameTable = userNameAdapter.GetData();
            var userNamesRows = userNameTable.Where(item => item.username == userName);

            var ids = userNamesRows.Select(item => item.ID);

            if (ids.Count() == 0)
            {
                AddUserName(userName);
                // The new user is inserted before the lookup is read once more; if the insert
                // failed silently, First() throws as the other lookups do.
                return userNameAdapter.GetData().Where(item => item.username == userName).Select(item => item.ID).First();
            }
            else
            {
                return ids.First();
            }

        }

        /// <summary>
        /// Fails like GetLocationID when the type is unknown.
        /// </summary>
        private int GetUserTypeID(string userType)
        {
            var userTypesTable = userTypesAdapter.GetData();
            var userTypesRows = userTypesTable.Where(item => item.type == userType);
            var ids = userTypesRows.Select(item => item.ID);

            return ids.First();
        }

        /// <summary>
        /// Fails like GetLocationID when the project is unknown.
        /// </summary>
        private int GetProjectID(string project)
        {
            var projectsTable = projectsAdapter.GetData();
            var projectRows = projectsTable.Where(item => item.projectname == project);
            var ids = projectRows.Select(item => item.ID);

            return ids.First();
        }


       /// <summary>
       /// The lookups run outside the try block, so their exceptions reach the caller; only a
       /// failed insert is caught and reported on the console.
       /// </summary>
       public void AddToolUsageRecord(string toolName, string toolPath, string userName, string userType, string location, string project, DateTime timeStamp)
        {
            // Get IDs
            var locationID = GetLocationID(location.ToLower());
            
            // If user doesn't exist, add it and get the new ID
            var usernameID = GetUsernameID(userName.ToLower());
            var userTypeID = GetUserTypeID(userType.ToLower());
            var projectID = GetProjectID(project.ToLower());

            try
            {
                // Tool name and path are stored as given, not lowercased, and the time stamp is
                // stored without conversion.
                toolUsageAdapter.Insert(toolName, toolPath, usernameID, userTypeID, locationID, projectID, timeStamp);


            }
            catch (Exception)
            {
               System.Console.WriteLine("Failed to add record");
            }

        }

    }

}
