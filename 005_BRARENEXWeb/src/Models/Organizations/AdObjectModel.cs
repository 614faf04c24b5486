namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// Adds the object's distinguished name, so a row can point to a single entry.
    /// </summary>
    public class AdObjectModel : AdObject
    {
        public string ObjectDN { get; set; }
    }
}
