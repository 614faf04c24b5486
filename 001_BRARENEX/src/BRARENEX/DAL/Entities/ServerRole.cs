using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A server role (Exchange, SharePoint, Active Directory...).
    /// </summary>
    public class ServerRole : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? BindingId { get; set; }
        public Binding Binding { get; set; }
    }
}
