// The agents' stand-in (see Program.cs): the public clouds (Azure, Amazon) that the cloud agent
// commands. Machines (instances) by the id the cloud gives them, each of one account (ClientId) and
// region, with its template, size, power state and administrator's password (the one it is launched with,
// else one the cloud makes), and the snapshots taken of them (each keeps the template and size it was taken
// in). It keeps the hours each instance has run (while running, counted up to the moment asked), and the
// buckets that accounts have their usage report delivered to (a bucket is of the account that first names
// it; another account is refused): the report lists what the account's instances used. State is in memory;
// no machine really runs.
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
            public double Hours;
            public DateTime Since = DateTime.UtcNow;

            /// <summary>The status it goes to; running time is counted while it runs.</summary>
            public void Set(string status)
            {
                Hours = RunHours;
                Since = DateTime.UtcNow;
                Status = status;
            }

            public double RunHours => Status == "running" ? Hours + (DateTime.UtcNow - Since).TotalHours : Hours;
        }

        readonly Dictionary<string, Instance> _instances = Names.Map<Instance>();
        readonly Dictionary<string, KeyValuePair<string, AzureAddVmPDto>> _snapshots = Names.Map<KeyValuePair<string, AzureAddVmPDto>>();
        readonly Dictionary<string, string> _buckets = Names.Map<string>();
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
            if (string.IsNullOrEmpty(input.AdminPassword))
                input.AdminPassword = Guid.NewGuid().ToString("N").Substring(0, 12);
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
            instance.Set("running");
            return Address(input.VirtualMachineGuid, instance);
        }

        public StatusPDto StopVirtualMachine(MicrosoftAzurePDto azureSettings, AzureEditVmPDto input)
        {
            var instance = Find(azureSettings, input.VirtualMachineGuid);
            if (instance.Status != "running")
                return Program.Failed("Instance " + input.VirtualMachineGuid + " is " + instance.Status);
            instance.Set("stopped");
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

        static AzureAddVmPDto Copy(AzureAddVmPDto details) =>
            new AzureAddVmPDto { VirtualMachineName = details.VirtualMachineName, OsTemplateName = details.OsTemplateName, InstanceSize = details.InstanceSize, AdminPassword = details.AdminPassword };

        /// <summary>Takes a snapshot of the instance's disks under a new id.</summary>
        public CloudSnapshotPDto CreateSnapshot(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string snapshotName)
        {
            var instance = Find(cloudSettings, input.VirtualMachineGuid);
            var id = "snap-" + Guid.NewGuid().ToString("N").Substring(0, 17);
            _snapshots[id] = new KeyValuePair<string, AzureAddVmPDto>(input.VirtualMachineGuid, Copy(instance.Details));
            return new CloudSnapshotPDto { SnapshotId = id, SnapshotName = snapshotName, CreatedTime = DateTime.UtcNow };
        }

        /// <summary>The instance's snapshot; one of another instance, or an unknown id, is refused.</summary>
        KeyValuePair<string, AzureAddVmPDto> Snapshot(string instanceId, string snapshotId) =>
            _snapshots.TryGetValue(snapshotId ?? "", out var snapshot) && snapshot.Key == instanceId ? snapshot : throw new InvalidOperationException("Snapshot " + snapshotId + " does not exist");

        /// <summary>Puts the instance's disks back to the snapshot: the template and size it was taken in.</summary>
        public StatusPDto ApplySnapshot(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string snapshotId)
        {
            var instance = Find(cloudSettings, input.VirtualMachineGuid);
            instance.Details = Copy(Snapshot(input.VirtualMachineGuid, snapshotId).Value);
            return Program.Succeeded();
        }

        public StatusPDto DeleteSnapshot(MicrosoftAzurePDto cloudSettings, string snapshotId)
        {
            if (!_snapshots.TryGetValue(snapshotId ?? "", out var snapshot))
                return Program.Failed("Snapshot " + snapshotId + " does not exist");
            Find(cloudSettings, snapshot.Key);
            _snapshots.Remove(snapshotId);
            return Program.Succeeded();
        }

        /// <summary>The instance administrator's password, which the cloud gives only to the holder of the private key of the instance's key pair.</summary>
        public CloudMachinePasswordPDto GetMachinePassword(MicrosoftAzurePDto cloudSettings, AzureEditVmPDto input, string privateKey)
        {
            var instance = Find(cloudSettings, input.VirtualMachineGuid);
            if (string.IsNullOrEmpty(privateKey))
                return new CloudMachinePasswordPDto { IsSucceed = false, Errors = new List<string> { "The password is given with the private key of the instance's key pair" } };
            return new CloudMachinePasswordPDto { IsSucceed = true, Errors = new List<string>(), Password = instance.Details.AdminPassword };
        }

        /// <summary>
        /// The usage report in the account's bucket: one line per instance of the account, with the hours it has
        /// run. The account signs in with its name and password; a bucket another account holds is refused.
        /// </summary>
        public List<CloudUsageRecordPDto> GetBucketUsage(MicrosoftAzurePDto cloudSettings, string bucketName)
        {
            if (string.IsNullOrEmpty(cloudSettings.ClientId) || string.IsNullOrEmpty(cloudSettings.ClientSecret))
                throw new InvalidOperationException("The account cannot sign in without its name and password");
            if (string.IsNullOrEmpty(bucketName))
                throw new InvalidOperationException("A bucket name is needed");
            if (!_buckets.TryGetValue(bucketName, out var account))
                _buckets[bucketName] = account = cloudSettings.ClientId;
            if (account != cloudSettings.ClientId)
                throw new InvalidOperationException("Access to bucket " + bucketName + " is denied");
            return _instances.Where(x => x.Value.Account == account).Select(x => new CloudUsageRecordPDto
            {
                ResourceId = x.Key,
                Region = x.Value.Region,
                InstanceSize = x.Value.Details.InstanceSize,
                UsageHours = Math.Round(x.Value.RunHours, 4)
            }).ToList();
        }
    }
}
