namespace BRARENEX.Web.Models.IPAM
{
    // The IP address management models that the virtualization models name (IpAddressModel.cs,
    // VmIpAddressesModel.cs); nothing reads a member of them.

    /// <summary>An IP address of the IP address pages.</summary>
    public class IpAddressModel
    {
    }

    /// <summary>The addresses assigned to a virtual machine.</summary>
    public class AssignVmIpAddressesModel
    {
    }
}
