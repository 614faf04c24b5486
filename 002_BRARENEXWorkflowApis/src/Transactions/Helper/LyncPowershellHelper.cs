using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Skype.Helpers;
using BRARENEX.Workflow.Apis.Transactions.Endpoints.Helpers.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Workflow.Apis.Transactions.Endpoints.Helpers
{
    public enum EndpointTypes
    {
        SkypeServerRole
    }

    /// <summary>The server that holds a role, as the PowerShell-style Skype transactions read it.</summary>
    public static class EndpointsHelper
    {
        public static SkypeServerConfiguration GetServerDetails(EndpointTypes endpointType, int serverRoleId) =>
            new SkypeServerConfiguration { ServerFQDN = OrganizationDirectory.ServerIp(serverRoleId), VersionBase = "2015" };
    }

    /// <summary>
    /// The Skype server's management shell: each named command runs as the same operation on the
    /// server's agent (ISkypeEndpoint); its answer is the output's first item, a refusal its error.
    /// </summary>
    public static class LyncPowershellHelper
    {
        public static ISkypePowershellClient GetSkypeClient(string serverFqdn, string versionBase) => new SkypePowershellClient(serverFqdn);

        private class SkypePowershellClient : ISkypePowershellClient
        {
            private readonly string _serverFqdn;
            private readonly PowershellOutput _output = new PowershellOutput();

            public SkypePowershellClient(string serverFqdn)
            {
                _serverFqdn = serverFqdn;
            }

            private static readonly Dictionary<string, Func<ISkypeEndpoint, SkypeServerSettingsPDto, JObject, object>> Commands = new Dictionary<string, Func<ISkypeEndpoint, SkypeServerSettingsPDto, JObject, object>>
            {
                ["AddMeetingConfiguration"] = (skype, settings, input) => skype.AddMeetingConfiguration(settings, input.ToObject<MeetingConfigurationPDto>()),
                ["UpdateMeetingConfiguration"] = (skype, settings, input) => skype.UpdateMeetingConfiguration(settings, input.ToObject<MeetingConfigurationPDto>()),
                ["ListMeetingConfiguration"] = (skype, settings, input) => skype.GetMeetingConfigurations(settings).Policies,
                ["RemoveMeetingConfiguration"] = (skype, settings, input) => skype.RemoveMeetingConfiguration(settings, (string)input["Name"]),
                ["AddMobilityPolicy"] = (skype, settings, input) => skype.AddMobilityPolicy(settings, input.ToObject<MobilityPolicyPDto>()),
                ["UpdateMobilityPolicy"] = (skype, settings, input) => skype.UpdateMobiltyPolicy(settings, input.ToObject<MobilityPolicyPDto>()),
                ["ListMobilityPolicies"] = (skype, settings, input) => skype.GetAllMobilityPolicies(settings).Policies,
                ["RemoveMobilityPolicy"] = (skype, settings, input) => skype.RemoveMobilityPolicy(settings, (string)input["Name"]),
            };

            /// <summary>
            /// The arguments are either one quoted JSON object or Key:"value" pairs; Identity names
            /// the object that a change or removal is about.
            /// </summary>
            public PowershellOutput ExecutePowershell(string command, string arguments = null)
            {
                var text = (arguments ?? "").Trim();
                JObject input;
                if (text.StartsWith("\"{"))
                {
                    input = JObject.Parse(text.Substring(1, text.Length - 2));
                }
                else
                {
                    input = new JObject();
                    foreach (Match pair in Regex.Matches(text, "(\\w+):\"([^\"]*)\""))
                    {
                        input[pair.Groups[1].Value] = pair.Groups[2].Value;
                    }
                }
                if (input["Name"] == null && input["Identity"] != null)
                {
                    input["Name"] = input["Identity"];
                }
                try
                {
                    using (var skype = new EndpointsTransaction().GetSkypeEndpoint(_serverFqdn))
                    {
                        var answer = Commands[command](skype, new SkypeServerSettingsPDto { SkypeFqdn = _serverFqdn }, input);
                        if (answer is StatusPDto status && !status.IsSucceed)
                        {
                            _output.Errors.AddRange(status.Errors ?? new List<string> { command + " failed" });
                        }
                        _output.Add(answer);
                    }
                }
                catch (Exception ex)
                {
                    _output.Errors.Add(ex.Message);
                }
                return _output;
            }

            public bool HasErrors() => _output.Errors.Any();
        }
    }
}

namespace BRARENEX.Workflow.Apis.Transactions.Endpoints.Helpers.Interfaces
{
    public interface ISkypePowershellClient
    {
        PowershellOutput ExecutePowershell(string command, string arguments = null);

        bool HasErrors();
    }

    /// <summary>What a command answered (its first item) and the errors it gave.</summary>
    public class PowershellOutput : List<object>
    {
        public List<string> Errors { get; } = new List<string>();

        public string ListErrorsToString() => string.Join("; ", Errors);
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.Helpers
{
    /// <summary>The address of a Skype server role's server and how its shell is reached.</summary>
    public class SkypeServerConfiguration
    {
        public string ServerFQDN { get; set; }
        public string VersionBase { get; set; }

        /// <summary>A command starts with no parameters of an earlier one (each client keeps its own).</summary>
        public void ResetPowerShellParameters()
        {
        }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Shared.Helpers
{
    /// <summary>An object read as another type with the same member names (through its JSON).</summary>
    public static class CastExtensions
    {
        public static T CastTo<T>(this object value) => JToken.FromObject(value).ToObject<T>();

        public static List<T> CastToListOf<T>(this object value) => value == null ? new List<T>() : JToken.FromObject(value).ToObject<List<T>>();

        /// <summary>The members of source that target lacks (null or zero) are copied over.</summary>
        public static T PopulateBaseData<T>(this T target, object source)
        {
            var merged = JObject.FromObject(source);
            merged.Merge(JObject.FromObject(target), new JsonMergeSettings { MergeNullValueHandling = MergeNullValueHandling.Ignore });
            return merged.ToObject<T>();
        }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.Helpers
{
    /// <summary>The mobility policy input the shell's mobility commands take (as JSON).</summary>
    public class SkypeMobilityPolicyDto
    {
        public string Name { get; set; }
        public bool EnableIPAudioVideo { get; set; }
        public SkypeServerSettingsPDto ServerSettings { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Exceptions
{
    using BRARENEX.Common.Helpers;

    /// <summary>A failure of a step on a managed server, with its error code.</summary>
    public class GeneralException : Exception
    {
        public ErrorCodes ErrorCode { get; }

        public GeneralException(string message, ErrorCodes errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
