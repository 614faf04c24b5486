using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The Office 365 settings (XML) of an organisation for one service.
    /// </summary>
    public class Office365Setting : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrgId { get; set; }
        public string Setting { get; set; }
        public string Settings { get; set; }
    }
}
