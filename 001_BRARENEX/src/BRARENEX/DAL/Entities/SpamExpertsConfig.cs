using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class SpamExpertsConfig : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string ApiUrl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string WebAccessUrl { get; set; }
    }
}
