using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A role users hold (User.RoleId).
    /// </summary>
    public class UserRole : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
