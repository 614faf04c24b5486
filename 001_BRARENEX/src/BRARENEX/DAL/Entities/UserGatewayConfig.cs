/*
 * Stores one value that a given owner has set for a gateway configuration variable, linked by
 * GatewayConfigVariableId. Properties pass straight through to private fields, and MapData ignores
 * its row.
 */
using System.Data;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    public class UserGatewayConfig : BusinessBaseObject
    {
        #region Private Fields
        private int _UserGatewayConfigId;
        private int _GatewayConfigVariableId;
        /// <summary>
        /// The value is held as a string whatever the variable's kind, so callers convert it
        /// themselves.
        /// </summary>
        private string _VariableValue;
        private int _OwnerId;
        #endregion

        #region Public Properties
        public int UserGatewayConfigId {
        get { return _UserGatewayConfigId; }
        set { _UserGatewayConfigId = value; }
        }

        public int GatewayConfigVariableId {
        get { return _GatewayConfigVariableId; }
        set { _GatewayConfigVariableId = value; }
        }

        public string VariableValue {
        get { return _VariableValue; }
        set { _VariableValue = value; }
        }

        public int OwnerId {
        get { return _OwnerId; }
        set { _OwnerId = value; }
        }
        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Always returns true and leaves the fields as they were.
        /// </summary>
        public override bool MapData(DataRow row)
        {
            return true;
        }
        #endregion
    }
}
