// The .za registry's EPP server stand-in (see Program.cs): a TCP listener on 127.0.0.1, one thread a
// session, state in memory shared by all sessions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using EppLib;

namespace Registrars
{
    public class EppRegistry
    {
        private static readonly XNamespace Epp = "urn:ietf:params:xml:ns:epp-1.0";
        private static readonly XNamespace Dom = "urn:ietf:params:xml:ns:domain-1.0";
        private static readonly XNamespace Con = "urn:ietf:params:xml:ns:contact-1.0";

        private class Domain
        {
            public string Name, Registrant, AuthInfo, Sponsor;
            public DateTime Created, Expires;
            public Dictionary<string, string> Contacts = new Dictionary<string, string>();
            public List<string> NameServers = new List<string>();
            public HashSet<string> Statuses = new HashSet<string>();
        }

        private readonly Dictionary<string, Domain> _domains = new Dictionary<string, Domain>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, XElement> _contacts = new Dictionary<string, XElement>();
        private TcpListener _listener;

        public int Port { get; private set; }

        /// <summary>Listens on 127.0.0.1:port (0 takes a free port).</summary>
        public static EppRegistry Start(int port)
        {
            var registry = new EppRegistry { _listener = new TcpListener(IPAddress.Loopback, port) };
            registry._listener.Start();
            registry.Port = ((IPEndPoint)registry._listener.LocalEndpoint).Port;
            new Thread(registry.Accept) { IsBackground = true }.Start();
            return registry;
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
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                string user = null;
                Service.WriteFrame(stream, new XDocument(new XElement(Epp + "epp", new XElement(Epp + "greeting",
                    new XElement(Epp + "svID", "ZA registry stand-in"), new XElement(Epp + "svDate", Date(DateTime.UtcNow))))).ToString());
                string frame;
                while ((frame = Service.ReadFrame(stream)) != null)
                {
                    // A hello frame has no command element, so it gets result 2001 here, whereas
                    // EPP answers hello with a fresh greeting; the greeting in this stub is only
                    // sent once, when the connection opens.
                    var command = XDocument.Parse(frame).Root?.Element(Epp + "command");
                    var verb = command?.Elements().FirstOrDefault();
                    XElement answer;
                    lock (_domains)
                    {
                        answer = verb == null ? Result(2001, "Command syntax error")
                            : verb.Name.LocalName == "login" ? Login(verb, ref user)
                            : user == null ? Result(2002, "Command use error: not logged in")
                            : verb.Name.LocalName == "logout" ? Result(1500, "Command completed successfully; ending session")
                            : Run(verb, user);
                    }
                    answer.Add(new XElement(Epp + "trID", new XElement(Epp + "clTRID", (string)command?.Element(Epp + "clTRID")),
                        new XElement(Epp + "svTRID", "ZA-" + Guid.NewGuid().ToString("N").Substring(0, 10))));
                    Service.WriteFrame(stream, new XDocument(new XElement(Epp + "epp", answer)).ToString());
                    if ((int)answer.Element(Epp + "result").Attribute("code") == 1500)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Any non-empty clID and pw are accepted, and the password is never compared with a stored
        /// one; newPW and the svcs and options elements are ignored, unlike a real EPP server,
        /// which authenticates the client before the session may go on.
        /// </summary>
        private static XElement Login(XElement login, ref string user)
        {
            var id = (string)login.Element(Epp + "clID");
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty((string)login.Element(Epp + "pw")))
            {
                return Result(2200, "Authentication error");
            }
            user = id;
            return Result(1000, "Command completed successfully");
        }

        /// <summary>
        /// Only the commands named below are served: contact check and transfer, poll and all host
        /// object commands fall to 2101 here, although EPP defines them.
        /// </summary>
        private XElement Run(XElement verb, string user)
        {
            var mapping = verb.Elements().FirstOrDefault();
            var name = verb.Name.LocalName + (mapping?.Name.Namespace == Dom ? " domain" : mapping?.Name.Namespace == Con ? " contact" : "");
            switch (name)
            {
                case "check domain":
                    return Result(1000, "Command completed successfully", new XElement(Dom + "chkData", mapping.Elements(Dom + "name").Select(n =>
                        new XElement(Dom + "cd", new XElement(Dom + "name", new XAttribute("avail", _domains.ContainsKey(n.Value) ? "0" : "1"), n.Value),
                            _domains.ContainsKey(n.Value) ? new XElement(Dom + "reason", "In use") : null))));
                case "create domain":
                    return CreateDomain(mapping, user);
                case "info domain":
                    return WithDomain(mapping, d => Result(1000, "Command completed successfully", DomainInfo(d, user, mapping)));
                case "update domain":
                    return WithDomain(mapping, d => UpdateDomain(d, mapping, user));
                case "renew domain":
                    return WithDomain(mapping, d => RenewDomain(d, mapping, user));
                case "delete domain":
                    return WithDomain(mapping, d => Sponsored(d, user) ?? (_domains.Remove(d.Name) ? Result(1000, "Command completed successfully") : null));
                case "transfer domain":
                    return WithDomain(mapping, d => TransferDomain(d, mapping, user));
                case "create contact":
                    return CreateContact(mapping, user);
                case "info contact":
                    return WithContact(mapping, c => Result(1000, "Command completed successfully", new XElement(Con + "infData", c.Elements())));
                case "update contact":
                    return WithContact(mapping, c => UpdateContact(c, mapping));
                case "delete contact":
                    return WithContact(mapping, c => DeleteContact(c));
                default:
                    return Result(2101, "Unimplemented command");
            }
        }

        private XElement CreateDomain(XElement create, string user)
        {
            var name = (string)create.Element(Dom + "name");
            var period = (int?)create.Element(Dom + "period") ?? 1;
            if (string.IsNullOrEmpty(name) || !name.Contains("."))
            {
                return Result(2005, "Parameter value syntax error: domain name");
            }
            if (_domains.ContainsKey(name))
            {
                return Result(2302, "Object exists");
            }
            if (period < 1 || period > 10)
            {
                return Result(2004, "Parameter value range error: period");
            }
            var contacts = create.Elements(Dom + "contact").ToDictionary(c => (string)c.Attribute("type"), c => c.Value);
            var registrant = (string)create.Element(Dom + "registrant");
            var missing = contacts.Values.Concat(new[] { registrant }).FirstOrDefault(id => id != null && !_contacts.ContainsKey(id));
            if (missing != null)
            {
                return Result(2303, "Object does not exist: contact " + missing);
            }
            var now = DateTime.UtcNow;
            var domain = new Domain
            {
                Name = name, Registrant = registrant, Contacts = contacts, Sponsor = user, Created = now, Expires = now.AddYears(period),
                AuthInfo = (string)create.Descendants(Dom + "pw").FirstOrDefault() ?? Guid.NewGuid().ToString("N").Substring(0, 16),
                NameServers = create.Descendants(Dom + "hostObj").Select(n => n.Value).ToList()
            };
            domain.Statuses.Add("ok");
            _domains[name] = domain;
            return Result(1000, "Command completed successfully", new XElement(Dom + "creData",
                new XElement(Dom + "name", name), new XElement(Dom + "crDate", Date(domain.Created)), new XElement(Dom + "exDate", Date(domain.Expires))));
        }

        private static XElement DomainInfo(Domain d, string user, XElement info)
        {
            var authorized = d.Sponsor == user || (string)info.Descendants(Dom + "pw").FirstOrDefault() == d.AuthInfo;
            return new XElement(Dom + "infData",
                new XElement(Dom + "name", d.Name),
                d.Statuses.Select(s => new XElement(Dom + "status", new XAttribute("s", s))),
                d.Registrant == null ? null : new XElement(Dom + "registrant", d.Registrant),
                d.Contacts.Select(c => new XElement(Dom + "contact", new XAttribute("type", c.Key), c.Value)),
                new XElement(Dom + "ns", d.NameServers.Select(n => new XElement(Dom + "hostObj", n))),
                new XElement(Dom + "clID", d.Sponsor),
                new XElement(Dom + "crDate", Date(d.Created)),
                new XElement(Dom + "exDate", Date(d.Expires)),
                authorized ? new XElement(Dom + "authInfo", new XElement(Dom + "pw", d.AuthInfo)) : null);
        }

        private XElement UpdateDomain(Domain d, XElement update, string user)
        {
            var denied = Sponsored(d, user);
            if (denied != null)
            {
                return denied;
            }
            var add = update.Element(Dom + "add");
            var rem = update.Element(Dom + "rem");
            var contacts = add?.Elements(Dom + "contact").Select(c => c.Value).Concat(update.Descendants(Dom + "registrant").Select(r => r.Value));
            var missing = contacts?.FirstOrDefault(id => !_contacts.ContainsKey(id));
            if (missing != null)
            {
                return Result(2303, "Object does not exist: contact " + missing);
            }
            if (d.Statuses.Contains("clientUpdateProhibited") && rem?.Elements(Dom + "status").Any(s => (string)s.Attribute("s") == "clientUpdateProhibited") != true)
            {
                return Result(2304, "Object status prohibits operation");
            }
            foreach (var ns in rem?.Descendants(Dom + "hostObj") ?? Enumerable.Empty<XElement>()) d.NameServers.RemoveAll(n => string.Equals(n, ns.Value, StringComparison.OrdinalIgnoreCase));
            foreach (var ns in add?.Descendants(Dom + "hostObj") ?? Enumerable.Empty<XElement>()) d.NameServers.Add(ns.Value);
            foreach (var c in rem?.Elements(Dom + "contact") ?? Enumerable.Empty<XElement>()) d.Contacts.Remove((string)c.Attribute("type"));
            foreach (var c in add?.Elements(Dom + "contact") ?? Enumerable.Empty<XElement>()) d.Contacts[(string)c.Attribute("type")] = c.Value;
            foreach (var s in rem?.Elements(Dom + "status") ?? Enumerable.Empty<XElement>()) d.Statuses.Remove((string)s.Attribute("s"));
            foreach (var s in add?.Elements(Dom + "status") ?? Enumerable.Empty<XElement>()) d.Statuses.Add((string)s.Attribute("s"));
            var chg = update.Element(Dom + "chg");
            d.Registrant = (string)chg?.Element(Dom + "registrant") ?? d.Registrant;
            d.AuthInfo = (string)chg?.Descendants(Dom + "pw").FirstOrDefault() ?? d.AuthInfo;
            return Result(1000, "Command completed successfully");
        }

        private static XElement RenewDomain(Domain d, XElement renew, string user)
        {
            var period = (int?)renew.Element(Dom + "period") ?? 1;
            if (Sponsored(d, user) is XElement denied)
            {
                return denied;
            }
            if ((string)renew.Element(Dom + "curExpDate") != Date(d.Expires).Substring(0, 10))
            {
                return Result(2004, "Parameter value range error: curExpDate");
            }
            if (period < 1 || d.Expires.AddYears(period) > DateTime.UtcNow.AddYears(10))
            {
                return Result(2004, "Parameter value range error: period");
            }
            d.Expires = d.Expires.AddYears(period);
            return Result(1000, "Command completed successfully", new XElement(Dom + "renData",
                new XElement(Dom + "name", d.Name), new XElement(Dom + "exDate", Date(d.Expires))));
        }

        /// <summary>
        /// Only op="request" is handled; query, approve, reject and cancel, which EPP defines for a
        /// transfer, give 2101 here.
        /// </summary>
        private static XElement TransferDomain(Domain d, XElement transfer, string user)
        {
            if ((string)transfer.Parent.Attribute("op") != "request")
            {
                return Result(2101, "Unimplemented option");
            }
            if (d.Sponsor == user)
            {
                return Result(2106, "Object is not eligible for transfer");
            }
            if ((string)transfer.Descendants(Dom + "pw").FirstOrDefault() != d.AuthInfo)
            {
                return Result(2202, "Invalid authorization information");
            }
            if (d.Statuses.Contains("clientTransferProhibited"))
            {
                return Result(2304, "Object status prohibits operation");
            }
            // The losing registrar does not answer here: the transfer completes at once.
            d.Sponsor = user;
            d.Expires = d.Expires.AddYears((int?)transfer.Element(Dom + "period") ?? 1);
            return Result(1000, "Command completed successfully", new XElement(Dom + "trnData",
                new XElement(Dom + "name", d.Name), new XElement(Dom + "trStatus", "serverApproved"), new XElement(Dom + "exDate", Date(d.Expires))));
        }

        private XElement CreateContact(XElement create, string user)
        {
            var id = (string)create.Element(Con + "id");
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty((string)create.Element(Con + "email")) || string.IsNullOrEmpty((string)create.Element(Con + "postalInfo")?.Element(Con + "name")))
            {
                return Result(2003, "Required parameter missing");
            }
            if (_contacts.ContainsKey(id))
            {
                return Result(2302, "Object exists");
            }
            _contacts[id] = new XElement(Con + "contact", create.Elements().Where(e => e.Name != Con + "authInfo"), new XElement(Con + "clID", user),
                new XElement(Con + "crDate", Date(DateTime.UtcNow)));
            return Result(1000, "Command completed successfully", new XElement(Con + "creData", new XElement(Con + "id", id), new XElement(Con + "crDate", Date(DateTime.UtcNow))));
        }

        private static XElement UpdateContact(XElement contact, XElement update)
        {
            foreach (var field in update.Element(Con + "chg")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                contact.Element(field.Name)?.Remove();
                contact.Add(new XElement(field));
            }
            return Result(1000, "Command completed successfully");
        }

        private XElement DeleteContact(XElement contact)
        {
            var id = (string)contact.Element(Con + "id");
            if (_domains.Values.Any(d => d.Registrant == id || d.Contacts.ContainsValue(id)))
            {
                return Result(2305, "Object association prohibits operation");
            }
            _contacts.Remove(id);
            return Result(1000, "Command completed successfully");
        }

        private XElement WithDomain(XElement mapping, Func<Domain, XElement> work)
        {
            return _domains.TryGetValue((string)mapping.Element(Dom + "name") ?? "", out var domain) ? work(domain) : Result(2303, "Object does not exist");
        }

        private XElement WithContact(XElement mapping, Func<XElement, XElement> work)
        {
            return _contacts.TryGetValue((string)mapping.Element(Con + "id") ?? "", out var contact) ? work(contact) : Result(2303, "Object does not exist");
        }

        private static XElement Sponsored(Domain d, string user)
        {
            return d.Sponsor == user ? null : Result(2201, "Authorization error");
        }

        private static XElement Result(int code, string message, XElement data = null)
        {
            return new XElement(Epp + "response",
                new XElement(Epp + "result", new XAttribute("code", code), new XElement(Epp + "msg", message)),
                data == null ? null : new XElement(Epp + "resData", data));
        }

        private static string Date(DateTime date)
        {
            return date.ToString("yyyy-MM-ddTHH:mm:ss.0Z");
        }
    }
}
