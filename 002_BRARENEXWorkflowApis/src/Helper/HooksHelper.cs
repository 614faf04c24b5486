/*
 * Declares hook lookup helpers for a type T. GetImplementor returns null for every T, and any
 * exception raised inside its try block is logged at Error severity under the Hook category before
 * null is returned; GetSubClasses returns null and IsInterface returns false.
 */
using BRARENEX.Common.Logging;
using BRARENEX.DAL.Entities;
using System;
using BRARENEX.Common.Constants;
using NLog;
using System.Collections.Generic;
using System.Reflection;

namespace BRARENEX.Workflow.Apis.Helper
{
    public static class HooksHelper
    {
        private static IEnumerable<Type> GetSubClasses(this Type a, params Assembly[] assembliesToSearch)
        {
            return null;
        }

        public static T GetImplementor<T>() where T : class
        {
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                LoggingManager.Log(LogSeverity.Error, LogCategory.Hook, new LogMessage(ex.ToString(), ex));
            }

            return null;
        }

        private static bool IsInterface(this Type a)
        {
            return false;
        }
    }
}
