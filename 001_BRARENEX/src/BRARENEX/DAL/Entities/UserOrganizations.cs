/*
 * Links a user to an organization and carries the organization's system name, display name and
 * SubOU. Apart from Id, which is an auto-property, each property wraps a private field. MapData
 * leaves all of them untouched.
 */
using System.Data;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    public class UserOrganizations : BusinessBaseObject
    {
        #region Private Fields
        private int _UserId;
        private int _OrganizationId;
        private string _SystemName;
        private string _DisplayName;
        private string _SubOU;
        #endregion

        #region Public Properties
        /// <summary>
        /// Unlike the other members, Id has no explicit backing field here, and it defaults to 0.
        /// </summary>
        public int Id { get; set; }

        public int UserId {
        get { return _UserId; }
        set { _UserId = value; }
        }

        public int OrganizationId {
        get { return _OrganizationId; }
        set { _OrganizationId = value; }
        }

        public string SystemName {
        get { return _SystemName; }
        set { _SystemName = value; }
        }

        public string DisplayName {
        get { return _DisplayName; }
        set { _DisplayName = value; }
        }

        public string SubOU {
        get { return _SubOU; }
        set { _SubOU = value; }
        }
        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Returns true without reading the row.
        /// </summary>
        public override bool MapData(DataRow row)
        {
            return true;
        }
        #endregion
    }

}
