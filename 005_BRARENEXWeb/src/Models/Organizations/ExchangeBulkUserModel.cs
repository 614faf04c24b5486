/*
 * Describes one row of a bulk Exchange user import: account fields, a feasibility text with its
 * boolean flag, a status message, a plan id and whether the user was created.
 */
using System.Web;
using System.Web.Mvc;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class ExchangeBulkUserModel
    {
        public ExchangeBulkUserModel() { }

        /// <summary>
        /// Sets only the email address and the feasibility pair; the other strings stay null and
        /// the other flags and numbers keep their defaults.
        /// </summary>
        public ExchangeBulkUserModel(string emailAddress, string feasibility, bool feasible) {
            this.EmailAddress = emailAddress;
            this.Feasibility = feasibility;
            this.Feasible = feasible;
        }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }

        public string EmailAddress { get; set; }


        public string Feasibility { set; get; }
        public string StatusMessage { set; get; }
        public string PlanId { set; get; }

        public bool Feasible { get; set; }

        public bool IsCreated { get; set; }

        public int CResourceId { get; set; }

    }
}
