/*
 * Holds an integer id, a string name and an untyped attribute object, with no logic.
 */
using System;
using System.Web;

namespace BRARENEX.Web.Models.Shared
{
    public class MultiSelectModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public object Attribute { get; set; }
    }
}
