// The payment gateways' stand-in. A payment gateway is an outside billing service that takes the
// customer's money and then calls the panel back; none can be reached here. This plain stand-in
// takes its place inside the API: it records each payment it is asked for and answers that the
// payment is not paid (no money is ever taken). Only a test's own call (Confirm) marks a recorded
// payment paid; it returns the signed callback data the gateway would send, which the API's
// callback route checks with ValidateSignature.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace PaymentGateway
{
    public enum GatewayStatus
    {
        Unpaid,
        Paid
    }

    /// <summary>A payment asked of the gateway.</summary>
    public class GatewayRequest
    {
        public string TransactionKey { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string Description { get; set; }
    }

    /// <summary>What the gateway answers to a payment request.</summary>
    public class GatewayResponse
    {
        public string TransactionKey { get; set; }
        public GatewayStatus Status { get; set; }
        public string Message { get; set; }
    }

    /// <summary>The gateway of a channel (every channel is served by the same stand-in).</summary>
    public static class GatewayFactory
    {
        public static Gateway CreateGateway(string channel)
        {
            return new Gateway(string.IsNullOrEmpty(channel) ? "Gateway" : channel);
        }

        /// <summary>The gateway of a channel as a company has it set up (one stand-in for all).</summary>
        public static Gateway CreateGateway(string channel, int companyId)
        {
            return CreateGateway(channel);
        }
    }

    public enum GatewayCallMode
    {
        Local,
        Remote
    }

    public enum VConnectResultStatus
    {
        OK,
        Failed
    }

    /// <summary>A payment asked of the gateway in its own terms (amount in cents, the key, the times).</summary>
    public class VPOSPaymentDto
    {
        public string Amount { get; set; }
        public int CurrencyId { get; set; }
        public string TransactionKey { get; set; }
        public string RegistrationTime { get; set; }
        public string TransactionDate { get; set; }
        public string PaymentMethod { get; set; }
        public string Other { get; set; }
    }

    /// <summary>What the gateway answers to a VPOS payment: accepted, and the page the payer is sent to.</summary>
    public class VConnectResponse
    {
        public VConnectResultStatus StatusCode { get; set; }
        public RedirectionResponse RedirectionResponse { get; set; }
        public VConnectError Error { get; set; }
        public Exception Exception { get; set; }
    }

    public class RedirectionResponse
    {
        public string Url { get; set; }
        public List<RedirectionInput> Inputs { get; set; } = new List<RedirectionInput>();
    }

    public class RedirectionInput
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class VConnectError
    {
        public string ExceptionMessage { get; set; }
    }

    /// <summary>The data the gateway posts back about a payment ("key|status|signature"): its signature is checked.</summary>
    public class VPOSResponse
    {
        private readonly string _data;

        public VPOSResponse(string data)
        {
            _data = data ?? "";
            var parts = _data.Split('|');
            Data = new Dictionary<string, string>
            {
                ["vads_trans_id"] = parts[0],
                ["vads_trans_status"] = parts.Length > 1 ? parts[1] : ""
            };
        }

        public Dictionary<string, string> Data { get; }

        /// <summary>True when the gateway signed the data and holds the payment paid.</summary>
        public bool CheckSignature() => new Gateway("Gateway").ValidateSignature(_data);
    }

    public class Gateway
    {
        private static readonly ConcurrentDictionary<string, GatewayStatus> Payments = new ConcurrentDictionary<string, GatewayStatus>();
        private static readonly byte[] Secret = Guid.NewGuid().ToByteArray();

        public Gateway(string channel)
        {
            Channel = channel;
        }

        public string Channel { get; }

        /// <summary>The payer pays on the gateway's own page: a payment is answered with the page's address.</summary>
        public bool RequiresRedirection => true;

        public VPOSPaymentDto GetVPOSPaymentDto(string amount, int currencyId, string transactionKey, string registrationTime, string transactionDate, string paymentMethod)
        {
            return new VPOSPaymentDto { Amount = amount, CurrencyId = currencyId, TransactionKey = transactionKey, RegistrationTime = registrationTime, TransactionDate = transactionDate, PaymentMethod = paymentMethod };
        }

        /// <summary>Records the payment, not paid, and answers the page where the payer would pay it.</summary>
        public VConnectResponse Pay(VPOSPaymentDto payment, bool isRedirect, string returnUrl, string callMode)
        {
            decimal.TryParse(payment.Amount, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var cents);
            var response = Pay(new GatewayRequest { TransactionKey = payment.TransactionKey, Amount = cents / 100, Description = payment.Other });
            return new VConnectResponse
            {
                StatusCode = VConnectResultStatus.OK,
                RedirectionResponse = new RedirectionResponse
                {
                    Url = "gateway:" + Channel + "/pay/" + response.TransactionKey,
                    Inputs = { new RedirectionInput { Name = "vads_trans_id", Value = response.TransactionKey } }
                }
            };
        }

        /// <summary>Records the payment; it is not paid until the gateway confirms it.</summary>
        public GatewayResponse Pay(GatewayRequest request)
        {
            Payments[request.TransactionKey] = GatewayStatus.Unpaid;
            return new GatewayResponse
            {
                TransactionKey = request.TransactionKey,
                Status = GatewayStatus.Unpaid,
                Message = Channel + ": payment recorded, not paid"
            };
        }

        /// <summary>
        /// A test's own call: marks a recorded payment paid and returns the callback data the
        /// gateway sends ("key|Paid|signature"); null for a payment it was never asked for.
        /// </summary>
        public static string Confirm(string transactionKey)
        {
            if (!Payments.ContainsKey(transactionKey))
            {
                return null;
            }
            Payments[transactionKey] = GatewayStatus.Paid;
            return CallbackData(transactionKey, GatewayStatus.Paid);
        }

        /// <summary>The callback data of the payment as the gateway would send it now.</summary>
        public static string CallbackData(string transactionKey, GatewayStatus status)
        {
            return transactionKey + "|" + status + "|" + Sign(transactionKey + "|" + status);
        }

        /// <summary>
        /// True when the callback data is signed by this gateway and tells of a payment it holds as
        /// paid.
        /// </summary>
        public bool ValidateSignature(string responseData)
        {
            var parts = (responseData ?? "").Split('|');
            return parts.Length == 3
                && parts[2] == Sign(parts[0] + "|" + parts[1])
                && parts[1] == GatewayStatus.Paid.ToString()
                && Payments.TryGetValue(parts[0], out var status) && status == GatewayStatus.Paid;
        }

        private static string Sign(string text)
        {
            using (var hmac = new HMACSHA256(Secret))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
