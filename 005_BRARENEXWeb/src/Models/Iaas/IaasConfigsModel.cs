namespace BRARENEX.Web.Models.Iaas
{
    /// <summary>The cloud configuration of an IaaS server role (IaasServerRole.IaasConfig); no page reads its members yet.</summary>
    public class IaasConfigsModel
    {
    }
}
