/*
 * Holds one device record for a user as a data object derived from BusinessBaseObject. Each
 * property reads and writes its own private field. MapData ignores its row, so values arrive only
 * through the setters.
 */
using System;
using System.Data;
using BRARENEX.DAL.Core.Base;
namespace BRARENEX.DAL.Entities
{
    public class UserDevices : BusinessBaseObject
    {
        #region Private Fields
        private int _UserDeviceId;
        private int _UserId;
        /// <summary>
        /// LoginFrom is a DateTime value type, so an object never assigned one reports
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _LoginFrom;
        private string _DeviceId;
        private string _DeviceName;
        #endregion

        #region Public Properties
        public int UserDeviceId {
        get { return _UserDeviceId; }
        set { _UserDeviceId = value; }
        }

        public int UserId {
        get { return _UserId; }
        set { _UserId = value; }
        }

        public DateTime LoginFrom {
        get { return _LoginFrom; }
        set { _LoginFrom = value; }
        }

        public string DeviceId {
        get { return _DeviceId; }
        set { _DeviceId = value; }
        }

        public string DeviceName {
        get { return _DeviceName; }
        set { _DeviceName = value; }
        }
        /// <summary>Where notifications to the device go (its push subscription).</summary>
        public string SubscriptionId { get; set; }
        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Returns true whatever the row holds, null included, and copies no column into the
        /// fields.
        /// </summary>
        public override bool MapData(DataRow row)
        {
            return true;
        }
        #endregion
    }
}
