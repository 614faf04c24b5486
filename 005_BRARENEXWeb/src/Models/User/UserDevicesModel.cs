/*
 * Models the devices a user has logged in from, as a status-bearing list of device entries.
 */
using BRARENEX.Web.Models.Shared;
using System;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.User
{
    public class UserDevicesModel : StatusModel
    {
        public IList<UserDeviceModel> UserDevices { get; set; }
    }

    /// <summary>
    /// Unlike the list wrapper, an entry has no status fields of its own.
    /// </summary>
    public class UserDeviceModel
    {
        public int UserDeviceId { get; set; }
        public int UserId { get; set; }
        public string DeviceId { get; set; }
        public DateTime LoginFrom { get; set; }
        public string DeviceName { get; set; }
    }
}
