// Stand-in for the members of EppLib (the EPP client library, not served here) that 006's
// ZARegistryClient calls: one EPP session over TCP (RFC 5734 framing: each XML frame is preceded by
// its total length as a 4-byte big-endian integer). Connect reads the server's greeting; Execute sends
// one command frame and returns the answer frame. The commands themselves are built and read by
// ZARegistryClient. A real registry speaks TLS; this stand-in speaks plain TCP to the registry
// stand-in on this machine.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace EppLib
{
    public class Service : IDisposable
    {
        private readonly string _host;
        private readonly int _port;
        private TcpClient _client;
        private Stream _stream;

        public Service(string host, int port)
        {
            _host = host;
            _port = port;
        }

        /// <summary>The greeting the server sent on connect.</summary>
        public string Greeting { get; private set; }

        public void Connect()
        {
            _client = new TcpClient(_host, _port);
            _stream = _client.GetStream();
            Greeting = ReadFrame(_stream);
        }

        public string Execute(string command)
        {
            WriteFrame(_stream, command);
            return ReadFrame(_stream);
        }

        public void Disconnect()
        {
            _stream?.Dispose();
            _client?.Close();
            _client = null;
        }

        public void Dispose()
        {
            Disconnect();
        }

        public static void WriteFrame(Stream stream, string xml)
        {
            var body = Encoding.UTF8.GetBytes(xml);
            var length = body.Length + 4;
            stream.Write(new[] { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length }, 0, 4);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        /// <summary>Reads one frame; null when the other side closed the connection.</summary>
        public static string ReadFrame(Stream stream)
        {
            var header = ReadBytes(stream, 4);
            if (header == null) return null;
            var length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
            var body = ReadBytes(stream, length - 4);
            return body == null ? null : Encoding.UTF8.GetString(body);
        }

        private static byte[] ReadBytes(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                var n = stream.Read(buffer, read, count - read);
                if (n == 0) return null;
                read += n;
            }
            return buffer;
        }
    }
}
