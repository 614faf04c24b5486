using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A menu entry of the panel; permissions are checked by its name.
    /// </summary>
    public class MenuItem : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public int? ParentId { get; set; }
    }
}
