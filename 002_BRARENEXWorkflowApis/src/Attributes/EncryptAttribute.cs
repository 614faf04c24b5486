/*
 * Marker attribute for properties; it carries no data of its own.
 */
using System;

namespace BRARENEX.Workflow.Apis.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class EncryptAttribute : Attribute
    {
    }
}
