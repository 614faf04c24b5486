/*
 * One user name and password for a server (ServerId). BindingId is nullable, so a row may carry no
 * binding; Binding is the related object that the id names.
 */
using System;
using System.Collections.Generic;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A credential of a server for one binding.
    /// </summary>
    public class ServerCredential : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public int? BindingId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsRemotePowerShellEnabled { get; set; }
        public Binding Binding { get; set; }
    }
}
