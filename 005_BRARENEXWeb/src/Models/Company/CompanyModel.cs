namespace BRARENEX.Web.Models.Company
{
    /// <summary>A row of the empty grid the federated-domains list shows when the API fails.</summary>
    public class CompanyModel
    {
        public string Name { get; set; }
    }
}
