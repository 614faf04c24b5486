using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using System.Threading.Tasks;

namespace BRARENEX.Workflow.Apis.Helper.MediaFormatters
{
    /// <summary>
    /// JSON formatter for the api
    /// Works only for request and responses
    /// </summary>
    public class CustomJsonFormatter : MediaTypeFormatterBase
    {
        public CustomJsonFormatter() : base()
        {
            
        }

        #region  Response Overrides

        /// <summary>
        /// Override for the CanReadType of the abstraction MediaTypeFormatter
        /// Verifies that the type of the object to deserialize is in the accepted media type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanReadType(Type type)
        {
            // Accepts every type, so this formatter will try to deserialize any request body it is
            // chosen for.
            return true;
        }

        /// <summary>
        /// Override for the CanWriteType of the abstraction MediaTypeFormatter
        /// Verifies that the type of the object to serialize is in the accepted media type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public override bool CanWriteType(Type type)
        {
            // Accepts every type, so every response written through this formatter is wrapped in
            // the envelope, but an error (HttpError).
            return true;
        }

        /// <summary>
        /// Method an override of the abstraction MediaTypeFormatter
        /// Deserializes the stream content into an object given the type of the object
        /// </summary>
        /// <param name="type"></param>
        /// <param name="stream"></param>
        /// <param name="content"></param>
        /// <param name="formatterLogger"></param>
        /// <returns></returns>
        public override Task<object> ReadFromStreamAsync(Type type, Stream stream, HttpContent content, IFormatterLogger formatterLogger)
        {
            return Task.Factory.StartNew(() =>
            {
                var settings = new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented,
                    NullValueHandling = NullValueHandling.Ignore
                };

                // Disposing the reader also closes the request stream; nothing can read the body
                // after this.
                using (var reader = new StreamReader(stream))
                {
                    // Reads the whole body into memory first; an empty body yields null rather
                    // than an error.
                    return JsonConvert.DeserializeObject(reader.ReadToEnd(), type, settings);
                }
            });
        }

        /// <summary>
        /// Method an override of the abstraction MediaTypeFormatter
        /// Serialize an object into a stream given the type of the object
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <param name="writeStream"></param>
        /// <param name="content"></param>
        /// <param name="transportContext"></param>
        /// <returns></returns>
        public override Task WriteToStreamAsync(Type type, object value, Stream writeStream, HttpContent content, System.Net.TransportContext transportContext)
        {
            // Wrapping happens before serialization, so the JSON written is the status, message
            // and data envelope; an error (HttpError) is written bare, not as an OK envelope.
            if (!(value is System.Web.Http.HttpError))
                value = FormateResponse(type, value);

            return Task.Factory.StartNew(() =>
            {
                var settings = new JsonSerializerSettings
                {
                    Formatting = Formatting.Indented,
                    NullValueHandling = NullValueHandling.Ignore
                };

                // Null properties are dropped, so a null result produces an envelope without a
                // Data field.
                var json = JsonConvert.SerializeObject(value, settings);
                // UTF-8 without a byte order mark, since GetBytes emits no preamble.
                var bytes = Encoding.UTF8.GetBytes(json);
                writeStream.Write(bytes, 0, bytes.Length);
                // Flushes so the bytes reach the response before the task completes.
                writeStream.Flush();
            });
        }
        #endregion
    }
}
