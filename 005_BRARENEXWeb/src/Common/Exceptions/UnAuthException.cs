/*
 * Defines an exception type built from three strings: a response code, a URL and an HTTP method
 * name. It has a get-only property for each string and overrides ToString.
 */
using System;
using System.Net.Http;

namespace BRARENEX.Web.Common.Exceptions
{
    using System.Runtime.CompilerServices;

    public class UnAuthException : Exception
    {
        /// <summary>
        /// These fields are readonly, so only a field initializer or the constructor can assign
        /// them.
        /// </summary>
        private readonly string responseCode;
        private readonly string url;
        private readonly string httpMethod;

        public string ResponseCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public string Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public string HttpMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnAuthException(string responseCode, string url, string httpMethod)
        {
        }

        /// <summary>
        /// Overrides Exception.ToString, so logging or string conversion of this exception uses
        /// this method's text instead of the default message and stack trace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }
    }
}
