/*
 * Exposes HTTP endpoints for reading invoices and invoice items, cancelling or charging back
 * items, and adding manual invoices and items. Every action hands the data work to the injected
 * transaction services, and the controller itself only picks the HTTP status and the shape of the
 * response body. The write actions first resolve the owning ApiUserId or the user's invoice, and
 * stop with 404 when the item owner is missing. They then run their steps in a fixed order: change
 * the item and then recompute its tax, or add the item, update the balance and read the invoice
 * back for a notification email. Most business failures come back as 200 with Success false and a
 * Message, while a failed email send returns 400.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Invoice;
using BRARENEX.Workflow.Apis.Transactions.Enum;
using BRARENEX.Workflow.Apis.Transactions.Helper.Emails;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.WebHelpers.EmailLinkParams;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every route below is relative to billing/Invoices, and ValidateRights is applied once here
    /// to all actions rather than per method.
    /// </summary>
    [RoutePrefix("billing/Invoices")]
    [ValidateRights]
    public class InvoiceController : BaseController
    {
        #region Global Variables

        /// <summary>
        /// Reads and writes invoices and invoice items; every endpoint in this controller goes
        /// through it.
        /// </summary>
        private readonly IInvoiceTransaction _invoiceTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Used only to record an approval entry when a cancel request is deferred.
        /// </summary>
        private readonly IUserTransaction _userTransaction;
        /// <summary>
        /// Decides whether a cancel must wait for approval before it is applied.
        /// </summary>
        private readonly IBillingReportTransaction _ibillingReportTransaction;
        private readonly IBillingConfigTransaction _billingConfigTransaction;
        /// <summary>
        /// Sends the notification emails; its boolean result decides between a 400 and a 200
        /// response.
        /// </summary>
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly ITaxRuleTransaction _taxRuleTransaction;
        #endregion

        #region Constructor
        /// <summary>
        /// Class Overloaded Constructor
        /// </summary>
        /// <param name="invoiceTransaction"></param>
        /// <param name="userPermTransaction"></param>
        /// <param name="userTransaction"></param>
        /// <param name="ibillingReportTransaction"></param>
        /// <param name="emailHelperTransaction"></param>
        /// <param name="billingConfigTransaction"></param>
        /// <param name="taxRuleTransaction"></param>
        public InvoiceController(IInvoiceTransaction invoiceTransaction, IUserPermissionsTransaction userPermTransaction,
                  IUserTransaction userTransaction, IBillingReportTransaction ibillingReportTransaction,
                  IEmailHelperTransaction emailHelperTransaction, IBillingConfigTransaction billingConfigTransaction
                , ITaxRuleTransaction taxRuleTransaction)
        {
            // The services are stored exactly as given, with no null checks.
            this._invoiceTransaction = invoiceTransaction;
            this._userPermTransaction = userPermTransaction;
            this._userTransaction = userTransaction;
            this._ibillingReportTransaction = ibillingReportTransaction;
            this._emailHelperTransaction = emailHelperTransaction;
            this._billingConfigTransaction = billingConfigTransaction;
            this._taxRuleTransaction = taxRuleTransaction;
        }
        #endregion

        #region Api End Points

        /// <summary>
        /// API will cancel the invoice and invoice item as well. It will also log the change.
        /// </summary>
        /// <param name="model">InvoiceItemDto</param>
        /// <returns>HttpResponseMessage</returns>
        [Route("invoiceitem-cancel")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage CancelInvoiceItem(InvoiceItemDto model)
        {
            // A CurrentUserId of 0 or less is answered with 404 rather than 401, before any data
            // is read.
            if (base.CurrentUserId > 0)
            {
                // The owning ApiUserId is taken from the stored item, not from the request, so the
                // body only has to carry the item id, invoice id and tax state code.
                var invoiceItemDetail = _invoiceTransaction.GetInvoiceItem(model.InvoiceItemId);
                // A missing item yields 0 here, which leads to the 404 in the else branch below.
                int conditionalApiUserId = invoiceItemDetail?.ApiUserId ?? 0;
                if (conditionalApiUserId > 0)
                {
                    // Approval is checked per invoice and owner; when it is needed, nothing is
                    // cancelled now and only a request is stored.
                    if (_ibillingReportTransaction.CheckIfCancelRequestNeedsApproval(model.InvoiceId, conditionalApiUserId).NeedsApproval)
                    {
                        // No item id is passed here, so the stored request is keyed on the invoice
                        // and its owner only; the final argument is false.
                        var result = _invoiceTransaction.AddCancelRequestExtended(model.InvoiceId, conditionalApiUserId, false);
                        if (result)
                        {
                            // The approval entry uses the owner's ApiUserId as both TranKey and
                            // UserId, records the caller in UpdatedBy, and carries the
                            // syc:CanCancelInvoice type string.
                            var approveModel = new
                            {
                                TranKey = conditionalApiUserId,
                                UserId = conditionalApiUserId,
                                UpdatedBy = CurrentUserId,
                                UserType = "syc:CanCancelInvoice"
                            };
                            // Its return value is not read, so the email step runs whether or not
                            // the approval entry was stored.
                            _userTransaction.AddApproval(approveModel);
                            // A failed send returns 400 without removing the cancel request and
                            // approval entry that were already stored.
                            if (!_emailHelperTransaction.SendWithGenericEmails(
                                EmailSystemCode.SudoInvoiceCancelUpdate,
                                null,
                                new List<int> { CurrentUserId },
                                EmailTemplateFieldsHelper.BillingRelSudoInvoiceCancelUpdateTemplateFields(conditionalApiUserId)))
                            {
                                return Request.CreateResponse(HttpStatusCode.BadRequest);
                            }
                            else
                            {
                                return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = model.InvoiceId, Success = true, Message = "Modify Bal and Cancel process has been sent for approval." });
                            }
                        }
                        else
                        {
                            return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = model.InvoiceId, Success = false, Message = "Can't add cancel request. Please contact Administrator." });
                        }
                    }
                    else
                    {
                        // Without approval the cancel is applied at once, and the item's tax is
                        // recomputed only after the cancel succeeds.
                        if (this._invoiceTransaction.CancelInvoiceItem(model.InvoiceItemId, CurrentUserId, conditionalApiUserId))
                        {
                            // The final false sets this call apart from the chargeback path, which
                            // passes true to the same method.
                            if (this._invoiceTransaction.AddOrUpdateInvoiceItemTax(model.InvoiceItemId, CurrentUserId, conditionalApiUserId, model.TaxStateCode, false))
                            {
                                return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = model.InvoiceId, Success = true, Message = "Modified Balance successfully." });
                            }
                            else
                            {
                                // The item is already cancelled at this point; only the tax update
                                // failed, and this method does not roll the cancel back.
                                return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = model.InvoiceId, Success = false, Message = "Can't modify balance because there are no rules for taxes or any system error. Please contact Administrator." });
                            }
                        }
                        else
                        {
                            return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = model.InvoiceId, Success = false, Message = "Can't process your cancel request. Please contact Administrator." });
                        }
                    }
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound);
                }
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

        }

        /// <summary>
        /// Marks an invoice item as charged back for its owning ApiUserId, then updates the item's
        /// tax with the last flag set to true.
        /// </summary>
        [Route("invoiceitem-chargeback")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage ChargeBackInvoiceItem(InvoiceItemDto model)
        {
            //  Invoice item is found against user id and invoice Id
            //  initiate the chargeback for item.
            if (base.CurrentUserId > 0)
            {
                var invoiceItemDetail = _invoiceTransaction.GetInvoiceItem(model.InvoiceItemId);
                int conditionalApiUserId = invoiceItemDetail?.ApiUserId ?? 0;
                if (conditionalApiUserId > 0)
                {
                    // Uses the same item lookup and the same 404 rules as the cancel endpoint, but
                    // never asks for approval.
                    var result = _invoiceTransaction.ChargebackInvoiceItem(model.InvoiceItemId, CurrentUserId, conditionalApiUserId);
                    if (result)
                    {
                        // The tax update's result is not read, so Success in the response reflects
                        // only the chargeback step.
                        this._invoiceTransaction.AddOrUpdateInvoiceItemTax(model.InvoiceItemId, CurrentUserId, conditionalApiUserId, model.TaxStateCode, true);
                        return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = model.InvoiceId, Success = true });
                    }
                    else
                    {
                        return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = model.InvoiceId, Success = false });
                    }
                }
                else
                {
                    return Request.CreateResponse(HttpStatusCode.NotFound);
                }
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }
        }

        /// <summary>
        /// API End point to get invoice details
        /// </summary>
        /// <param name="invoiceId">Invoice Id</param>
        /// <returns>HttpResponseMessage</returns>
        [Route("{invoiceId:int:min(1)}")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetInvoiceDetails(int invoiceId)
        {
            // Ids below 1 never reach here because the int:min(1) route constraint fails to match;
            // whatever the lookup returns, including null, is sent with 200.
            var data = _invoiceTransaction.GetInvoiceDetailByInvoiceId(invoiceId);
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }

        /// <summary>
        /// API / End point to get unbilled user's invoice items
        /// </summary>
        [Route("unbilledinvoiceItems")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetUserUnbilledInvoiceItems([FromUri] InvoiceItemSearchDto invoiceItemSearchDto)
        {
            // The search model is bound from the query string and passed on unchanged; unlike the
            // unbilled-users endpoint, the caller's id is not passed.
            return Request.CreateResponse(HttpStatusCode.OK,
                _invoiceTransaction.GetUnbilledInvoiceItems(invoiceItemSearchDto));
        }

        /// <summary>
        /// API will return the list of taxes against an invoice item.
        /// </summary>
        /// <param name="invoiceItemSearchDto"></param>
        /// <returns></returns>
        [Route("item-tax-rules")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetInvoiceItemTaxRules([FromUri] InvoiceItemTaxDetailDto invoiceItemSearchDto)
        {
            // Query parameters bind to InvoiceItemTaxDetailDto despite the parameter name, and the
            // rules are returned with 200 exactly as the transaction gives them.
            return Request.CreateResponse(HttpStatusCode.OK,
                _invoiceTransaction.GetInvoiceItemTaxRules(invoiceItemSearchDto));
        }

        /// <summary>
        /// API / End point to get Invoice item details
        /// </summary>
        /// <param name="invoiceItemId">Invoice item Id</param>
        /// <returns>HttpResponseMessage</returns>
        [Route("invoiceitem-details/{invoiceItemId:int:min(1)}")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetInvoiceItemDetails([FromUri]int invoiceItemId)
        {
            // Returns the same item record that the cancel and chargeback endpoints use to find
            // the owning ApiUserId.
            var data = _invoiceTransaction.GetInvoiceItem(invoiceItemId);
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }

        /// <summary>
        /// API / End point to get list of unbilled users
        /// </summary>
        /// <param name="searchParams"></param>
        [HttpGet]
        [Route("unbilled-users")]
        public HttpResponseMessage GetUnbilledUser([FromUri]InvoiceItemSearchDto searchParams)
        {
            // The caller's id is passed along with the filters, so the list can depend on who
            // asks.
            return Request.CreateResponse(HttpStatusCode.OK, _invoiceTransaction.GetUnbilledUsers(searchParams, CurrentUserId));
        }

        /// <summary>
        /// API End point will get a list of invoices for the dashboard
        /// </summary>
        /// <param name="searchDto">Search parameters</param>
        /// <returns>HttpResponseMessage with list of invoices.</returns>
        [Route("")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage Invoices([FromUri]InvoiceSearchDto searchDto)
        {
            // The dashboard list is filtered by CurrentUserId as well as by the query-string
            // search fields.
            var data = _invoiceTransaction.GetUserInvoices(searchDto, CurrentUserId);
            return Request.CreateResponse(HttpStatusCode.OK, data);
        }

        /// <summary>
        /// API end point to generate a manual process
        /// </summary>
        /// <param name="inputInvoiceDto"></param>
        /// <returns>Form Response Message</returns>
        [Route("manual")]
        [HttpPost]
        public HttpResponseMessage ManualInvoice(ManualInvoiceDto inputInvoiceDto)
        {
            // Whatever AddManualInvoice returns, including a failure result, is sent with 200; no
            // status is derived from it.
            return Request.CreateResponse(HttpStatusCode.OK, _invoiceTransaction.AddManualInvoice(inputInvoiceDto, CurrentUserId));
        }
        #endregion

        #region Generate Invoice by date (Test Point) 
        /// <summary>
        /// Test point to generate invoice
        /// </summary>
        /// <param name="invoiceSearchDto"></param>
        /// <returns></returns>
        [Route("generatetodayinvoices")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage GenerateTodayInvoice(InvoiceSearchDto invoiceSearchDto)
        {
            // Only the month number, 1 to 12, is passed, taken from the server's local date with
            // no year, so a request in March of any year sends 3.
            var sudoDto = this._invoiceTransaction.GetInvoicesPending(DateTime.Today.Month);
            return Request.CreateResponse(HttpStatusCode.OK, sudoDto);
        }

        /// <summary>
        /// API will generate manual invoice item for a user.
        /// </summary>
        /// <param name="invoiceItem">User manual invoice item model</param>
        /// <returns></returns>
        [Route("generate-manual-invoice-item")]
        [HttpPut]
        public HttpResponseMessage GenerateManualInvoiceItem(ManualInvoiceItemDto invoiceItem)
        {
            // An existing API invoice for the user is reused, so the new item is attached to it
            // rather than to a fresh invoice.
            var apiInvoice = _invoiceTransaction.GetApiInvoiceByUserId(invoiceItem.UserId);
            // When no invoice is found, InvoiceId becomes null, which selects the creation branch
            // below.
            invoiceItem.InvoiceId = apiInvoice?.InvoiceId != null ? apiInvoice.InvoiceId : (long?)null;
            if (invoiceItem.InvoiceId == null)
            {
                // If creation returns null, InvoiceId stays null and the item is still passed on
                // to AddManualInvoiceItem.
                invoiceItem.InvoiceId = _invoiceTransaction.AddManualApiInvoice(invoiceItem, CurrentUserId)?.InvoiceId;
            }

            // The steps run in order: add the item, update the user's balance, then read back the
            // draft and API invoices to build the email; each later step runs only if the one
            // before succeeded.
            if (_invoiceTransaction.AddManualInvoiceItem(invoiceItem, CurrentUserId))
            {
                // We need to update the balance of user.
                if (_invoiceTransaction.UpdateManualInvoice(invoiceItem.UserId,CurrentUserId))
                {
                    // The draft invoice supplies balance and due date, while the API invoice list
                    // below supplies amount, blurb and active flag; both lists must contain the
                    // invoice id for an email to be sent.
                    var invoiceObjectDraft = _invoiceTransaction.GetDraftInvoices(invoiceItem.UserId);
                    if (invoiceObjectDraft != null && invoiceObjectDraft.Any(a => a.InvoiceId == invoiceItem.InvoiceId))
                    {
                        var invoiceDetail = invoiceObjectDraft.Find(a => a.InvoiceId == invoiceItem.InvoiceId);
                        var invoiceObject = _invoiceTransaction.GetApiInvoices(invoiceItem.UserId);
                        if (invoiceObject != null && invoiceObject.Any(a => a.InvoiceId == invoiceItem.InvoiceId))
                        {
                            var internalInvoice = invoiceObject.Find(a => a.InvoiceId == invoiceItem.InvoiceId);
                            var invoiceManualNotification = new InvoiceManualNotificationDto();
                            // A null InvoiceId is mapped to 0 for the notification.
                            invoiceManualNotification.InvoiceId = invoiceItem.InvoiceId ?? 0;
                            invoiceManualNotification.UserId = invoiceItem.UserId;
                            invoiceManualNotification.Amount = internalInvoice.Amount;
                            invoiceManualNotification.Blurb = internalInvoice.Blurb ?? string.Empty;
                            // A missing balance is reported as 0, and a missing due date becomes
                            // the current server time plus five days.
                            invoiceManualNotification.Bal = invoiceDetail.Bal.HasValue ? invoiceDetail.Bal.Value : 0;
                            invoiceManualNotification.DueDate = invoiceDetail.InvoiceDueDate.HasValue ? invoiceDetail.InvoiceDueDate.Value : DateTime.Now.AddDays(5);
                            invoiceManualNotification.IsActive = internalInvoice.IsActive;
                            invoiceManualNotification.InvoiceDtManual = DateTime.Now;
                            invoiceManualNotification.UpdatedBy = CurrentUserId;
                            // The email goes to the caller only, and a failure returns 400
                            // although the item and balance changes are already saved.
                            if (!_emailHelperTransaction.SendWithGenericEmails(
                                EmailSystemCode.SudoInvoiceManual,
                                null,
                                new List<int> { CurrentUserId },
                                EmailTemplateFieldsHelper.BillingRelSudoInvoiceManualTemplateFields(invoiceManualNotification)))
                            {
                                return Request.CreateResponse(HttpStatusCode.BadRequest);
                            }
                            else
                            {
                                return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = invoiceItem.InvoiceId, Success = true, Message = "Item has been added to invoice successfully." });
                            }
                        }
                    }

                }
                else
                {
                    // The item is already saved at this point; only the balance update failed.
                    return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = invoiceItem.InvoiceId, Success = false, Message = "Can't update invoice. Please contact Administrator." });
                }
                // Reached when the balance update succeeded but the invoice was absent from the
                // draft list or from the API invoice list; success is reported and no email is
                // sent.
                return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = invoiceItem.InvoiceId, Success = true, Message = "Manual Invoice Item has been added successfully." });
            }
            else
            {
                // No item was added, though InvoiceId may already point to an invoice created
                // above.
                return Request.CreateResponse(HttpStatusCode.OK, new { InvoiceId = invoiceItem.InvoiceId, Success = false, Message = "Can't add manual invoice. Please contact Administrator." });
            }
        }
        #endregion
    }
}
