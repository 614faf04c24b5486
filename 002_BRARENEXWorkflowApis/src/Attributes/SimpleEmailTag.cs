/*
 * Attribute carrying a single Name string, null until set.
 */
using System;

namespace BRARENEX.Workflow.Apis.Attributes
{
    public class SimpleEmailTag : Attribute
    {
        string name;
        public string Name { get => name; set => name = value; }
    }
}
