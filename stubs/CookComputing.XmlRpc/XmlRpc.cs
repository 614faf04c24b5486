// Stand-in for the XML-RPC client library, which no registry serves: the members that the API's
// registrar proxy (IGandi) and its callers use. A proxy of an interface sends each call as an XML-RPC
// methodCall (the method's [XmlRpcMethod] name and its arguments) by HTTP POST to its Url and returns
// the methodResponse's value converted to the method's return type; a fault is thrown. Values: string,
// int, bool, double, DateTime, null (nil), arrays, structs (XmlRpcStruct or an object's properties).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Xml.Linq;

namespace CookComputing.XmlRpc
{
    public interface IXmlRpcProxy
    {
        string Url { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method)
        {
            Method = method;
        }

        public string Method { get; }
    }

    /// <summary>An XML-RPC struct: member names to values.</summary>
    public class XmlRpcStruct : Hashtable
    {
    }

    public static class XmlRpcProxyGen
    {
        public static T Create<T>()
        {
            // The proxy is a remoting RealProxy that keeps only Url; the library's generated
            // proxies derive from XmlRpcClientProtocol and also carry settings such as Timeout,
            // Credentials and Proxy, which do not exist here.
            return (T)new Proxy(typeof(T)).GetTransparentProxy();
        }

        private class Proxy : RealProxy
        {
            private string _url;

            public Proxy(Type type) : base(type)
            {
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                var method = (MethodInfo)call.MethodBase;
                try
                {
                    object result = null;
                    if (method.Name == "get_Url")
                    {
                        result = _url;
                    }
                    else if (method.Name == "set_Url")
                    {
                        _url = (string)call.Args[0];
                    }
                    else
                    {
                        var name = method.GetCustomAttribute<XmlRpcMethodAttribute>()?.Method ?? method.Name;
                        result = XmlRpcSerializer.FromValue(Send(name, call.Args), method.ReturnType);
                    }
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }

            private XElement Send(string methodName, object[] args)
            {
                var request = new XDocument(new XElement("methodCall", new XElement("methodName", methodName),
                    new XElement("params", args.Select(a => new XElement("param", XmlRpcSerializer.ToValue(a))))));
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "text/xml";
                    var response = XDocument.Parse(client.UploadString(_url, request.ToString()));
                    var fault = response.Root.Element("fault");
                    if (fault != null)
                    {
                        var details = (XmlRpcStruct)XmlRpcSerializer.FromValue(fault.Element("value"), typeof(XmlRpcStruct));
                        // A fault becomes an InvalidOperationException with the code and text in
                        // its message, unlike the library, which throws XmlRpcFaultException with
                        // FaultCode and FaultString properties.
                        throw new InvalidOperationException("XML-RPC fault " + details["faultCode"] + ": " + details["faultString"]);
                    }
                    return response.Root.Element("params").Element("param").Element("value");
                }
            }
        }
    }

    /// <summary>Writes and reads XML-RPC value elements.</summary>
    public static class XmlRpcSerializer
    {
        private const string DateFormat = "yyyyMMdd'T'HH:mm:ss";

        public static XElement ToValue(object value)
        {
            XElement inner;
            switch (value)
            {
                case null: inner = new XElement("nil"); break;
                case string s: inner = new XElement("string", s); break;
                case int i: inner = new XElement("i4", i); break;
                case bool b: inner = new XElement("boolean", b ? 1 : 0); break;
                case double d: inner = new XElement("double", d.ToString(CultureInfo.InvariantCulture)); break;
                case DateTime t: inner = new XElement("dateTime.iso8601", t.ToString(DateFormat, CultureInfo.InvariantCulture)); break;
                case IDictionary map:
                    inner = new XElement("struct", map.Keys.Cast<object>().Select(k => new XElement("member", new XElement("name", k), ToValue(map[k]))));
                    break;
                case IEnumerable list: inner = new XElement("array", new XElement("data", list.Cast<object>().Select(ToValue))); break;
                default:
                    inner = new XElement("struct", value.GetType().GetProperties().Select(p => new XElement("member", new XElement("name", p.Name), ToValue(p.GetValue(value)))));
                    break;
            }
            return new XElement("value", inner);
        }

        public static object FromValue(XElement value, Type type)
        {
            return Convert(Read(value), type);
        }

        private static object Read(XElement value)
        {
            var inner = value.Elements().FirstOrDefault();
            if (inner == null)
            {
                return value.Value;
            }
            switch (inner.Name.LocalName)
            {
                case "nil": return null;
                case "i4":
                case "int": return int.Parse(inner.Value, CultureInfo.InvariantCulture);
                case "boolean": return inner.Value.Trim() == "1";
                case "double": return double.Parse(inner.Value, CultureInfo.InvariantCulture);
                case "dateTime.iso8601": return DateTime.ParseExact(inner.Value, DateFormat, CultureInfo.InvariantCulture);
                case "array": return inner.Element("data").Elements("value").Select(Read).ToArray();
                case "struct":
                    var map = new XmlRpcStruct();
                    foreach (var member in inner.Elements("member"))
                    {
                        map[member.Element("name").Value] = Read(member.Element("value"));
                    }
                    return map;
                // Types not matched above, base64 among them, come back as their raw text, whereas
                // the library decodes base64 into a byte array.
                default: return inner.Value;
            }
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type == typeof(void))
            {
                return null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsArray && value is object[] items)
            {
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (var i = 0; i < items.Length; i++)
                {
                    array.SetValue(Convert(items[i], type.GetElementType()), i);
                }
                return array;
            }
            if (value is XmlRpcStruct map)
            {
                var result = Activator.CreateInstance(type);
                foreach (var property in type.GetProperties().Where(p => p.CanWrite && map.ContainsKey(p.Name)))
                {
                    property.SetValue(result, Convert(map[property.Name], property.PropertyType));
                }
                return result;
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
