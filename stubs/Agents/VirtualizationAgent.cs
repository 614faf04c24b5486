// The agents' stand-in (see Program.cs): the Hyper-V agent. Virtual machines by name, each with its
// settings, power state and snapshots (a snapshot keeps the settings and state it was taken in),
// its administrator password, the time it ran (its resource metering), its console token and the failover cluster node it is on. The host's switches and data stores are
// the network adapters and volumes of the machine the stand-in runs on. State is in memory; no machine really runs.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.VirtualizationServer;

namespace Agents
{
    public class VirtualizationAgent
    {
        class Machine
        {
            public VirtualMachinePDto Settings;
            public readonly List<KeyValuePair<VirtualMachineSnapshot, VirtualMachinePDto>> Snapshots = new List<KeyValuePair<VirtualMachineSnapshot, VirtualMachinePDto>>();
            public readonly DateTime MeteredSince = DateTime.UtcNow;
            public TimeSpan Ran;
            public DateTime StateSince = DateTime.UtcNow;
            public string ConsoleToken;
            public string Node;

            /// <summary>The time it has run so far, the current run included.</summary>
            public TimeSpan Running(DateTime now) => Ran + (Settings.State == VirtualMachineState.Started ? now - StateSince : TimeSpan.Zero);

            /// <summary>Changes the machine (its state among others), counting the run that ends; a console token ends with the run.</summary>
            public void Change(Action change)
            {
                var now = DateTime.UtcNow;
                Ran = Running(now);
                StateSince = now;
                change();
                if (Settings.State != VirtualMachineState.Started)
                    ConsoleToken = null;
            }
        }

        readonly Dictionary<string, Machine> _machines = Names.Map<Machine>();

        Machine Find(VirtualMachinePDto vm) =>
            _machines.TryGetValue(vm.VirtualMachineName ?? "", out var machine) ? machine : throw new InvalidOperationException("Virtual machine " + vm.VirtualMachineName + " does not exist");

        static VirtualMachinePDto Copy(VirtualMachinePDto vm) => (VirtualMachinePDto)vm.GetType().GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(vm, null);

        static VirtualMachineOperationsStatusPDto Status(Machine machine) =>
            new VirtualMachineOperationsStatusPDto { IsSucceed = true, Errors = new List<string>(), VirtualMachineGuid = machine.Settings.VirtualMachineGuid, State = machine.Settings.State };

        public StatusPDto CheckConnection(VirtualizationServerPDto serverPDto) => Program.Succeeded();

        /// <summary>A failover cluster is signed into with its administrator's name and password; either missing is refused.</summary>
        public StatusPDto CheckFailoverConnectivity(ServiceDetailDto cluster) =>
            string.IsNullOrEmpty(cluster?.UserName) || string.IsNullOrEmpty(cluster.Password) ? Program.Failed("The cluster's administrator and password are needed to sign in") : Program.Succeeded();

        /// <summary>Creates the machine from its template, switched off; a name in use is refused.</summary>
        public VirtualMachineOperationsStatusPDto CreateVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            if (_machines.ContainsKey(virtualMachinePDto.VirtualMachineName ?? ""))
                throw new InvalidOperationException("Virtual machine " + virtualMachinePDto.VirtualMachineName + " already exists");
            var machine = new Machine { Settings = Copy(virtualMachinePDto) };
            machine.Settings.VirtualMachineGuid = Guid.NewGuid().ToString();
            machine.Settings.State = VirtualMachineState.Off;
            _machines[virtualMachinePDto.VirtualMachineName] = machine;
            return Status(machine);
        }

        public VirtualMachineOperationsStatusPDto DeleteVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto);
            _machines.Remove(machine.Settings.VirtualMachineName);
            return Status(machine);
        }

        public VirtualMachineListPDto ListVirtualMachines(VirtualizationServerPDto serverPDto) =>
            new VirtualMachineListPDto { VirtualMachines = _machines.Values.Select(m => m.Settings).ToList() };

        VirtualMachineOperationsStatusPDto Power(VirtualMachinePDto vm, VirtualMachineState state, params VirtualMachineState[] from)
        {
            var machine = Find(vm);
            if (!from.Contains(machine.Settings.State))
                throw new InvalidOperationException("Virtual machine " + vm.VirtualMachineName + " is " + machine.Settings.State);
            machine.Change(() => machine.Settings.State = state);
            return Status(machine);
        }

        public VirtualMachineOperationsStatusPDto StartVirtualMachine(VirtualMachinePDto virtualMachinePDto) =>
            Power(virtualMachinePDto, VirtualMachineState.Started, VirtualMachineState.Off, VirtualMachineState.Saved);

        public VirtualMachineOperationsStatusPDto ShutDownVirtualMachine(VirtualMachinePDto virtualMachinePDto) =>
            Power(virtualMachinePDto, VirtualMachineState.Off, VirtualMachineState.Started);

        public VirtualMachineOperationsStatusPDto PowerOffVirtualMachine(VirtualMachinePDto virtualMachinePDto) =>
            Power(virtualMachinePDto, VirtualMachineState.Off, VirtualMachineState.Started, VirtualMachineState.Paused);

        public VirtualMachineOperationsStatusPDto RestartVirtualMachine(VirtualMachinePDto virtualMachinePDto) =>
            Power(virtualMachinePDto, VirtualMachineState.Started, VirtualMachineState.Started);

        public VirtualMachineOperationsStatusPDto PauseVirtualMachine(VirtualMachinePDto virtualMachinePDto) =>
            Power(virtualMachinePDto, VirtualMachineState.Paused, VirtualMachineState.Started);

        public VirtualMachineOperationsStatusPDto ResumeVirtualMachine(VirtualMachinePDto virtualMachinePDto) =>
            Power(virtualMachinePDto, VirtualMachineState.Started, VirtualMachineState.Paused);

        public VirtualMachineState GetVirtualMachineCurrentState(VirtualMachinePDto virtualMachinePDto) => Find(virtualMachinePDto).Settings.State;

        public VirtualMachinePDto GetVMSettings(VirtualMachinePDto virtualMachinePDto) => Find(virtualMachinePDto).Settings;

        /// <summary>Keeps the machine's settings and state under a new snapshot id.</summary>
        public VirtualMachineSnapshot CreateVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto);
            var snapshot = new VirtualMachineSnapshot { SnapshotGuid = Guid.NewGuid().ToString(), SnapshotName = virtualMachinePDto.SnapshotName, CreatedTime = DateTime.UtcNow };
            machine.Snapshots.Add(new KeyValuePair<VirtualMachineSnapshot, VirtualMachinePDto>(snapshot, Copy(machine.Settings)));
            return snapshot;
        }

        KeyValuePair<VirtualMachineSnapshot, VirtualMachinePDto> Snapshot(Machine machine, string guid)
        {
            var found = machine.Snapshots.FirstOrDefault(s => s.Key.SnapshotGuid == guid);
            return found.Key != null ? found : throw new InvalidOperationException("Snapshot " + guid + " does not exist");
        }

        /// <summary>Puts the machine back into the settings and state of the snapshot.</summary>
        public VirtualMachineOperationsStatusPDto ApplyVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto);
            var settings = Copy(Snapshot(machine, virtualMachinePDto.SnapshotGuid).Value);
            machine.Change(() => machine.Settings = settings);
            return Status(machine);
        }

        public StatusPDto DeleteVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto);
            machine.Snapshots.Remove(Snapshot(machine, virtualMachinePDto.SnapshotGuid));
            return Program.Succeeded();
        }

        public VirtualMachineSnapshotsListPDto ListVirtualMachineSnapshots(VirtualMachinePDto virtualMachinePDto) =>
            new VirtualMachineSnapshotsListPDto { Snapshots = Find(virtualMachinePDto).Snapshots.Select(s => s.Key).ToList() };

        /// <summary>The guest's administrator password is set; the machine's settings keep it (from its creation on).</summary>
        public StatusPDto ChangePassword(VirtualMachinePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto);
            if (string.IsNullOrEmpty(virtualMachinePDto.AdminPassword))
                return Program.Failed("No password given");
            machine.Settings.AdminPassword = virtualMachinePDto.AdminPassword;
            return Program.Succeeded();
        }

        /// <summary>Gives the machine the processors, memory and disk it is sent; a machine without one of them is refused.</summary>
        public VirtualMachineOperationsStatusPDto UpdateVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto);
            if (virtualMachinePDto.Cores < 1 || virtualMachinePDto.Ram < 1 || virtualMachinePDto.HardDisk < 1)
                throw new InvalidOperationException("A virtual machine needs at least one core, some memory and a disk");
            machine.Settings.Cores = virtualMachinePDto.Cores;
            machine.Settings.Ram = virtualMachinePDto.Ram;
            machine.Settings.HardDisk = virtualMachinePDto.HardDisk;
            return Status(machine);
        }

        public StatusPDto SetVLanId(VirtualMachinePDto virtualMachinePDto)
        {
            Find(virtualMachinePDto).Settings.VLanId = virtualMachinePDto.VLanId;
            return Program.Succeeded();
        }

        /// <summary>The host's external switches: one on each network adapter of this machine.</summary>
        public VirtualSwitchListPDto ListVirtualSwitches(VirtualizationServerPDto serverPDto) =>
            new VirtualSwitchListPDto { VirtualSwitches = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback).Select(n => n.Name).ToList() };

        /// <summary>The host's data stores: the fixed volumes of this machine that are ready, by root path.</summary>
        public DataStoreListPDto ListDataStores(VirtualizationServerPDto serverPDto) =>
            new DataStoreListPDto { DataStores = System.IO.DriveInfo.GetDrives().Where(d => d.DriveType == System.IO.DriveType.Fixed && d.IsReady).Select(d => d.RootDirectory.FullName).ToList() };

        /// <summary>The machine's screen at the size asked for, as a bitmap: dark while it is off, the console's blue while it runs.</summary>
        public VirtualMachineThumbnailPDto GetVmThumbnailImage(VirtualMachineThumbnailInputPDto thumbnailDto)
        {
            var machine = Find(thumbnailDto.VirtualMachine);
            int width = thumbnailDto.Width, height = thumbnailDto.Height;
            if (width < 1 || height < 1)
                throw new InvalidOperationException("A thumbnail needs a width and a height of at least one pixel");
            var colour = machine.Settings.State == VirtualMachineState.Started ? new byte[] { 0x80, 0x30, 0x00 } : new byte[] { 0x00, 0x00, 0x00 };
            int stride = (width * 3 + 3) / 4 * 4, size = 54 + stride * height;
            var image = new byte[size];
            var header = new System.IO.BinaryWriter(new System.IO.MemoryStream(image));
            header.Write((byte)'B'); header.Write((byte)'M'); header.Write(size); header.Write(0); header.Write(54);
            header.Write(40); header.Write(width); header.Write(height); header.Write((short)1); header.Write((short)24);
            for (var y = 0; y < height; y++)
                for (var x = 0; x < width; x++)
                    Array.Copy(colour, 0, image, 54 + y * stride + x * 3, 3);
            return new VirtualMachineThumbnailPDto { Image = image };
        }

        /// <summary>A token of the running machine's web console, the same until the machine stops; a machine not running has no console.</summary>
        public VmWebConsoleTokenPDto GetVmWebConsoleToken(VirtualMachinePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto);
            if (machine.Settings.State != VirtualMachineState.Started)
                throw new InvalidOperationException("Virtual machine " + virtualMachinePDto.VirtualMachineName + " is " + machine.Settings.State + ": its console is shown while it runs");
            return new VmWebConsoleTokenPDto { Token = machine.ConsoleToken ?? (machine.ConsoleToken = Guid.NewGuid().ToString("N")) };
        }

        /// <summary>What the machine used since it was made: the time it ran, its memory averaged over the whole time, its disk.</summary>
        public BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO.VmResourceStatsPDto CalculateResourceMetering(VmMeteringPDto vmMeteringPDto)
        {
            var machine = Find(vmMeteringPDto.VirtualMachine);
            var now = DateTime.UtcNow;
            var duration = (now - machine.MeteredSince).TotalMinutes;
            var running = machine.Running(now).TotalMinutes;
            return new BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO.VmResourceStatsPDto
            {
                VirtualMachineName = machine.Settings.VirtualMachineName,
                MeteringDurationMinutes = duration,
                RunningMinutes = running,
                AverageRam = duration > 0 ? machine.Settings.Ram * running / duration : 0,
                TotalDisk = machine.Settings.HardDisk
            };
        }

        /// <summary>Inspects a template's virtual hard disk: its format by its file's extension (another file is refused) and the machines made from it.</summary>
        public VHDDetails GetVhdDetails(VirtualMachinePDto virtualMachinePDto)
        {
            var path = virtualMachinePDto.OsTemplateHardDiskPath ?? "";
            var extension = path.Substring(path.LastIndexOf('.') + 1).ToUpperInvariant();
            if (path.IndexOf('.') < 0 || (extension != "VHD" && extension != "VHDX"))
                throw new InvalidOperationException(path + " is not a virtual hard disk (.vhd or .vhdx)");
            return new VHDDetails
            {
                Path = path,
                VhdFormat = extension,
                VirtualMachines = _machines.Values.Where(m => string.Equals(m.Settings.OsTemplateHardDiskPath, path, StringComparison.OrdinalIgnoreCase)).Select(m => m.Settings.VirtualMachineName).ToList()
            };
        }

        /// <summary>Moves the machine to another node of its failover cluster; the node it is on is refused.</summary>
        public VirtualMachineNodeMovePDto ChangeVmNodeManually(VirtualMachineNodeMovePDto virtualMachinePDto)
        {
            var machine = Find(virtualMachinePDto.VirtualMachine);
            if (string.IsNullOrEmpty(virtualMachinePDto.TargetNode) || string.Equals(machine.Node, virtualMachinePDto.TargetNode, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("Virtual machine " + machine.Settings.VirtualMachineName + " is already on node " + virtualMachinePDto.TargetNode);
            machine.Node = virtualMachinePDto.TargetNode;
            return virtualMachinePDto;
        }

        /// <summary>The failover cluster node the machine is on (none until it is placed on one).</summary>
        public virtualMachineOwnerPDto GetMachineOwner(VirtualMachinePDto virtualMachinePDto) => new virtualMachineOwnerPDto { OwnerNode = Find(virtualMachinePDto).Node };
    }
}
