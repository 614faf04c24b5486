/*
 * Describes a profile settings template: its id and name, the API user, the organizations it
 * covers, and its applied flags. Organizations appear both as one OrganizationId and as an
 * OrganizationIds string, with IsAppliedToAllOrganizations beside them, and nothing in the class
 * keeps these consistent. Every property is a plain pass-through, and MapData reads no row data.
 */
using System.Data;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    public class UserProfileSettings : BusinessBaseObject
    {
        #region Private Fields
        private int _TemplateId;
        private string _Name;
        private bool _IsAppliedToAllOrganizations;
        private int _ApiUserId;
        /// <summary>
        /// Several ids are held in a single string, which this class does not parse.
        /// </summary>
        private string _OrganizationIds;
        private int _OrganizationId;
        private string _Flag;
        /// <summary>
        /// Another list-like value held as one string and not parsed here.
        /// </summary>
        private string _ProfileDefaultsPrpertiesList;
        private bool _IsApplied;
        #endregion

        #region Public Properties
        public int TemplateId {
        get { return _TemplateId; }
        set { _TemplateId = value; }
        }

        public string Name {
        get { return _Name; }
        set { _Name = value; }
        }

        public bool IsAppliedToAllOrganizations {
        get { return _IsAppliedToAllOrganizations; }
        set { _IsAppliedToAllOrganizations = value; }
        }

        public int ApiUserId {
        get { return _ApiUserId; }
        set { _ApiUserId = value; }
        }

        public string OrganizationIds {
        get { return _OrganizationIds; }
        set { _OrganizationIds = value; }
        }

        public int OrganizationId {
        get { return _OrganizationId; }
        set { _OrganizationId = value; }
        }

        public string Flag {
        get { return _Flag; }
        set { _Flag = value; }
        }

        public string ProfileDefaultsPrpertiesList {
        get { return _ProfileDefaultsPrpertiesList; }
        set { _ProfileDefaultsPrpertiesList = value; }
        }

        public bool IsApplied {
        get { return _IsApplied; }
        set { _IsApplied = value; }
        }
        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Returns true for any row, so mapping never reports failure from this class.
        /// </summary>
        public override bool MapData(DataRow row)
        {
            return true;
        }
        #endregion
    }
}
