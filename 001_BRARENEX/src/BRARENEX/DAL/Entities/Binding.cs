using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A provisioning binding (the name of the way a server or role is reached).
    /// </summary>
    public class Binding : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
