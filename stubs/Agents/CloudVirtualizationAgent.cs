// The agents' stand-in (see Program.cs): the public clouds (Azure, Amazon) that the cloud agent
// commands. Machines (instances) by the id the cloud gives them, each of one account (ClientId) and
// region, with its template, size and power state. State is in memory; no machine really runs.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;

namespace Agents
{
    public class CloudVirtualizationAgent
    {
        class Instance
        {
            public string Account;
            public string Region;
            public string Subscription;
            public AzureAddVmPDto Details;
            public string IpAddress;
            public string Status;
        }

        readonly Dictionary<string, Instance> _instances = Names.Map<Instance>();
        int _addresses;

        /// <summary>The instance of the account; another account's or an unknown id is refused.</summary>
        Instance Find(MicrosoftAzurePDto account, string id) =>
            _instances.TryGetValue(id ?? "", out var instance) && instance.Account == account.ClientId && instance.Region == account.Region
                ? instance : throw new InvalidOperationException("Instance " + id + " does not exist");

        static AzureMachineIpAddressPDto Address(string id, Instance instance) =>
            new AzureMachineIpAddressPDto { IsSucceed = true, Errors = new List<string>(), VirtualMachineGuid = id, IpAddress = instance.IpAddress, Status = instance.Status };

        /// <summary>Launches the instance from its image, running, with a public address of its own.</summary>
        public AzureMachineIpAddressPDto AddVirtualMachine(AzureSettingsPDto azureSettings, AzureAddVmPDto input)
        {
            if (string.IsNullOrEmpty(azureSettings.ClientId) || string.IsNullOrEmpty(input.OsTemplateName))
                throw new InvalidOperationException("An account and an image are needed");
            var id = "i-" + Guid.NewGuid().ToString("N").Substring(0, 17);
            var n = ++_addresses;
            var instance = new Instance { Account = azureSettings.ClientId, Region = azureSettings.Region, Subscription = azureSettings.SubscriptionId, Details = input, IpAddress = "198.51.100." + (n % 254 + 1), Status = "running" };
            _instances[id] = instance;
            return Address(id, instance);
        }

        public StatusPDto DeleteVirtualMachine(MicrosoftAzurePDto azureSettings, AzureDeleteVmPDto input)
        {
            Find(azureSettings, input.VirtualMachineGuid);
            _instances.Remove(input.VirtualMachineGuid);
            return Program.Succeeded();
        }

        /// <summary>Gives the instance the size it is sent; as on the cloud, only a stopped instance is resized.</summary>
        public StatusPDto EditVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            var instance = Find(azureSettings, input.VirtualMachineGuid);
            if (instance.Status != "stopped")
                return Program.Failed("Instance " + input.VirtualMachineGuid + " is " + instance.Status + "; stop it to change its size");
            instance.Details.InstanceSize = input.InstanceSize;
            return Program.Succeeded();
        }

        public AzureMachineIpAddressPDto StartVirtualMachine(AzureOsTemplatePDto tempSettings, AzureEditVmPDto input)
        {
            var instance = Find(tempSettings, input.VirtualMachineGuid);
            if (instance.Status != "stopped")
                throw new InvalidOperationException("Instance " + input.VirtualMachineGuid + " is " + instance.Status);
            instance.Status = "running";
            return Address(input.VirtualMachineGuid, instance);
        }

        public StatusPDto StopVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            var instance = Find(azureSettings, input.VirtualMachineGuid);
            if (instance.Status != "running")
                return Program.Failed("Instance " + input.VirtualMachineGuid + " is " + instance.Status);
            instance.Status = "stopped";
            return Program.Succeeded();
        }

        public StatusPDto RebootVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            var instance = Find(azureSettings, input.VirtualMachineGuid);
            return instance.Status == "running" ? Program.Succeeded() : Program.Failed("Instance " + input.VirtualMachineGuid + " is " + instance.Status);
        }

        public AzureVmStatusPDto GetVMStatus(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input) =>
            new AzureVmStatusPDto { IsSucceed = true, Errors = new List<string>(), Status = Find(azureSettings, input.VirtualMachineGuid).Status };

        /// <summary>Signs the account in (an id and a secret are needed) and answers the subscriptions and regions its instances are in.</summary>
        public MicrosoftAzureDetailsPDto GetAzureSettings(MicrosoftAzurePDto inputModel)
        {
            if (string.IsNullOrEmpty(inputModel.ClientId) || string.IsNullOrEmpty(inputModel.ClientSecret))
                throw new InvalidOperationException("The account cannot sign in without its name and password");
            var mine = _instances.Values.Where(x => x.Account == inputModel.ClientId).ToList();
            return new MicrosoftAzureDetailsPDto
            {
                Subscriptions = mine.Select(x => x.Subscription).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList(),
                Regions = mine.Select(x => x.Region).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList()
            };
        }

        /// <summary>The account's instances launched from the image, and their sizes.</summary>
        public AzureOsTemplateDetailsPDto GetOsTemplateSettings(AzureOsTemplatePDto inputModel)
        {
            var launched = _instances.Where(x => x.Value.Account == inputModel.ClientId && x.Value.Details.OsTemplateName == inputModel.OsTemplateName).ToList();
            return new AzureOsTemplateDetailsPDto { VirtualMachineGuids = launched.Select(x => x.Key).ToList(), InstanceSizes = launched.Select(x => x.Value.Details.InstanceSize).Distinct().ToList() };
        }

        /// <summary>The regions the cloud runs instances in.</summary>
        public AzureRegionsPDto ListAzureRegions(string provider) =>
            new AzureRegionsPDto { Regions = _instances.Values.Select(x => x.Region).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList() };
    }
}
