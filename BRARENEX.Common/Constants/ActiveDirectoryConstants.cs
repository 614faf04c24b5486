namespace BRARENEX.Common.Constants
{
    /// <summary>The application objects whose rights are checked (permission names).</summary>
    public static class ApplicationObjects
    {
        public const string ActiveDirectory = "ActiveDirectory";
        public const string Organization = "Organization";
    }

    /// <summary>Messages of the Active Directory jobs (each constant's value is its name).</summary>
    public static class ADContants
    {
        public const string ExceptionGetAllOrganizationalUnits = "ExceptionGetAllOrganizationalUnits";
        public const string ExceptionGetAllChildOrganizationalUnits = "ExceptionGetAllChildOrganizationalUnits";
    }

    /// <summary>The OU an Active Directory object is made in, under its organization's OU.</summary>
    public static class Ou
    {
        public const string Users = "Users";
    }

    public static class OuName
    {
        public const string Users = "Users";
        public const string Contacts = "Contacts";
        public const string Groups = "Groups";
    }
}
