namespace BRARENEX.Web.Models.Shared
{
    /// <summary>
    /// Posted value for one item, matched by SystemName rather than numeric id.
    /// </summary>
    public class ConfigurationItemInputModel
    {
        public string SystemName { get; set; }

        public string Value { get; set; }
        public string Name { get; set; }
    }
}
