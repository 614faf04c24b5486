/*
 * Serves virtualization metadata and manages storage bucket configuration and billing listings
 * under the iaas route prefix, with every action gated by ValidateRights. The two metadata actions
 * take a posted configuration DTO and call the IaaS transaction with CommonConstants values naming
 * the init API and method. They return the configs copied into a fresh IaasConfigsVM, and the
 * general metadata action also runs ProcessMetaData on that VM first. The bucket config actions
 * form a create, list, read, update and delete set on amazon/bucket-config, mapping ResultMessage
 * types to 200 or 500. The billing action returns a paged list of user bucket billing, passing the
 * caller's id.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Helpers;
using HttpMethods = BRARENEX.Workflow.Apis.Constants.HttpMethods;
using BRARENEX.Workflow.Apis.Attributes;

using System.Runtime.CompilerServices;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Iaas controller
    /// in charge of providing all Iaas specific meta data
    /// </summary>
    [ValidateRights]
    [RoutePrefix("iaas")]
    public class IaasController : BaseController
    {
        /// <summary>
        /// Injected dependencies, assigned once in the constructor; the actions below call only the
        /// IaaS transaction and the bucket billing transaction.
        /// </summary>
        private readonly IServersTransaction _serverRolesTransaction;
        private readonly IIaasTransaction _iIaasTransaction;
        private readonly IIaasBucketBillingTransaction _iIaasBucketBillingTransaction;
        private readonly IUserTransaction _iuserTransaction;
        private readonly IBillingReportTransaction _ibillingReportTransaction;
        private readonly IBillingConfigTransaction _billingConfigTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly ICurrencyTransaction _currencyTransaction;
        private readonly IOsTemplatesTransaction _osTemplatesTransaction;

        /// <summary>
        /// Construct Iaas Controller
        /// </summary>
        /// <param name="serverRolesTransaction">serverRolesTransaction</param>
        /// <param name="iIaasTransaction">iIaasTransaction</param>
        /// <param name="iIaasBucketBillingTransaction"> iIaasBucketBillingTransaction</param>
        /// <param name="iuserTransaction">userTransaction</param>
        /// <param name="ibillingReportTransaction">billingReportTransaction</param> 
        /// <param name="billingConfigTransaction">BillingConfigTransaction</param>
        /// <param name="emailHelperTransaction">emailHelperTransaction</param>
        /// <param name="currencyTransaction">currencyTransaction</param>
        /// <param name="osTemplatesTransaction">osTemplatesTransaction</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IaasController(
            IServersTransaction serverRolesTransaction,
            IIaasTransaction iIaasTransaction,
            IIaasBucketBillingTransaction iIaasBucketBillingTransaction,
            IUserTransaction iuserTransaction,
            IBillingReportTransaction ibillingReportTransaction,
            IBillingConfigTransaction billingConfigTransaction, IEmailHelperTransaction emailHelperTransaction,
            ICurrencyTransaction currencyTransaction, IOsTemplatesTransaction osTemplatesTransaction)
        {
            // Stored as given without null checks, so a null dependency only shows up when an
            // action dereferences it.
            this._serverRolesTransaction = serverRolesTransaction;
            this._iIaasTransaction = iIaasTransaction;
            this._iIaasBucketBillingTransaction = iIaasBucketBillingTransaction;
            this._iuserTransaction = iuserTransaction;
            this._ibillingReportTransaction = ibillingReportTransaction;
            this._billingConfigTransaction = billingConfigTransaction;
            this._emailHelperTransaction = emailHelperTransaction;
            this._currencyTransaction = currencyTransaction;
            this._osTemplatesTransaction = osTemplatesTransaction;
        }

        /// <summary>
        ///     provide Iaas meta data with a full hierarchy
        /// </summary>
        /// <param name="iaasName">iaasName</param>
        /// <param name="inputConfigsDto">inputConfigsDto</param>
        /// <returns>Full hierarchy Iaas meta data VM</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("virtualization/{iaasName}/meta-data")]
        [HttpPost]
        [ValidateModel]
        [Audit("Iaas", "MetaData", auditLogMessageVariable: "iaasName")]
        public HttpResponseMessage MetaData(string iaasName,
            [FromBody] IaasConfigsDto inputConfigsDto)
        {
            // Starts as an empty OK; both branches of the IaasConfigs check below replace it.
            var retVal = ActionOk();

            // A freshly constructed IaasResult is used when no body is posted, so the transaction
            // is skipped and the IaasConfigs check below decides the response from whatever that
            // new result holds.
            IaasResult configResult = new IaasResult();
            if (inputConfigsDto != null)
            {
                // The DTO is converted to IaasConfigsVM and sent with the init API and method
                // constants plus the iaasName taken from the route.
                var inputConfigs = new IaasConfigsVM(inputConfigsDto);

                configResult = _iIaasTransaction.GetIaasMetaData(BRARENEX.Workflow.Apis.Constants.CommonConstants.
                    IaasMetaDataInitApi,
                    BRARENEX.Workflow.Apis.Constants.CommonConstants.IaasMetaDataApiMethod,
                    iaasName, inputConfigs);
            }

            // A non-null IaasConfigs is the success signal; otherwise the result's Message goes
            // back with a 500.
            if (configResult.IaasConfigs != null)
            {
                // The configs are copied into a new IaasConfigsVM, which ProcessMetaData receives
                // as its first argument and which is the object sent back. ProcessMetaData also
                // gets a second IaasConfigsVM built again from the same input DTO, or null when no
                // body was posted, plus the caller's ApiUserId.
                IaasConfigsVM iaasConfigsVM = new IaasConfigsVM(configResult.IaasConfigs);
                /*
                 *prepare and apply special business logic on the 
                 *result, for example remove dependent options base on current server state 
                */
                if (inputConfigsDto != null)
                    _iIaasTransaction.ProcessMetaData(iaasConfigsVM, new IaasConfigsVM(inputConfigsDto), iaasName,
                        CurrentUser.ApiUserId);
                else _iIaasTransaction.ProcessMetaData(iaasConfigsVM, null, iaasName,
                        CurrentUser.ApiUserId);
                // The response is the same VM instance that ProcessMetaData was just given, so
                // whatever that call does to it reaches the client.
                retVal = ActionOk(iaasConfigsVM);
            }
            else
            {
                retVal = ActionResultStatusCode(configResult.Message, HttpStatusCode.InternalServerError);
            }
            return retVal;
        }

        /// <summary>
        ///     provide OsTemp Iaas meta data with a full hierarchy
        /// </summary>
        /// <param name="iaasName">iaasName</param>
        /// <param name="inputConfigsDto">inputConfigsDto</param>
        /// <returns>Full hierarchy OsTemp Iaas meta data VM</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("virtualization/{iaasName}/ostemp-meta-data")]
        [HttpPost]
        [ValidateModel]
        [Audit("Iaas", "OSTempMetaData", auditLogMessageVariable: "iaasName")]
        public HttpResponseMessage OSTempMetaData(string iaasName,
            [FromBody] IaasOSTempConfigsDto inputConfigsDto)
        {
            var retVal = ActionOk();

            // Same flow as MetaData but for OS template configs: it uses the OS template init API
            // constant with the shared IaasMetaDataApiMethod, and there is no ProcessMetaData
            // step, so the configs are returned as the transaction produced them.
            IaasResult configResult = new IaasResult();
            if (inputConfigsDto != null)
            {
                var inputConfigs = new IaasOSTempConfigsVM(inputConfigsDto);
                configResult = _iIaasTransaction.GetIaasOSTempMetaData(BRARENEX.Workflow.Apis.Constants.CommonConstants.
                IaasOSTempMetaDataInitApi,
                BRARENEX.Workflow.Apis.Constants.CommonConstants.IaasMetaDataApiMethod,
                iaasName, inputConfigs);
            }

            // As in MetaData, a null IaasConfigs means failure and yields a 500 with the result's
            // Message.
            if (configResult.IaasConfigs != null)
            {
                IaasConfigsVM iaasConfigsVM = new IaasConfigsVM(configResult.IaasConfigs);
                retVal = ActionOk(iaasConfigsVM);
            }
            else
            {
                retVal = ActionResultStatusCode(configResult.Message, HttpStatusCode.InternalServerError);
            }
            return retVal;
        }


        /// <summary>
        /// Save Iaas Bucket Config
        /// </summary>
        /// <param name="input">IaasBucketConfigDto</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("amazon/bucket-config")]
        [HttpPost]
        [ValidateModel]
        [Audit("Iaas", "SaveIaasBucketConfig", auditLogMessageVariable: "input.BucketName")]
        public HttpResponseMessage SaveIaasBucketConfig(IaasBucketConfigDto input)
        {
            var retVal = ActionOk();

            // The bucket DTO is wrapped in IaasBucketConfigVM and saved with the caller's
            // ApiUserId; success returns ActionOk() without the saved record.
            ResultMessage saveResult = _iIaasTransaction.SaveIaasBucketConfig(
                new IaasBucketConfigVM(input),
                CurrentUser.ApiUserId);

            // Only Successful and Error are mapped here; any other ResultType leaves the default
            // OK set above.
            switch (saveResult.Type)
            {
                case ResultType.Successful:
                    retVal = ActionOk();
                    break;
                case ResultType.Error:
                    retVal = ActionResultStatusCode(saveResult.Message, HttpStatusCode.InternalServerError);
                    break;
            }
            return retVal;
        }



        /// <summary>
        /// Get All Iaas Bucket Config 
        /// </summary>
        /// <param name="iaasBucketConfig">IaasBucketConfigSearchDto</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("amazon/bucket-config")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllIaasBucketConfigs([FromUri] IaasBucketConfigSearchDto iaasBucketConfig)
        {
            int totalCount;
            // The query-string DTO becomes search params, and the transaction fills totalCount
            // through the out parameter.
            var searchProp = DtoToQueryStringHelpers.MapSearchProps(iaasBucketConfig);
            IaasBucketConfigsListResult result = _iIaasTransaction.GetAllIaasBucketConfigs(searchProp, out totalCount);
            // The page of IaasBucketConfigs is mapped to IaasBucketConfigDto rows and wrapped with
            // that total count.
            ListResultModel<IaasBucketConfigDto> retVal =
                new ListResultModel<IaasBucketConfigDto>(
                IaasBucketConfigVMHelpers.MapToListIaasBucketConfigVM(result.IaasBucketConfigs), totalCount);

            return ActionOk(retVal);
        }

        /// <summary>
        /// Get Iaas Bucket Config details
        /// </summary>
        /// <param name="backetId">backetId</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("amazon/bucket-config/{backetId:int:min(1)}", Name = "GetIaasBucketConfigDetails")]
        [HttpGet]
        public HttpResponseMessage GetIaasBucketConfigDetails(int backetId)
        {
            var retVal = ActionOk();

            IaasBucketConfigResult bucketConfigResult = _iIaasTransaction.GetIaasBucketConfigById(backetId);

            // A null IaasBucketConfig on the result counts as not found and is answered with 404
            // and the fixed text notFound.
            if (bucketConfigResult.IaasBucketConfig == null)
            {
                retVal = ActionResultStatusCode("notFound", HttpStatusCode.NotFound);
            }
            else
            {
                // The stored config is copied into a new IaasBucketConfigVM, which becomes the
                // response body.
                IaasBucketConfigVM iaasBucketConfigVM = new IaasBucketConfigVM(bucketConfigResult.IaasBucketConfig);
                retVal = ActionOk(iaasBucketConfigVM);
            }

            return retVal;
        }


        /// <summary>
        /// Delete Iaas Bucket Config
        /// </summary>
        /// <param name="backetId">backetId</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("amazon/bucket-config/{backetId:int:min(1)}")]
        [HttpDelete]
        [Audit("Iaas", "DeleteBucketConfig", "backetId")]
        public HttpResponseMessage DeleteBucketConfig(int backetId)
        {
            var retVal = ActionOk();

            // The delete is sent to the transaction with the caller's ApiUserId.
            ResultMessage deleteResult = _iIaasTransaction.DeleteBucketConfig(backetId, CurrentUser.ApiUserId);
            switch (deleteResult.Type)
            {
                // NotExist shares the Successful branch, so deleting a bucket config that is
                // already gone still answers 200 OK.
                case ResultType.Successful:
                case ResultType.NotExist:
                    retVal = ActionOk();
                    break;
                case ResultType.Error:
                    retVal = ActionResultStatusCode(deleteResult.Message, HttpStatusCode.InternalServerError);
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Update Iaas Bucket Config
        /// </summary>
        /// <param name="backetId">backetId</param>
        /// <param name="input">IaasBucketConfigDto</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("amazon/bucket-config/{backetId:int:min(1)}")]
        [HttpPut]
        [ValidateModel]
        [Audit("Iaas", "UpdateBucketConfig", "BacketId")]
        public HttpResponseMessage UpdateBucketConfig(int backetId, IaasBucketConfigDto input)
        {
            var retVal = ActionOk();
            // The route id overwrites BacketId in the body so the URL picks the record; for
            // example, PUT .../bucket-config/4 with a body BacketId of 10 updates record 4.
            input.BacketId = backetId;
            ResultMessage saveResult = _iIaasTransaction.UpdateBucketConfig(
                new IaasBucketConfigVM(input),
                CurrentUser.ApiUserId);

            // Success returns an empty OK rather than re-reading the record as the custom field
            // update does; Error becomes a 500 with the transaction message, and other result
            // types keep the default OK.
            switch (saveResult.Type)
            {
                case ResultType.Successful:
                    retVal = ActionOk();
                    break;
                case ResultType.Error:
                    retVal = ActionResultStatusCode(saveResult.Message, HttpStatusCode.InternalServerError);
                    break;
            }
            return retVal;
        }


        /// <summary>
        /// Get All Users Iaas Bucket Billing 
        /// </summary>
        /// <param name="iaasBucketBillingSearch">IaasBucketBillingSearchDto</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("amazon/bucket-billing")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllUsersIaasBucketBilling([FromUri] IaasBucketBillingSearchDto iaasBucketBillingSearch)
        {
            int totalCount;
            // The query-string DTO is mapped to search params, which go to the bucket billing
            // transaction together with the caller's ApiUserId and the out totalCount.
            var searchProp = DtoToQueryStringHelpers.MapSearchProps(iaasBucketBillingSearch); 
            UserIaasBucketBillingListResultVM result = _iIaasBucketBillingTransaction.GetUsersIaasBucketBilling(searchProp, CurrentUser.ApiUserId, out totalCount);

            // UserIaasBucketBillings rows are mapped to IaasBucketBillingListDto and wrapped with
            // totalCount into the list model returned below.
            ListResultModel<IaasBucketBillingListDto> retVal =
                new ListResultModel<IaasBucketBillingListDto>(IaasBucketBillingVMHelpers.MapToListIaasBucketBillingVM(result.UserIaasBucketBillings), totalCount);

            return ActionOk(retVal);
        }
       
    }
}
