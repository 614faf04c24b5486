/*
 * Links a database user id to a database id; each link row has its own generated Id.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    public class DatabaseUserToDatabase : BusinessBaseObject
    {
        public int Id { get; set; }
        public int DatabaseId { get; set; }
        public int DatabaseUserId { get; set; }
    }
}
