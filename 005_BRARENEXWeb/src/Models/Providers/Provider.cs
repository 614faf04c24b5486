namespace BRARENEX.Web.Models.Providers
{
    /// <summary>Where a server runs: on premises (Other) or at a cloud provider; the ...CS kinds are cloud control servers.</summary>
    public enum Provider
    {
        Other = 0,
        VmWare = 1,
        VmWareCS = 2,
        Amazon = 3,
        AmazonCS = 4,
        Azure = 5,
        AzureCS = 6,
        GoDaddy = 7,
        Myra = 8,
        SoftLayer = 9,
        DigitalOcean = 10,
        GoogleCloud = 11
    }
}
