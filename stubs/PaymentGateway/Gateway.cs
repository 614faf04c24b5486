// The payment gateways' stand-in. A payment gateway is an outside billing service that takes the
// customer's money and then calls the panel back; none can be reached here. This plain stand-in
// takes its place inside the API: it records each payment it is asked for and answers that the
// payment is not paid (no money is ever taken). Only a test's own call (Confirm) marks a recorded
// payment paid; it returns the signed callback data the gateway would send, which the API's
// callback route checks with ValidateSignature.
using System;
using System.Collections.Concurrent;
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
