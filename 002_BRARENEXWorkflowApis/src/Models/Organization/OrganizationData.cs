namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    /// Unlike OrganizationCredentialsDto, this class has no validation attributes, so any member
    /// may be null.
    /// </summary>
    public class OrganizationData   
    {
        public string UserName { set; get; }
        public string Password { get; set; }
        public string CountryCode { get; set; }
    }
}
