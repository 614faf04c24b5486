// The listener that the stand-ins of outside HTTP services share (stubs/Licensing, stubs/PushNotifications
// and stubs/MetadataService compile this file in): one plain console process on http://127.0.0.1:port/
// that reads each request and answers it, one at a time, with the status and JSON body its stand-in gives.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIns
{
    public abstract class HttpStandIn
    {
        private HttpListener _listener;

        public int Port { get; private set; }

        /// <summary>The status and JSON body that answer a request (its method, path and body).</summary>
        protected abstract (int Status, string Json) Answer(string method, string path, string body);

        /// <summary>Listens on http://127.0.0.1:port/.</summary>
        protected static T Listen<T>(T service, int port) where T : HttpStandIn
        {
            service.Port = port;
            service._listener = new HttpListener();
            service._listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service._listener.Start();
            new Thread(service.Accept) { IsBackground = true }.Start();
            return service;
        }

        /// <summary>The console process: says where the stand-in listens (at the path given) and stops on Ctrl+C.</summary>
        protected void Run(string name, string path = "")
        {
            Console.WriteLine(name + " on http://127.0.0.1:" + Port + "/" + path);
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            _listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    string request;
                    using (var reader = new StreamReader(context.Request.InputStream)) request = reader.ReadToEnd();
                    var (status, json) = Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath, request);
                    var body = Encoding.UTF8.GetBytes(json);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
                // the listener was stopped
            }
        }
    }
}
