/*
 * Carries what a restore page needs: the target database, its website and path, a root and browse
 * path, and Files as a list of candidate backup names with FileName as the one chosen. All members
 * are plain auto-properties with no validation or defaults, so Files stays null until it is
 * assigned.
 */
#region References


using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.Databases
{
    public class RestoreDatabaseModel : TemplateModel
    {
        #region Properties

        public int DatabaseId { get; set; }

        public string BrowsePath { get; set; }

        public int WebsiteId { get; set; }

        public string WebsiteName { get; set; }

        public string DatabaseName { get; set; }

        public string RootPath { get; set; }
        public string Type { get; set; }
        public string WebsitePath { get; set; }
        public string InstanceName { get; set; }
        public List<string> Files { get; set; }
        /// <summary>The backup file (in the website's DataBackup folder) to restore from.</summary>
        public string FileName { get; set; }

        #endregion

        #region Constructors

        public RestoreDatabaseModel()
        {
        }

        #endregion
    }
}
