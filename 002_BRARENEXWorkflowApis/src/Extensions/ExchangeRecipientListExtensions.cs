using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;

namespace BRARENEX.Workflow.Apis.Extensions
{
    /// <summary>A recipient list read as its recipients (the Office 365 public folder routes select their addresses and count them).</summary>
    public static class ExchangeRecipientListExtensions
    {
        public static IEnumerable<TResult> Select<TResult>(this ExchangeRecipientListDto list, Func<ExchangeRecipientDto, TResult> selector) =>
            (list?.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(selector);

        public static int Count(this ExchangeRecipientListDto list) => list?.ExchangeRecipients?.Count ?? 0;
    }
}
