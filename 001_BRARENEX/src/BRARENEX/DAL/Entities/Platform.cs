using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A platform servers run (Windows, Linux).
    /// </summary>
    public class Platform : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
