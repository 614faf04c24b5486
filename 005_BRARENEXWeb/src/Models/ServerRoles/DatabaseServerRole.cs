/*
 * Holds two enable flags, both true by default, and the SQL and MySQL instance lists, which stay
 * null until assigned or bound.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.ServerRoles
{
    public class DatabaseServerRole
    {
        public bool SqlEnabled { get; set; } = true;

        public bool MySqlEnabled { get; set; } = true;

        public List<SqlInstance> SqlInstances { get; set; }

        public List<MySqlInstance> MySqlInstances { get; set; }
    }
}
