/*
 * Carries the user name, client IP, time and count of a login attempt, and has no behaviour of its
 * own.
 */
using System;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    public class InvalidLogin
    {
        public string UserName
        {
            get;
            set;
        }

        public string Ip
        {
            get;
            set;
        }

        public DateTime AttemptTime
        {
            get;
            set;
        }

        public int AttemptCount
        {
            get;
            set;
        }
    }
}
