/*
 * Carries one gateway setup for an owner: the gateway's id and name, card types, currency,
 * exchange rate, multiplier, and default and HTML flags. Each property passes straight through to
 * its private field with no checks. MapData reads nothing from the row, so every value comes from
 * code that sets the properties.
 */
using System.Data;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    public class UserGateway : BusinessBaseObject
    {
        #region Private Fields
        private int _UserGatewayId;
        private int _GatewayId;
        private string _GatewayName;
        private int _OwnerId;
        /// <summary>
        /// Nullable int, so null stays distinct from 0. IsHtml below is a separate plain bool, and
        /// nothing here keeps the two in step.
        /// </summary>
        private int? _IsHtmlBased;
        private int _CreditCardTypeId;
        private int _GatewayCurrencyId;
        /// <summary>
        /// Decimal holds rates exactly in base ten. An unset rate or multiplier stays 0.
        /// </summary>
        private decimal _ExchangeRate;
        private decimal _Multiplier;
        private bool _IsDefault;
        private bool _IsHtml;
        /// <summary>
        /// Several card type ids are kept in one string beside the single CreditCardTypeId. This
        /// class neither splits nor checks that string.
        /// </summary>
        private string _AcceptedCreditCardTypeIds;
        private string _Flag;
        #endregion

        #region Public Properties

        public int UserGatewayId {
        get { return _UserGatewayId; }
        set { _UserGatewayId = value; }
        }

        public int GatewayId {
        get { return _GatewayId; }
        set { _GatewayId = value; }
        }

        public string GatewayName {
        get { return _GatewayName; }
        set { _GatewayName = value; }
        }

        public int OwnerId {
        get { return _OwnerId; }
        set { _OwnerId = value; }
        }

        public int? IsHtmlBased {
        get { return _IsHtmlBased; }
        set { _IsHtmlBased = value; }
        }

        public int CreditCardTypeId {
        get { return _CreditCardTypeId; }
        set { _CreditCardTypeId = value; }
        }

        public int GatewayCurrencyId {
        get { return _GatewayCurrencyId; }
        set { _GatewayCurrencyId = value; }
        }

        public decimal ExchangeRate {
        get { return _ExchangeRate; }
        set { _ExchangeRate = value; }
        }

        public decimal Multiplier {
        get { return _Multiplier; }
        set { _Multiplier = value; }
        }

        public bool IsDefault {
        get { return _IsDefault; }
        set { _IsDefault = value; }
        }

        public bool IsHtml {
        get { return _IsHtml; }
        set { _IsHtml = value; }
        }

        public string AcceptedCreditCardTypeIds {
        get { return _AcceptedCreditCardTypeIds; }
        set { _AcceptedCreditCardTypeIds = value; }
        }

        public string Flag {
        get { return _Flag; }
        set { _Flag = value; }
        }

        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Returns true for any row, null included, without reading it.
        /// </summary>
        public override bool MapData(DataRow row)
        {
            return true;
        }
        #endregion
    }

}
