using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A scheduled command of a website (a task on its web server, named by its id there).
    /// </summary>
    public class CronJob : BusinessBaseObject
    {
        public int Id { get; set; }
        public int WebsiteId { get; set; }
        public string Command { get; set; }
        public int RepeatEveryCount { get; set; }
        /// <summary>The unit RepeatEveryCount counts (the CronJobInterval of the API).</summary>
        public int RepeatEveryInterval { get; set; }
        public bool IsEnabled { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
