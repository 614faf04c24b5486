/*
 * Attribute holding a Start and End string pair, both null until set.
 */
using System;

namespace BRARENEX.Workflow.Apis.Attributes
{
    public class ComplexEmailTag : Attribute
    {
        string start;
        string end;

        public string Start { get => start; set => start = value; }
	public string End { get => end; set => end = value; }
    }
}
