// The Gandi registrar's XML-RPC server stand-in (see Program.cs): an HTTP listener on 127.0.0.1 that
// answers the calls of the API's Gandi registrar (IGandi) on domains and contacts kept in memory. A
// login needs a user name and a password; the other calls need an API key (any non-empty one).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using CookComputing.XmlRpc;

namespace Registrars
{
    public class GandiRegistrar
    {
        private class Domain
        {
            public string Name;
            public DateTime Created, Expires;
            public bool Locked, AutoRenew;
            public Dictionary<string, int> Contacts = new Dictionary<string, int>();
            public string[] NameServers = new string[0];
        }

        private readonly Dictionary<string, Domain> _domains = new Dictionary<string, Domain>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, XmlRpcStruct> _contacts = new Dictionary<int, XmlRpcStruct>();
        private readonly HashSet<string> _hosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private HttpListener _listener;

        public int Port { get; private set; }

        /// <summary>Listens on http://127.0.0.1:port/ (0 takes a free port).</summary>
        public static GandiRegistrar Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var registrar = new GandiRegistrar { Port = port, _listener = new HttpListener() };
            registrar._listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            registrar._listener.Start();
            new Thread(registrar.Accept) { IsBackground = true }.Start();
            return registrar;
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    new Thread(() => Serve(context)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }

        private void Serve(HttpListenerContext context)
        {
            XElement answer;
            try
            {
                var call = XDocument.Load(context.Request.InputStream).Root;
                var args = call.Element("params")?.Elements("param").Select(p => XmlRpcSerializer.FromValue(p.Element("value"), typeof(object))).ToArray() ?? new object[0];
                object result;
                lock (_domains)
                {
                    result = Call(call.Element("methodName").Value, args);
                }
                answer = new XElement("params", new XElement("param", XmlRpcSerializer.ToValue(result)));
            }
            catch (Exception e)
            {
                answer = new XElement("fault", XmlRpcSerializer.ToValue(new XmlRpcStruct { ["faultCode"] = e is ArgumentException ? 510042 : 500, ["faultString"] = e.Message }));
            }
            var body = Encoding.UTF8.GetBytes(new XDocument(new XElement("methodResponse", answer)).ToString());
            context.Response.ContentType = "text/xml";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Call(string method, object[] a)
        {
            switch (method)
            {
                // Any two non-empty strings log in and nothing is checked against an account,
                // unlike the real service, which rejects wrong credentials.
                case "session.login":
                    return !string.IsNullOrEmpty(a[0] as string) && !string.IsNullOrEmpty(a[1] as string);
                case "domain.available.compact":
                    return !((string)a[0]).Contains(".") ? "Invalid name" : _domains.ContainsKey((string)a[0]) ? "Registered" : "Available";
                case "domain.create.compact":
                    return CreateDomain((string)a[0], (int)a[1], a.Skip(2).Take(4).Cast<int>().ToArray());
                case "domain.renew.compact":
                    return Renew((string)a[0], (int)a[1]);
                case "domain.autorenew.set":
                    Find((string)a[0]).AutoRenew = (bool)a[1];
                    return "ok";
                case "domain.host.create":
                    _hosts.Add((string)a[0]);
                    return "ok";
                case "operation.status":
                    return _domains.ContainsKey((string)a[0]) ? "ok" : "No operation on " + a[0];
                case "contact.create.compact":
                    return CreateContact(a.Cast<string>().ToArray());
                case "contact.info.compact":
                    return _contacts.TryGetValue((int)a[0], out var compact) ? compact : null;
            }
            if (string.IsNullOrEmpty(a.FirstOrDefault() as string))
            {
                throw new ArgumentException("An API key is needed.");
            }
            switch (method)
            {
                case "domain.info":
                    return Info(Find((string)a[1]));
                case "domain.list":
                    return _domains.Values.Select(Info).ToArray();
                case "domain.status.lock":
                case "domain.status.unlock":
                    Find((string)a[1]).Locked = method.EndsWith(".lock");
                    return new XmlRpcStruct { ["step"] = "DONE" };
                case "domain.nameservers.set":
                    Find((string)a[1]).NameServers = ((object[])a[2]).Cast<string>().ToArray();
                    return new XmlRpcStruct { ["step"] = "DONE" };
                case "domain.contacts.set":
                    var domain = Find((string)a[1]);
                    foreach (System.Collections.DictionaryEntry role in (XmlRpcStruct)a[2])
                    {
                        domain.Contacts[(string)role.Key] = Contact(role.Value.ToString());
                    }
                    return new XmlRpcStruct { ["step"] = "DONE" };
                case "contact.list":
                    return _contacts.Values.ToArray();
                case "contact.info":
                    return _contacts[Contact((string)a[1])];
                case "contact.update":
                    var contact = _contacts[Contact((string)a[1])];
                    foreach (System.Collections.DictionaryEntry field in (XmlRpcStruct)a[2])
                    {
                        contact[field.Key] = field.Value;
                    }
                    return contact;
            }
            throw new ArgumentException("Unknown method " + method);
        }

        private string CreateContact(string[] f)
        {
            if (string.IsNullOrEmpty(f[0]) || string.IsNullOrEmpty(f[1]) || string.IsNullOrEmpty(f[10]))
            {
                return "Error: a contact needs a first name, a last name and an email address";
            }
            var id = _contacts.Count + 1;
            _contacts[id] = new XmlRpcStruct
            {
                ["Id"] = id, ["Handle"] = id, ["handle"] = id.ToString(), ["FirstName"] = f[0], ["LastName"] = f[1], ["Address"] = f[2], ["City"] = f[3],
                ["Region"] = f[4], ["State"] = f[5], ["Zip"] = f[6], ["Country"] = f[7], ["PhoneNumber"] = f[8], ["Fax"] = f[9], ["Email"] = f[10],
                ["OrganizationName"] = f[11]
            };
            return "Success: new_id " + id;
        }

        private string CreateDomain(string name, int years, int[] contacts)
        {
            if (_domains.ContainsKey(name))
            {
                return "Error: " + name + " is registered";
            }
            if (contacts.Any(c => !_contacts.ContainsKey(c)))
            {
                return "Error: unknown contact";
            }
            var domain = new Domain { Name = name, Created = DateTime.UtcNow, Expires = DateTime.UtcNow.AddYears(years) };
            var roles = new[] { "owner", "admin", "bill", "tech" };
            for (var i = 0; i < roles.Length; i++)
            {
                domain.Contacts[roles[i]] = contacts[i];
            }
            _domains[name] = domain;
            return "ok";
        }

        private string Renew(string name, int years)
        {
            if (!_domains.TryGetValue(name, out var domain))
            {
                return "Error: " + name + " is not registered here";
            }
            domain.Expires = domain.Expires.AddYears(Math.Max(years, 1));
            return "ok";
        }

        private Domain Find(string name)
        {
            return _domains.TryGetValue(name, out var domain) ? domain : throw new ArgumentException(name + " is not registered here.");
        }

        private int Contact(string handle)
        {
            return int.TryParse(handle, out var id) && _contacts.ContainsKey(id) ? id : throw new ArgumentException("Unknown contact " + handle);
        }

        private static XmlRpcStruct Info(Domain domain)
        {
            var contacts = new XmlRpcStruct();
            foreach (var role in domain.Contacts)
            {
                contacts[role.Key] = new XmlRpcStruct { ["handle"] = role.Value.ToString() };
            }
            return new XmlRpcStruct
            {
                ["fqdn"] = domain.Name, ["nameservers"] = domain.NameServers, ["contacts"] = contacts, ["autorenew"] = domain.AutoRenew,
                ["date_registry_creation"] = domain.Created, ["date_registry_end"] = domain.Expires,
                ["status"] = domain.Locked ? new[] { "clientTransferProhibited" } : new string[0]
            };
        }
    }
}
