/*
 * Holds the fixed strings of the database pages: view names and page titles, the two database
 * server kinds, the role name for SQL Server logins, and the texts of success and failure
 * messages. Everything is a compile-time constant, so callers get these values built into their
 * own code. Changing a value changes the view that is looked up or the text that is shown. Several
 * names share one value, so changing one of them does not move the others.
 */
namespace BRARENEX.Common.Constants
{
    /// <summary>The database page's views (each a file of that name under Views/Database) and titles.</summary>
    public static class StaticContentConstants
    {
        /// <summary>
        /// The first three values contain spaces, so they work as titles and not as view file
        /// names.
        /// </summary>
        public const string FGScriptDatabases = "Databases";
        public const string FGScriptDatabaseUsers = "Database users";
        public const string FGScriptTasks = "Database tasks";
        /// <summary>
        /// A plain "Index" resolves to the Index view of whichever controller renders it, not to a
        /// view that belongs only to the database page.
        /// </summary>
        public const string FGScriptDatabaseIndex = "Index";
        public const string FGScriptDatabaseUserIndex = "DatabaseUserIndex";
        public const string DatabasesListPartialView = "DatabasesListPartialView";
        public const string UserDatabasesListPartialView = "UserDatabasesListPartialView";
        /// <summary>
        /// Has the same value as DatabasesPartialView, so the website list and the databases list
        /// render the same view.
        /// </summary>
        public const string WebsiteDatabasesListPartialView = "DatabasesPartialView";
        public const string DatabasesPartialView = "DatabasesPartialView";
        public const string DatabaseAdd = "DatabaseAdd";
        public const string DatabaseEdit = "DatabaseEdit";
        public const string DatabaseUsersPartialView = "DatabaseUsersPartialView";
        public const string DatabaseUserListPartialView = "DatabaseUserListPartialView";
        public const string DatabaseUserAdd = "DatabaseUserAdd";
        public const string DatabaseUserEdit = "DatabaseUserEdit";
        /// <summary>
        /// AddNewDatabaseUser, AddNewMasterUser and DatabaseUserAdd all name the same view,
        /// "DatabaseUserAdd"; editing one constant does not change the other two.
        /// </summary>
        public const string AddNewDatabaseUser = "DatabaseUserAdd";
        public const string AddNewMasterUser = "DatabaseUserAdd";
        public const string AssignDatabasesUsersAdd = "AssignDatabasesUsersAdd";
        public const string DatabaseConnectionTest = "DatabaseConnectionTest";
        public const string RestoreDatabase = "RestoreDatabase";
        public const string UploadDatabaseBackup = "UploadDatabaseBackup";
        public const string ImportDatabaseDetailsView = "ImportDatabaseDetails";
        public const string DatabaseTaskIndex = "DatabaseTaskIndex";
        public const string DatabaseTaskListPartialView = "DatabaseTaskListPartialView";
        public const string AssignInstanceToUser = "AssignInstanceToUser";
    }

    /// <summary>The kinds of database server (the API's provider names).</summary>
    public static class FGScriptDBTypes
    {
        /// <summary>
        /// These values must equal the provider names character for character, including case
        /// ("MySQL", not "MYSQL"), if they are compared with ordinal string equality.
        /// </summary>
        public const string MSSQL = "MSSQL";
        public const string MySQL = "MySQL";
    }

    /// <summary>The role every SQL Server login holds.</summary>
    public static class HCRoleTypes
    {
        /// <summary>
        /// A role name that SQL Server logins always hold, so it can be left out of, or added to, a
        /// login's role list without a lookup.
        /// </summary>
        public const string PublicR = "public";
    }

    /// <summary>The database page's messages.</summary>
    public static class Notifications
    {
        /// <summary>
        /// These texts are shown to the user as they are, so editing a value changes what users
        /// see. DatabaseUserSaveFailed and DatabaseUserSavedFailed are two separate constants with
        /// different text.
        /// </summary>
        public const string DatabaseAddFailed = "Database add failed";
        public const string DatabaseAssignToDatabaseFailed = "Database assign to database failed";
        public const string DatabaseAssignedToUserSuccessfully = "Database assigned to user successfully";
        public const string DatabaseBackupFaild = "Database backup failed";
        public const string DatabaseBackupSuccessfully = "Database backup successfully";
        public const string DatabaseRestoreSuccess = "Database restore success";
        public const string DatabaseSavedSuccessfully = "Database saved successfully";
        public const string DatabaseShrinkFaild = "Database shrink failed";
        public const string DatabaseShrinkSuccessfully = "Database shrink successfully";
        public const string DatabaseUpdateFailed = "Database update failed";
        public const string DatabaseUpdatedSuccessfully = "Database updated successfully";
        public const string DatabaseUserAddFailed = "Database user add failed";
        public const string DatabaseUserAddSuccess = "Database user add success";
        public const string DatabaseUserAlreadyExist = "Database user already exist";
        public const string DatabaseUserSaveFailed = "Database user save failed";
        public const string DatabaseUserSavedFailed = "Database user saved failed";
        public const string DatabaseUserSavedSuccessfully = "Database user saved successfully";
        public const string DatabaseUserUpdateFailed = "Database user update failed";
        public const string DatabaseUserUpdatedSuccessfully = "Database user updated successfully";
        public const string DisableUserToUse = "Disable user to use";
        public const string Duplicate = "Duplicate";
        public const string FailedToSaveDatabase = "Failed to save database";
        public const string FailedToUpdateDatabase = "Failed to update database";
        public const string PleaseSelectTheValueFromCombo = "Please select the value from combo";
        public const string TestDatabaseConnectionFailed = "Test database connection failed";
        public const string TestDatabaseConnectionSuccessfully = "Test database connection successfully";
        public const string UserAssignToDatabaseFailed = "User assign to database failed";
        public const string UserAssignedToDatabaseSuccessfully = "User assigned to database successfully";
    }
}
