// The agents' stand-in (see Program.cs): the Hyper-V agent. Virtual machines by name, each with its
// settings, power state and snapshots (a snapshot keeps the settings and state it was taken in).
// State is in memory; no machine really runs.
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
            machine.Settings.AdminPassword = null;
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
            machine.Settings.State = state;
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
            machine.Settings = Copy(Snapshot(machine, virtualMachinePDto.SnapshotGuid).Value);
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

        /// <summary>The guest's administrator password is set; the stand-in keeps no password to show.</summary>
        public StatusPDto ChangePassword(VirtualMachinePDto virtualMachinePDto)
        {
            Find(virtualMachinePDto);
            return string.IsNullOrEmpty(virtualMachinePDto.AdminPassword) ? Program.Failed("No password given") : Program.Succeeded();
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
    }
}
