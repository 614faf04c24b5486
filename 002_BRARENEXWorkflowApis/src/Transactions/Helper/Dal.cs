using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The lookups that the voice policy transaction names as stored procedures: each reads, for the
    /// server role given as its one argument, what the role's Skype for Business server holds
    /// (through SkypeServerCommunication).
    /// </summary>
    public static class Dal
    {
        public static VoicePolicyListDto spGetAllSkypeVoicePolicies(List<object> args)
        {
            var output = new VoicePolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.VoicePolicy = AutoMapper.Mapper.Map<List<VoicePolicyDto>>(
                SkypeServerCommunication.Call(new EndpointsTransaction(), Convert.ToInt32(args[0]), (skype, settings) => skype.GetAllVoicePolicies(settings)).Policies));
        }

        public static PstnUsageListDto spGetAllSkypeUsages(List<object> args)
        {
            var output = new PstnUsageListDto();
            return SkypeServerCommunication.Read(output, () => output.PstnUsage =
                SkypeServerCommunication.Call(new EndpointsTransaction(), Convert.ToInt32(args[0]), (skype, settings) => skype.GetPstnUsage(settings)).PstnUsages);
        }
    }
}
