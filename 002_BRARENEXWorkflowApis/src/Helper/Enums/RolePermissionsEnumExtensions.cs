/*
 * Turns a UsersPermissions value into the text of the StringValueAttribute on its enum member,
 * looking the member up by name through reflection.
 */
using BRARENEX.Common.Constants;
using System;
using System.Reflection;

namespace BRARENEX.Workflow.Apis.Helper.Enums
{
    public static class RolePermissionsEnumExtensions
    {
        /// <summary>
        /// Returns value of StringValue attribute of Enum object
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToFriendlyString(this UsersPermissions value)
        {
            var type = value.GetType();
            var memInfo = type.GetMember(value.ToString());
            // Each UsersPermissions member must carry a StringValueAttribute, or the index into
            // the empty array below throws.
            var attributes = memInfo[0].GetCustomAttributes(typeof(StringValueAttribute), false);
            return ((StringValueAttribute)attributes[0]).Value;
        }
    }
}
