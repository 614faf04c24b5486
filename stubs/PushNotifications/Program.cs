// The push notification service's stand-in. The device notifications (NotificationTransaction's
// SendDeviceNotifications, through DeviceNotificationHelper) go to a push service (Firebase Cloud
// Messaging, POST /fcm/send) that is an outside server: here one plain console process takes its place
// on this machine. It takes each message sent to a device and keeps it, as the device would receive it,
// in the file received.jsonl of its working folder (one JSON message a line); a message that names no
// device ("to") is refused with 400.
// Run: mono stubs/PushNotifications/bin/PushNotifications.exe [port]   (8703 by default)
using System;
using System.IO;
using StandIns;

namespace PushNotifications
{
    public class PushService : HttpStandIn
    {
        public const int DefaultPort = 8703;

        public static void Main(string[] args) => Listen(new PushService(), args.Length > 0 ? int.Parse(args[0]) : DefaultPort).Run("Push notification service stand-in");

        protected override (int Status, string Json) Answer(string method, string path, string message)
        {
            var named = path.TrimEnd('/') == "/fcm/send" && message.Contains("\"to\":\"");
            if (named)
                File.AppendAllText("received.jsonl", message.Replace("\n", " ") + Environment.NewLine);
            return named ? (200, "{\"success\":1,\"failure\":0}") : (400, "{\"success\":0,\"failure\":1,\"error\":\"no device named\"}");
        }
    }
}
