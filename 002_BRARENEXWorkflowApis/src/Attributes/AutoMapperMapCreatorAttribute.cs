/*
 * Names a static method on the decorated class; ExecuteFor finds it by reflection and invokes it
 * with no arguments, and AllowMultiple lets one class carry several.
 */
using System;
using System.Reflection;
using AutoMapper;

namespace BRARENEX.Workflow.Apis.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public class AutoMapperMapCreatorAttribute : Attribute
    {
        private string methodName;
        private bool enabled = true;

        public string MethodName
        {
            get => this.methodName;
            set => this.methodName = value;
        }
        private bool Enabled
        {
            get => this.enabled;
            set => this.enabled = value;
        }
        public void ExecuteFor(Type type)
        {
            // Public and non-public static methods are searched; if none matches,
            // MissingMethodException is thrown with the type's full name.
            var method = type.GetMethod(MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (method == null)
                throw new MissingMethodException(type.FullName, MethodName);
            method.Invoke(null, null);
        }
    }
}
