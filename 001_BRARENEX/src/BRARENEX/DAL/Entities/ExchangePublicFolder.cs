using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses: a public folder of an
    /// Exchange organization, its Exchange server keeping the rest.
    /// </summary>
    public class ExchangePublicFolder : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public bool IsMailEnabled { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime LastModified { get; set; }
    }
}
