using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A contact and address a user is billed at; one of a user's profiles is its default.</summary>
    public class BillingProfile : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public bool IsActive { get; set; }
        public bool IsDefault { get; set; }
        public int ModifiedBy { get; set; }
    }
}
