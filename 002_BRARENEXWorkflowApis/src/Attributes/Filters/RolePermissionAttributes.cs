/*
 * Thirty-one empty marker attributes tag Web API actions: AllowAll plus UseRolePermission1 through
 * UseRolePermission30. They hold no data, so the only information a reader gets is which marker
 * type is present, and the number lives only in the type name. Each may appear only on methods and
 * at most once per method, both enforced by the compiler. Nothing stops different markers from
 * being stacked on one action. Because the classes are public and not sealed, a subclass of a
 * marker counts as that marker for any check that asks for the base type.
 */
using System;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    // Markers that ValidateRightsAttribute reads on an action: [AllowAll] lets every caller through,
    // [UseRolePermissionN] names the role permission the action needs.
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class AllowAllAttribute : Attribute { }

    /// <summary>
    /// UseRolePermission1 through UseRolePermission30 are identical apart from their names. A 31st
    /// would need a new class here and its own handling in ValidateRightsAttribute, since nothing
    /// links the markers to a number.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission1Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission2Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission3Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission4Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission5Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission6Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission7Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission8Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission9Attribute : Attribute { }
    /// <summary>
    /// Putting one of these on a class or property fails to compile, because
    /// AttributeTargets.Method is the only target allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission10Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission11Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission12Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission13Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission14Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission15Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission16Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission17Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission18Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission19Attribute : Attribute { }
    /// <summary>
    /// A second [UseRolePermission20] on the same method is a compile error because AllowMultiple
    /// is false, but [UseRolePermission20] together with [UseRolePermission21] is allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission20Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission21Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission22Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission23Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission24Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission25Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission26Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission27Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission28Attribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission29Attribute : Attribute { }
    /// <summary>
    /// The last marker. AttributeUsage leaves Inherited at its default of true, so an override of a
    /// marked virtual action still reports the marker when attributes are read with inheritance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)] public class UseRolePermission30Attribute : Attribute { }
}
