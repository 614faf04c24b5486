namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// Adds the object's distinguished name, so a row can point to a single entry.
    /// </summary>
    public class AdObjectModel : AdObject
    {
        public string ObjectDN { get; set; }
        /// <summary>The group the object is made a member of.</summary>
        public string DistinguishedName { get; set; }
    }
}
