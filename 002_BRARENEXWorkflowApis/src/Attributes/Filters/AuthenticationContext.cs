using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Context
{
    /// <summary>
    /// The two parts of an <c>Authorization: Basic base64(name:password)</c> header; for the API the
    /// password part is the token that POST auth-tokens issued.
    /// </summary>
    public class BasicAuthenticationIdentity
    {
        public BasicAuthenticationIdentity(string name, string password)
        {
            Name = name;
            Password = password;
        }

        public string Name { get; }

        public string Password { get; }
    }

    /// <summary>Writes the bodies the filters send back (JSON, as the API answers).</summary>
    public class Serializer
    {
        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
