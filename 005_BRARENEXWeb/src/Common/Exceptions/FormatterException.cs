/*
 * Defines an exception type that derives from Exception. It takes a response code string in its
 * constructor and exposes a ResponseCode property with both a getter and a setter.
 */
using System;
using System.Net.Http;

namespace BRARENEX.Web.Common.Exceptions
{
    using System.Runtime.CompilerServices;

    public class FormatterException : Exception
    {
        private string responseCode;

        public string ResponseCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormatterException(string responseCode)
        {
        }
    }
}
