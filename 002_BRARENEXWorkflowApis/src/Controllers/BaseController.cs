using AutoMapper;
using BRARENEX.Common.FileTransfer;
using BRARENEX.Common.Utilities;
using BRARENEX.Common.Constants.Enums;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Utility;
using BRARENEX.Workflow.Apis.Utility.Constants;
using System.Runtime.CompilerServices;
using System.Web.Http;
using BRARENEX.Workflow.Launch.Transactions.Launch.Interfaces;
using BRARENEX.Workflow.Launch.Transactions.Launch;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// This filter is declared on the base class, so it also applies to every controller that
    /// derives from it.
    /// </summary>
    [UnhandledException]
    public class BaseController : ApiController
    {
        // Transactions
        private ICResourceTransaction _cresTransaction;
        private IProviderTransaction _provTransaction;
        private IHcConfigurationsTransaction _hcConfigurationsTransaction;
        public ICResourceTransaction CresTransaction { get; set; }
        public IProviderTransaction ProviderTransaction { get; set; }
        public IHcConfigurationsTransaction HcConfigurations { get; set; }       
        /// <summary>
        /// Because of params, callers may pass any number of names, including none, which arrives
        /// as an empty array.
        /// </summary>
        protected void SetEntityNameForAudit(params string[] name) { }

        #region Common Properties

        /// <summary>
        /// These are get-only auto-properties, so they can be assigned only during construction.
        /// </summary>
        protected int ApiUserId { get; }
        protected int ConditionalApiUserId { get; }
        protected string ApiUserName { get; }
        protected int ApiUserOwnerId { get; }
        protected bool IsHost { get; }
        protected bool IsOrgSubadmin { get; }
        protected string AuthToken { get; }

        #endregion Common Properties

        #region Common Methods

        protected string GetHostUrl() { return null; }

        /// <summary>
        /// The owner, resource and role are all passed together, so any caller must have them
        /// before checking a provider.
        /// </summary>
        protected string GetAndCheckProvider(int ownerId, int cResourceId, string inputProvider, string roleName) { return null; }

        #endregion

        #region Validations

        /// <summary>
        /// Format string path and check format
        /// </summary>
        protected string FormateBasePath(string rootPath, string basePath, bool checkempty = true) { return null; }

        protected bool CheckInvalidCharacters(string stringToCheck) { return false; }

        /// <summary>
        /// Converts a path that uses forward slashes into a path that uses backward slashes.
        /// </summary>
        /// <param name="path">The input path that uses forward slashes.</param>
        /// <returns>The converted path that uses backward slashes.</returns>
        protected static string ConvertPathToWindowsFormat(string path) { return path; }

        protected static bool IsUncPath(string path) { return false; }

        #endregion

        /// <summary>
        /// Recipients is optional and defaults to null, so two-argument calls stay valid.
        /// </summary>
        protected void SetNameForAudit(string displayName, string emailAddress, string recipients = null){}
    }
}
