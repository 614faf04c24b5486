using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// One audited API action (AuditAttribute): who did it, the module and action, the object it
    /// named (id and name as the request gave them), the request and the status it answered.
    /// </summary>
    public class AuditLog : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Module { get; set; }
        public string ActionName { get; set; }
        public int ActionObjectId { get; set; }
        public string ActionObjectName { get; set; }
        public string RequestUri { get; set; }
        public string HttpMethod { get; set; }
        public string HttpResponseCode { get; set; }
        public string IPAddress { get; set; }
        public DateTime DateAdded { get; set; }
    }
}
