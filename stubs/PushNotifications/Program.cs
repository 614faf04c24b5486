// The push notification service's stand-in. The device notifications (NotificationTransaction's
// SendDeviceNotifications, through DeviceNotificationHelper) go to a push service (Firebase Cloud
// Messaging, POST /fcm/send) that is an outside server: here one plain console process takes its place
// on this machine. It takes each message sent to a device and keeps it, as the device would receive it,
// in the file received.jsonl of its working folder (one JSON message a line); a message that names no
// device ("to") is refused with 400.
// Run: mono stubs/PushNotifications/bin/PushNotifications.exe [port]   (8703 by default)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace PushNotifications
{
    public class PushService
    {
        public const int DefaultPort = 8703;
        private HttpListener _listener;

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            var service = new PushService { _listener = new HttpListener() };
            service._listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service._listener.Start();
            new Thread(service.Accept) { IsBackground = true }.Start();
            Console.WriteLine("Push notification service stand-in on http://127.0.0.1:" + port + "/");
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            service._listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    string message;
                    using (var reader = new StreamReader(context.Request.InputStream)) message = reader.ReadToEnd();
                    var named = context.Request.Url.AbsolutePath.TrimEnd('/') == "/fcm/send" && message.Contains("\"to\":\"");
                    if (named)
                        File.AppendAllText("received.jsonl", message.Replace("\n", " ") + Environment.NewLine);
                    var body = Encoding.UTF8.GetBytes(named ? "{\"success\":1,\"failure\":0}" : "{\"success\":0,\"failure\":1,\"error\":\"no device named\"}");
                    context.Response.StatusCode = named ? 200 : 400;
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
