using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A mail template by name: its subject and HTML body hold {{tags}} that the e-mail helper
    /// fills. OwnerId 0 is the panel's own template; an owner's template of the same name wins.
    /// </summary>
    public class EmailTemplate : BusinessBaseObject
    {
        public int Id { get; set; }
        public string TemplateName { get; set; }
        public string Subject { get; set; }
        public string TemplateBody { get; set; }
        public int OwnerId { get; set; }
    }
}
