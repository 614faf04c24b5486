using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The settings (XML) of a role on a server.
    /// </summary>
    public class ServerRoleSetting : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public int ServerRoleId { get; set; }
        public string Settings { get; set; }
        public ServerRole ServerRole { get; set; }
    }
}
