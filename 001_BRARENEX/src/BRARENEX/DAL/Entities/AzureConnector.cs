using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A directory connector and the organisation whose users it synchronises.
    /// </summary>
    public class AzureConnector : BusinessBaseObject
    {
        public int Id { get; set; }
        public int Organizationid { get; set; }
    }
}
