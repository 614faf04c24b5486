using BRARENEX.Common.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;

namespace BRARENEX.Workflow.Apis.Helper.MediaFormatters
{
    public abstract class MediaTypeFormatterBase : MediaTypeFormatter
    {
        /// <summary>
        /// A constant Key to the memebr "Properties" where the type resolvers are stored
        /// </summary>
        protected const string ResolverKey = "4B4A2F65-804F-40B6-B035-15E9E7576E87";

        #region Deserialize response

        #region private methods

        /// <summary>
        /// Format the reponse as it should be even if it is an unexpected object
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        protected object FormateResponse(Type type, object value)
        {
            // Anonymous type, so the property names StatusCode, Message and Data become the JSON
            // field names.
            Object jsonContant = null;
            
                //The response Message is the result of the api method
                    jsonContant = new
                    {
                        StatusCode = (int)HttpStatusCode.OK,
                        Message = ResponseMessages.ResponseOkMessage,
                        Data = value,
                    };
            
            // The type argument is not used; the result is always the envelope.
            return jsonContant;
        }
        #endregion

        #endregion

    }
}
