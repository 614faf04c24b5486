/*
 * Carries a change to one mail domain's type or enabled state, chosen by MailDomainId, together
 * with whatever StatusModel adds.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;
using System.Web.Mvc;
namespace BRARENEX.Web.Models.Exchange
{
    public class UpdateMailDomainModel : StatusModel
    {
        public int MailDomainId { get; set; }
        
        public string MailDomainType { get; set; }

        public bool IsDisabled { get; set; }

        public UpdateMailDomainModel()
        {
        }
    }
}
