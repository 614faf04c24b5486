/*
 * Maps C# calls onto named remote XML-RPC methods of the Gandi API through CookComputing.XmlRpc,
 * where each XmlRpcMethod attribute gives the remote name and the library can generate a proxy
 * that implements the interface. Calls before the session group take an API key as their first
 * argument, and calls in that group take none. Methods typed object leave the caller to cast the
 * decoded response.
 */
using CookComputing.XmlRpc;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration.Interfaces
{
    public interface IGandi : IXmlRpcProxy
    {
        /// <summary>
        /// Checks several domains in one request, sent as an XML-RPC array.
        /// </summary>
        [XmlRpcMethod("domain.available")]
        object DomainAvailable(string apikey, string[] domains);

        [XmlRpcMethod("domain.create")]
        XmlRpcStruct CreateDomain(string apikey, string domainName, XmlRpcStruct inputParams);

        [XmlRpcMethod("domain.status.lock")]
        XmlRpcStruct LockDomain(string apikey, string domainName);

        [XmlRpcMethod("domain.status.unlock")]
        XmlRpcStruct UnlockDomain(string apikey, string domainName);

        [XmlRpcMethod("domain.list")]
        object DomainList(string apikey, XmlRpcStruct input = null);

        [XmlRpcMethod("domain.info")]
        object DomainInfo(string apikey, string domainName);

        [XmlRpcMethod("domain.renew")]
        object DomainRenew(string apikey, string domainName, XmlRpcStruct input);

        /// <summary>
        /// Unlike DomainTransferProceed, this call takes the fully qualified name and the auth code
        /// as plain strings.
        /// </summary>
        [XmlRpcMethod("domain.transferin.available")]
        object DomainTransferAvailability(string apikey, string fqdn, string authInfo);

        [XmlRpcMethod("domain.transferin.proceed")]
        object DomainTransferProceed(string apikey, string domainName, XmlRpcStruct input);

        [XmlRpcMethod("domain.nameservers.set")]
        object SetDomainNameServers(string apikey, string domainName, string[] nameServers);

        [XmlRpcMethod("domain.contacts.set")]
        object SetDomainContacts(string apikey, string domainName, XmlRpcStruct input);

        [XmlRpcMethod("domain.authinfo.reset")]
        object ResetAuthInfo(string apikey, string domainName);

        /// <summary>
        /// Looks an operation up by its integer id, while GetOperationStatus in the compact group
        /// takes a domain name instead.
        /// </summary>
        [XmlRpcMethod("operation.info")]
        XmlRpcStruct OperationInfo(string apikey, int operationId);

        #region Contacts

        [XmlRpcMethod("contact.list")]
        object ContactList(string apikey);

        /// <summary>
        /// Overloaded with ContactInfo(int) below: a string first argument selects this form, and
        /// handle defaults to null.
        /// </summary>
        [XmlRpcMethod("contact.info")]
        object ContactInfo(string apikey, string handle = null);

        [XmlRpcMethod("contact.create")]
        object CreateContact(string apikey, XmlRpcStruct input);

        [XmlRpcMethod("contact.update")]
        XmlRpcStruct UpdateContact(string apikey, string handle, XmlRpcStruct input);

        /// <summary>
        /// Typed bool rather than object, so callers need no cast.
        /// </summary>
        [XmlRpcMethod("contact.delete")]
        bool DeleteContact(string apikey, string handle);

        [XmlRpcMethod("contact.can_associate_domain")]
        object Contact_can_associate(string apikey, string handle, XmlRpcStruct input);

        #endregion

        #region Session and compact calls (as Gandi.cs makes them: the login of the session stands for the API key)

        /// <summary>
        /// Takes a username and password instead of an API key and reports the outcome as a bool.
        /// </summary>
        [XmlRpcMethod("session.login")]
        bool Login(string username, string password);

        [XmlRpcMethod("domain.available.compact")]
        string IsAvalaibleCompact(string domainName, int period);

        /// <summary>
        /// XML-RPC arguments are positional, so all fourteen must keep this order: domain, period,
        /// owner, admin, bill, tech and reseller ids, their five alternates, then two extra
        /// integers.
        /// </summary>
        [XmlRpcMethod("domain.create.compact")]
        string CreateDomainCompact(string domainName, int period, int owner, int admin, int bill, int tech, int reseller, int ownerAlt,
            int adminAlt, int billAlt, int techAlt, int resellerAlt, int extra1, int extra2);

        [XmlRpcMethod("domain.renew.compact")]
        string RenewCompact(string domainName, int period);

        [XmlRpcMethod("domain.autorenew.set")]
        string SetAutoRenew(string domainName, bool autoRenew);

        [XmlRpcMethod("domain.host.create")]
        string NameserverHostCreate(string hostName);

        [XmlRpcMethod("operation.status")]
        string GetOperationStatus(string domainName);

        /// <summary>
        /// The global:: prefix resolves Gandi from the root namespace, so no nearer Gandi name is
        /// picked. The int parameter tells this overload apart from ContactInfo(string, string).
        /// </summary>
        [XmlRpcMethod("contact.info.compact")]
        global::Gandi.Api.Domain.Contact ContactInfo(int contactId);

        /// <summary>
        /// Seventeen positional strings, owner birth details included. The call count separates
        /// this overload from CreateContact(apikey, input).
        /// </summary>
        [XmlRpcMethod("contact.create.compact")]
        string CreateContact(string firstName, string lastName, string address, string city, string region, string state, string zip,
            string country, string phone, string fax, string email, string organization, string ownerCountry, string ownerBirthDate,
            string ownerBirthCity, string ownerBirthDepartment, string ownerBirthCountry);

        #endregion
    }
}
