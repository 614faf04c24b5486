/*
 * Turns dated quantities into a gap-free series of buckets that ends today. The flag picks day,
 * week or month buckets; a null or unrecognised flag means daily. Each bucket is keyed by its
 * start date and holds the sum of the amounts recorded in it. A bucket with nothing recorded comes
 * out as zero, so the series always has 30, 12 or 12 points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The usage graphs that the disk and bandwidth transactions share: the sum of the recorded
    /// quantities per day (the last 30 days), per week (12 weeks) or per month (12 months).
    /// </summary>
    internal static class UsageReport
    {
        internal static List<Tuple<string, double>> Graph(string flag, IEnumerable<Tuple<DateTime, double>> usage)
        {
            var period = (flag ?? "daily").ToLowerInvariant();
            Func<DateTime, DateTime> start;
            Func<DateTime, DateTime> next;
            DateTime first;
            if (period.StartsWith("month"))
            {
                start = d => new DateTime(d.Year, d.Month, 1);
                next = d => d.AddMonths(1);
                first = start(DateTime.Today).AddMonths(-11);
            }
            else if (period.StartsWith("week"))
            {
                // Weeks start on Monday. DayOfWeek counts Sunday as 0, so (0+6)%7 steps a Sunday
                // back 6 days and (3+6)%7 steps a Wednesday back 2.
                start = d => d.Date.AddDays(-(((int)d.DayOfWeek + 6) % 7));
                next = d => d.AddDays(7);
                first = start(DateTime.Today).AddDays(-7 * 11);
            }
            else
            {
                start = d => d.Date;
                next = d => d.AddDays(1);
                first = DateTime.Today.AddDays(-29);
            }
            // Entries before the first bucket are dropped. The keys are bucket starts, the same
            // dates the loop walks through, so each lookup matches exactly or falls back to 0.
            var sums = usage.Where(x => x.Item1 >= first).GroupBy(x => start(x.Item1)).ToDictionary(g => g.Key, g => g.Sum(x => x.Item2));
            var graph = new List<Tuple<string, double>>();
            for (var from = first; from <= DateTime.Today; from = next(from))
            {
                graph.Add(Tuple.Create(from.ToString("yyyy-MM-dd"), sums.TryGetValue(from, out var sum) ? sum : 0));
            }
            return graph;
        }
    }
}
