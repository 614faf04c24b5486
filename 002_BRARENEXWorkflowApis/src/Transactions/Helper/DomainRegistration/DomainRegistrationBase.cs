/*
 * Base class for registrar clients. Each subclass supplies the domain, lock, renewal, transfer,
 * auth-code and contact operations declared here, which return strings, status objects or DTOs.
 * Subclasses can also use shared helpers for a query-string XML API: SetBaseURL starts a command
 * URL, AddParams appends name/value pairs to it, and GetEnomErrorCode fetches an error command
 * response and reads its error fields. Both constructors create the logger those helpers use.
 */
using System;
using System.CodeDom;
using System.Net;
using AutoMapper;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.TransferedDomain;
using XmlRpcExtensions = BRARENEX.Workflow.Apis.Transactions.Helper;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration
{
    public abstract partial class DomainRegistrationBase
    {

        private IMapper _mapper;
        /// <summary>
        /// Wraps the error-log transaction; GetEnomErrorCode writes to it when the request or
        /// parsing throws.
        /// </summary>
        protected HcLogger _log;
        public IMapper Mapper { get; set; }
        public abstract StatusDto CheckConnectivity();

        public abstract string CheckDomain(DomainAvailabilityDto inputDto);
        public abstract string RegisterDomain(RegisteredDomainDto inputDto);
        /// <summary>
        /// isLocked is passed by ref so an implementation can report the lock state alongside its
        /// string result.
        /// </summary>
        public abstract string GetDomainLockStatus(string domainName, ref bool isLocked);
        public abstract string SetDomainLockStatus(DomainDto inputDto);
        public abstract string RenewServices(DomainDto inputDto);
        public abstract string GetOrderStatus(DomainDto inputDto);
        public abstract string PurchaseService(DomainDto inputDto);
        public abstract string EnableEnomPrivacy(DomainDto inputDto);
        public abstract string SetDomainPassword(DomainDto inputDto);
        public abstract string ChangeNameServer(DomainDto inputDto);
        public abstract string GetWPPSInfo(DomainDto inputDto);
        public abstract TransferedDomainDto TransferDomain(DomainDto inputDto);
        public abstract DomainContactsDto GetWhoisInfo(DomainDto inputDto);
        public abstract DomainAuthInfoDto ResetAuthInfo(string domainName);
        public abstract string EmailEppKeyToRegistrant(DomainDto inputDto);
        public abstract string GetAllDomainsUnderAnAccount(DomainDto inputDto);
        public string ErrorDetail { get; set; }
        protected DomainRegistrationBase()
        {
            // The parameterless constructor gets its logger from the dependency resolver instead
            // of a parameter, and it assigns no settings.
            var logger = Common.Helpers.DependencyResolver.Resolve<IErrorLogTransaction>();

            _log = new HcLogger(logger);
        }

        protected DomainRegistrationBase(DomainRegistrationSettingsDto settings, IErrorLogTransaction logger)
        {
            Settings = settings;
            _log = new HcLogger(logger);
        }
        public abstract string ChangeContacts(DomainDto inputDto);
        public abstract string ExtendDuration(DomainDto inputDto);
        public abstract DomainAuthInfoDto GetAuthInfo(string domainName);
        public abstract ContactsDto ListContacts(Boolean withDetails = false, PaginationDto input = null);
        public abstract StatusDto CreateContact(DomainContactDto input, ref string handle);
        public abstract StatusDto UpdateContact(DomainContactDto input, ref string handle);
        public abstract DomainContactDto GetContactDetails(string handle);
        public abstract StatusDto DeleteContact(string handle);

        /// <summary>
        /// Example: command "Check", uid "a", pw "b" gives base +
        /// "command=Check&amp;uid=a&amp;pw=b&amp;responseType=xml". Any non-empty isTest, even
        /// "false", appends "&amp;tld=test".
        /// </summary>
        protected string SetBaseURL(string accountId, string accountPassword, string szCommandName, String isTest)
        {
            String szParentString;

            szParentString = GlobalsXmlRpc.szBaseURL + "command=" + szCommandName + "&uid=" + accountId + "&pw=" + accountPassword + "&responseType=xml";
            if (!string.IsNullOrEmpty(isTest))
                szParentString += "&tld=test";

            return szParentString;
        }

        protected Boolean AddParams(String szParamName, String szParamValue, ref String szParentString)
        {
            // The name and value are appended without URL-encoding, so callers must pass values
            // that are already URL-safe; the method always returns true.
            szParentString = szParentString + "&" + szParamName + "=" + szParamValue;
            return true;
        }

        protected string GetEnomErrorCode(string url, string errorCommand)
        {
            string errorCode = null;
            try
            {
                var client = new WebClient();
                var response = client.DownloadString(url + errorCommand);

                XmlRpcExtensions.GetOrderListXmlParser _parser = new XmlRpcExtensions.GetOrderListXmlParser(response);
                var errCode = _parser.ParseValue(XmlRpcExtensions.XmlFields.ErrCount);


                // Convert.ToInt32 turns a null count into 0, so the loop is skipped and null is
                // returned; a non-numeric count throws and ends in the catch.
                int count = Convert.ToInt32(errCode);
                // Each pass overwrites errorCode, so with an error count of 3 the result is the
                // value of the third error field only.
                for (int i = 1; i <= count; i++)
                {
                    var errortag = GlobalsXmlRpc.szErrCountPrefix + i;
                    errorCode = _parser.ParseValue(errortag);
                }
                return errorCode;
            }
            catch (Exception e)
            {
                // Any failure while downloading or parsing is logged and becomes a null result
                // instead of propagating to the caller.
                _log.LogError("Exception occured while getting order status for domain.", e);
                errorCode = null;
            }
            return errorCode;
        }
    }
}
