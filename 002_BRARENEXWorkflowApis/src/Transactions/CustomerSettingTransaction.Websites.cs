using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.WebsiteDns;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The parked domains and host headers of the user's websites (ParkedDomain rows), and their virtual directories.</summary>
    public partial class CustomerSettingTransaction
    {
        public ParkedDomainDto GetCustomerParkedDomainSetting(int parkedDomainId, int userId)
        {
            var row = Bindings(userId).FirstOrDefault(x => x.Id == parkedDomainId && !x.IsHostHeader);
            return row == null ? null : new ParkedDomainDto { ParkedDomainId = row.Id, WebsiteId = row.WebsiteId, ParkedDomainName = row.Name };
        }

        public HostHeaderDto GetCustomerHostHeaderSettingByName(string hostHeaderName, int userId)
        {
            var row = Bindings(userId).FirstOrDefault(x => x.Name == hostHeaderName && x.IsHostHeader);
            return row == null ? null : new HostHeaderDto { HostHeaderId = row.Id, WebsiteId = row.WebsiteId, HostHeaderName = row.Name };
        }

        /// <summary>A virtual directory is kept by its web server only: named as asked.</summary>
        public VirtualDirectorySettingDto GetCustomerVirtualDirectoryByName(string virtualDirectoryName, int userId) =>
            new VirtualDirectorySettingDto { VirtualDirectoryName = virtualDirectoryName };

        /// <summary>The bindings of the websites of the user's owner.</summary>
        private static System.Collections.Generic.List<ParkedDomain> Bindings(int userId)
        {
            var uow = new UnitOfWork();
            var ownerId = uow.Repository<User>().Where(x => x.Id == userId).Select(x => x.OwnerId).FirstOrDefault();
            var websites = uow.Repository<Website>().Where(x => x.OwnerId == ownerId).Select(x => x.Id).ToList();
            return uow.Repository<ParkedDomain>().Where(x => websites.Contains(x.WebsiteId)).ToList();
        }
    }
}
