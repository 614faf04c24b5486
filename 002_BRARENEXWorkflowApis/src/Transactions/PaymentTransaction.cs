/*
 * Handles the payment side of the workflow API. It starts a gateway payment, takes the gateway's
 * asynchronous response, registers manual payments against appointments or purchase orders,
 * recomputes how much of each invoice item is paid, and lists payments and gateway transactions.
 * Each public method opens its own DbContextScope: it reads through a read-only scope and writes
 * through a separate writable scope. PayNow creates a transaction key and passes it to
 * SavePayment. PaymentResponse later finds Payment rows whose CustomVariable equals a key and
 * updates them only while the first one is still Pending.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.FileTransfer;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Services;
using PaymentGateway;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Amazon;
using BRARENEX.Workflow.Apis.Models.Appointments;
using BRARENEX.Workflow.Apis.Models.Contacts;
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Inventory;
using BRARENEX.Workflow.Apis.Models.Invoices;
using BRARENEX.Workflow.Apis.Models.InvoiceTemplates;
using BRARENEX.Workflow.Apis.Models.Payments;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using DynamicExpresso;
using BRARENEX.Workflow.Apis.Models.ReferenceValues;
using Payment = BRARENEX.DAL.Entities.Payment;
using StatusDto = BRARENEX.Workflow.Apis.Models.Payments.PaymentStatusDto;
using SuccessDto = BRARENEX.Workflow.Apis.Models.Shared.StatusDto;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class PaymentTransaction : TransactionBase, IPaymentTransaction
    {
        #region Public Methods

        /// <summary>
        ///     Process payment
        /// </summary>
        /// <param name="paymentDto"></param>
        /// <returns></returns>
        public PaymentResponseDto PayNow(PaymentDto paymentDto)
        {
            // Builds the response step by step. status holds the string saved with the payment and
            // starts as Failed. The Cancel path returns before any gateway call. Every other path
            // saves a Payment row and, in some cases, a transaction record.
            var response = new PaymentResponseDto();
            string status = TransactionStatus.Failed.GetStringValue();

            // The read-only scope is only used to read the contact input for the key and the scope
            // option. All writes happen in the nested subScope below.
            using (var scope = DbContextScopeFactory.CreateReadOnly())
            {
                // The transaction key is derived from the contact's input and returned to the
                // caller as Vads_trans_id even when submission is rejected, so the cancelled
                // record and the response share the same key.
                string tranKey = PaymentHelper.GetTranKey(getInput(scope, paymentDto.ContactId));
                response.Vads_trans_id = tranKey;

                // When the lead contact fails validation, no gateway is contacted. The response
                // gets the Cancel status id and the validation message, and only a transaction
                // record is saved, with method OTH, Cancel status and the message in its extra
                // info.
                if (!IsValidSubmit(paymentDto.LeadContactId, out string message))
                {
                    response.StatusId = TransactionStatus.Cancel.GetIntValue();
                    response.StatusMessage = message;

                    SaveTransaction(scope, paymentDto.ContactId, tranKey, paymentDto.Channel, paymentDto.Amount, paymentDto.CurrencyId, PaymentMethod.OTH.ToString(), TransactionStatus.Cancel.ToString(),
                        GetOtherInfo(paymentDto, false, message));
                }
                else
                {
                    // Registration time is a 14-digit yyyyMMddHHmmss string. The next line parses
                    // it back and keeps the first eight digits (yyyyMMdd) as the transaction date,
                    // so both values come from one clock reading.
                    response.RegistationTime = DateTime.Now.ToString("yyyyMMddHHmmss");
                    string trans_date = DateTime.ParseExact(response.RegistationTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture).ToString("yyyyMMdd");

                    // The decimal amount is converted to the string form used for the chosen
                    // currency before the VPOS request is built.
                    string iTranAmount = PaymentHelper.ComputeAmountFromCurrency(paymentDto.Amount, paymentDto.CurrencyId);
                    // The gateway implementation is picked by payment channel and the session's
                    // company.
                    var gateway = GatewayFactory.CreateGateway(paymentDto.Channel, SessionHelper.CompanyId);
                    var vpos = gateway.GetVPOSPaymentDto(iTranAmount, paymentDto.CurrencyId, tranKey, response.RegistationTime, trans_date, paymentDto.PaymentMethod);
                    // The whole incoming DTO is serialized as JSON into the VPOS Other field
                    // alongside the gateway parameters.
                    vpos.Other = JsonHelper.Convert(paymentDto);

                    string url = "";
                    // Virtual-terminal payments are not sent to the gateway here. The Amazon SWF
                    // task named by the message's task token is paused with the DTO, and the
                    // payment is recorded as Pending.
                    if (paymentDto.IsVirtualTerminal)
                    {
                        AmazonSwfHelpers.PauseRequest(paymentDto.AmazonMessage.TaskToken, paymentDto);
                        status = TransactionStatus.Pending.GetStringValue();
                    }
                    else
                    {
                        // Non-virtual payments call the gateway in remote mode. On OK, StatusId
                        // becomes Success and the saved status string becomes Successful, or
                        // Redirected when the gateway needs the user sent elsewhere.
                        var vconnectResponse = gateway.Pay(vpos, true, "", GatewayCallMode.Remote.GetStringValue());
                        if (vconnectResponse.StatusCode == VConnectResultStatus.OK)
                        {
                            response.StatusId = TransactionStatus.Success.GetIntValue();
                            status = TransactionStatus.Successful.GetStringValue();

                            if (gateway.RequiresRedirection)
                            {
                                // For redirecting gateways the URL and the gateway's form inputs
                                // are returned. A null or empty input list becomes an empty list,
                                // so callers can always enumerate Inputs.
                                url = vconnectResponse.RedirectionResponse.Url;
                                var hasInputs = vconnectResponse.RedirectionResponse.Inputs != null &&
                                                vconnectResponse.RedirectionResponse.Inputs.Any();

                                response.Inputs = hasInputs ? vconnectResponse.RedirectionResponse.Inputs.Select(a => new KeyValuePair<string, string>(a.Name, a.Value)) : new List<KeyValuePair<string, string>>();
                                status = TransactionStatus.Redirected.GetStringValue();
                            }

                            response.Url = url;

                        }
                        else
                        {
                            status = TransactionStatus.Failed.GetStringValue();
                            // The failure message prefers the gateway's Error detail and falls
                            // back to the exception message when Error is null.
                            response.StatusMessage = vconnectResponse.Error == null ? vconnectResponse.Exception.Message : vconnectResponse.Error.ExceptionMessage;
                            response.StatusId = TransactionStatus.Failed.GetIntValue();
                        }
                    }


                    // The write scope's option is computed from the same contact input. The
                    // payment row is saved in every non-cancelled path, whatever the outcome.
                    var scopeOption = DataHelpers.GetScopeOption(getInput(scope, paymentDto.ContactId));
                    using (var subScope = DbContextScopeFactory.Create(scopeOption))
                    {
                        PaymentHelper.SavePayment(subScope, paymentDto.ContactId, tranKey, paymentDto.Channel, paymentDto.Amount, paymentDto.CurrencyId, paymentDto.PaymentMethod, status, paymentDto);

                        // A transaction record is added only when there is a redirect URL, the
                        // payment is virtual terminal, or the status is Successful. A failed
                        // gateway call therefore leaves only the payment row. Example: OK with
                        // redirection sets url and status Redirected, so both records are saved.
                        if (!string.IsNullOrWhiteSpace(url) ||
                            paymentDto.IsVirtualTerminal || status == TransactionStatus.Successful.GetStringValue())
                            SaveTransaction(subScope, paymentDto.ContactId, tranKey, paymentDto.Channel, paymentDto.Amount, paymentDto.CurrencyId, paymentDto.PaymentMethod, status,
                                GetOtherInfo(paymentDto, false));
                    }
                }
            }

            // A URL containing '#' is replaced by the value of the redirect_uri input when one
            // exists. A default KeyValuePair has a null Key, which marks it as absent.
            // SingleOrDefault throws if more than one redirect_uri input is present.
            if (!string.IsNullOrEmpty(response.Url) && response.Url.Contains("#"))
            {
                var redirect_uri = response.Inputs.SingleOrDefault(a => a.Key == "redirect_uri");
                if (redirect_uri.Key != null)
                    response.Url = redirect_uri.Value;
            }

            // When the caller asked for an HTTP response, the user is redirected to the final URL,
            // and the DTO is still returned.
            if (paymentDto.IsHTTPResponse)
                HttpContextHelper.RedirectUser(response.Url);

            return response;
        }

        /// <summary>
        /// Handles the gateway's callback for a transaction key. The contact code is the text
        /// between the first 'CT' and any next one; for example 'XYZCT42' splits into 'XYZ' and
        /// '42', giving '42'. The new status is written in a separate writable scope, and the
        /// number of saved changes is returned as Id. Every other case returns Id 0 with a message.
        /// </summary>
        public StatusDto PaymentResponse(string tranKey, string responsedata)
        {
            var statusDto = new StatusDto();
            string message = "";

            using (var scope = DbContextScopeFactory.CreateReadOnly())
            {
                var items = tranKey.Split(new string[] { "CT" }, StringSplitOptions.None);//This to find contact code
                if (items.Length > 1)
                {
                    var contact = scope.DbContexts.Get<HCoreContext>().tbContact.SingleOrDefault(a => a.ContactCode == items[1]);
                    var input = getInput(scope, contact.Id);

                    var payments = scope.DbContexts.Get<WorkflowContext>().Payment.Where(a => a.CustomVariable == tranKey).ToList();
                    // Only the first row's status is checked. A key whose payments are already
                    // past Pending gets the 'already updated' message below and is not
                    // overwritten.
                    if (payments.Any() && payments[0].StatusId == TransactionStatus.Pending.GetIntValue())
                    {
                        // The raw response is parsed as a VPOS response, and its own signature
                        // check is tried first.
                        var posResponse = new VPOSResponse(responsedata);
                        bool isValidData = posResponse.CheckSignature() ? true : false;
                        if (isValidData)
                        {
                            int pStatusId = TransactionStatus.Successful.GetIntValue();
                            using (var db = DbContextScopeFactory.Create())
                            {
                                // Rows are read again through the writable scope so the status and
                                // serialized response data are tracked and saved. The rows read
                                // above came from the read-only scope.
                                payments = db.DbContexts.Get<WorkflowContext>().Payment.Where(a => a.CustomVariable == tranKey).ToList();
                                foreach (var payment in payments)
                                {
                                    payment.StatusId = pStatusId;
                                    payment.ChannelResponse = JsonHelper.Convert(posResponse.Data);
                                }

                                statusDto.Id = db.SaveChanges(input.UserId).Count;
                                statusDto.Message = displayMessageProvider.GetDisplayMessage("PA_7", "Payment successful.");
                            }
                        }
                        else
                        {
                            // When the VPOS signature check fails, the response is validated again
                            // by the gateway of the payment's channel. If that passes, the raw
                            // response string is stored and the rows are marked Successful. The
                            // PA_8 message is set either way, and Id is not assigned when the
                            // check fails.
                            using (var db = DbContextScopeFactory.Create())
                            {
                                var channel = scope.DbContexts.Get<WorkflowContext>().Payment.Where(a => a.CustomVariable == tranKey).Select(p => p.Channel).FirstOrDefault();
                                var gateway = GatewayFactory.CreateGateway(channel, input.CompanyId);
                                if (gateway.ValidateSignature(responsedata))
                                {
                                    payments = db.DbContexts.Get<WorkflowContext>().Payment.Where(a => a.CustomVariable == tranKey).ToList();
                                    foreach (var payment in payments)
                                    {

                                        payment.ChannelResponse = responsedata;
                                        payment.StatusId = TransactionStatus.Successful.GetIntValue();

                                    }

                                    statusDto.Id = db.SaveChanges(input.UserId).Count;
                                }

                            }
                            statusDto.Message = displayMessageProvider.GetDisplayMessage("PA_8",
                                "Payment processed but we detected a unauthorized update on your payment.");
                        }

                        return statusDto;
                    }
                    // Reaching here with payments means the first row was not Pending. With no
                    // payments the message stays empty.
                    if (payments.Any())
                        message = "Transaction Token has already been updated with status " +
                                  payments[0].Status;
                }
                else
                    message = "Invalid transaction request";
            }

            statusDto.Id = 0;
            statusDto.Message = message;

            return statusDto;
        }

        /// <summary>
        /// Lists non-archived payments filtered by the search DTO and, when a status id above zero
        /// is given, by that status. Results are ordered by invoice and then newest date, converted
        /// to DTOs, and given UTC dates. Two result shapes follow, depending on IsActivePayment.
        /// </summary>
        public PaymentsDto GetAllPayments(PaymentsSearchDto paymentSearch)
        {
            using (var scope = DbContextScopeFactory.CreateReadOnly())
            {
                var getPayments = scope.DbContexts.Get<WorkflowContext>().Payment.Where(a => !a.IsArchived);
                getPayments = SearchPayments(getPayments, paymentSearch);

                if (paymentSearch.PaymentStatusId > 0)
                    getPayments = getPayments.Where(a => a.StatusId == paymentSearch.PaymentStatusId);

                getPayments = getPayments.OrderBy(a => a.InvoiceId).ThenByDescending(a => a.Date);
                var payments = getPayments.ToList();

                var paymentDtos = payments.Select(payment => PaymentHelper.ToDto(payment)).ToList();
                paymentDtos.ForEach(a => a.Date = a.Date.ToUniversalTime());
                // Active-payment searches return only invoice-linked payments. First- and
                // second-order confirmations go in AscConfirmations and coupons in AscCoupons,
                // each ordered by invoice id. PaymentDtos and TotalRecords are left unset.
                if (paymentSearch.IsActivePayment)
                {
                    return new PaymentsDto
                    {
                        AscConfirmations = paymentDtos.Where(a => a.InvoiceId > 0 &&
                            (a.PaymentTypeId == PaymentTypeId.FirstOrderConfirmation.GetIntValue() ||
                            a.PaymentTypeId == PaymentTypeId.SecondOrderConfirmation.GetIntValue()))
                            .OrderBy(a => a.InvoiceId).ToList(),
                        AscCoupons = paymentDtos.Where(a => a.InvoiceId > 0 && a.PaymentTypeId == PaymentTypeId.Coupon.GetIntValue()).OrderBy(a => a.InvoiceId).ToList()
                    };
                }

                // Otherwise purchase-order payments and then appointment payments are moved out of
                // the main list, so TotalRecords counts only payments linked to neither. PO
                // payments are returned in AscConfirmations by PoId, and appointment payments in
                // AscCoupons by AppointmentId. A payment with both ids lands only in the PO group,
                // since it is already gone when appointment payments are picked.
                var poSupplierPayments = paymentDtos.Where(a => a.PoId > 0).ToList();
                if (poSupplierPayments.Any())
                    paymentDtos = paymentDtos.Except(poSupplierPayments).ToList();

                var appPayments = paymentDtos.Where(a => a.AppointmentId > 0).ToList();
                if (appPayments.Any())
                    paymentDtos = paymentDtos.Except(appPayments).ToList();

                return new PaymentsDto
                {
                    TotalRecords = paymentDtos.Count,
                    PaymentDtos = paymentDtos,
                    AscConfirmations = poSupplierPayments.OrderBy(a => a.PoId).ToList(),
                    AscCoupons = appPayments.OrderBy(a => a.AppointmentId).ToList()
                };
            }
        }

        /// <summary>
        ///     Get the details of a payment
        /// </summary>
        /// <returns></returns>            
        public PaymentDto GetPaymentDetails(int paymentId)
        {
            // Single throws when no payment has the given id. Archived payments are not excluded
            // here.
            using (var scope = DbContextScopeFactory.CreateReadOnly())
            {
                var dbPayment = scope.DbContexts.Get<WorkflowContext>().Payment.Single(a => a.Id == paymentId);
                var paymentDto = PaymentHelper.ToDto(dbPayment);
                paymentDto.Date = paymentDto.Date.ToUniversalTime();

                return paymentDto;
            }
        }

        /// <summary>
        ///     Register Payment made by the user.
        /// </summary>
        /// <param name="registerpaymentDto"></param>
        /// <returns></returns>
        public RegisterPaymentsDto RegisterPayment(RegisterPaymentsDto registerpaymentDto)
        {
            // Without a Payment the request goes to RegisterUserPayment. Otherwise the posted
            // payment must reference an appointment or a purchase order, and the appointment wins
            // when both ids are set. An existing Successful payment for the same appointment or PO
            // rejects the request with a Failed status. When a type id above zero is given, that
            // payment must also have the same type.
            SuccessDto successDto;
            if (registerpaymentDto.Payment == null)
                return RegisterUserPayment(registerpaymentDto);
            using (var scope = DbContextScopeFactory.Create())
            {
                var postedPayment = registerpaymentDto.Payment;
                if (postedPayment.AppointmentId > 0)
                {
                    var getPayment =
                        scope.DbContexts.Get<WorkflowContext>()
                            .Payment.Where(a => a.AppointmentId == postedPayment.AppointmentId && a.StatusId == (int)TransactionStatus.Successful)
                            .AsQueryable();

                    if (postedPayment.PaymentTypeId > 0)
                    {
                        getPayment =
                            getPayment.Where(a => a.PaymentTypeId == postedPayment.PaymentTypeId)
                                .AsQueryable();
                    }

                    var paymentEntity = getPayment;

                    if (paymentEntity.Any())
                    {
                        registerpaymentDto.RegisterStatus = new PostResponseDto();
                        registerpaymentDto.RegisterStatus.Status = new StatusDto();
                        registerpaymentDto.RegisterStatus.Status.Status = Failed;
                        registerpaymentDto.RegisterStatus.Status.Message = "Payment already registered for the appointment";
                        return registerpaymentDto;
                    }
                }
                else if (postedPayment.PoId > 0)
                {
                    var getPayment =
                       scope.DbContexts.Get<WorkflowContext>()
                           .Payment.Where(a => a.PoId == postedPayment.PoId && a.StatusId == (int)TransactionStatus.Successful)
                           .AsQueryable();

                    if (postedPayment.PaymentTypeId > 0)
                    {
                        getPayment =
                            getPayment.Where(a => a.PaymentTypeId == postedPayment.PaymentTypeId)
                                .AsQueryable();
                    }

                    var paymentEntity = getPayment;

                    if (paymentEntity.Any())
                    {
                        registerpaymentDto.RegisterStatus = new PostResponseDto();
                        registerpaymentDto.RegisterStatus.Status = new StatusDto();
                        registerpaymentDto.RegisterStatus.Status.Status = Failed;
                        registerpaymentDto.RegisterStatus.Status.Message = "Payment already registered for the supplier";
                        return registerpaymentDto;
                    }
                }
                else
                {
                    registerpaymentDto.RegisterStatus = new PostResponseDto();
                    registerpaymentDto.RegisterStatus.Status = new StatusDto();
                    successDto = registerpaymentDto.RegisterStatus.Status;
                    successDto.Status = Failed;
                    successDto.Message = "Please select an appointment or supplier.";
                    return registerpaymentDto;
                }

                #region Data Validations

                // A default date is left unchanged. Any other posted date is converted to local
                // time before it is mapped onto the entity.
                if (postedPayment.Date != DateTime.MinValue)
                {
                    postedPayment.Date = postedPayment.Date.ToLocalTime();
                }
                // When the checks above set no status, one is created with the Failed status and
                // the select message, and the method goes on to the steps below.
                if (registerpaymentDto.RegisterStatus == null)
                {
                    registerpaymentDto.RegisterStatus = new PostResponseDto();
                    registerpaymentDto.RegisterStatus.Status = new StatusDto();
                    successDto = registerpaymentDto.RegisterStatus.Status;
                    successDto.Status = Failed;
                    successDto.Message = "Please select an appointment or supplier.";
                }

                #endregion

                #region Delete Payments

                List<Payment> dbPaymentsEntityList;
                // Payments listed as deleted are soft-deleted by setting IsArchived. They are
                // committed by the same SaveChanges call as the update below.
                if (registerpaymentDto.DeletedPayments != null && registerpaymentDto.DeletedPayments.Any())
                {
                    var idsdelete = registerpaymentDto.DeletedPayments.Select(x => x.Id).ToList();
                    dbPaymentsEntityList =
                        scope.DbContexts.Get<WorkflowContext>()
                            .Payment.Where(x => idsdelete.Contains(x.Id))
                            .ToList();
                    foreach (var dbPayment in dbPaymentsEntityList)
                        dbPayment.IsArchived = true;
                }

                #endregion

                #region Add/Update Payments

                if (registerpaymentDto.RegisterStatus == null)
                    return registerpaymentDto;
                // All payments with the same appointment and PO ids are loaded, for example
                // appointment 5 with PO 0. The posted values are mapped onto the first row, and
                // further rows are archived with a UTC timestamp, so one active row remains. With
                // no rows, a new mapped entity is added through a new UnitOfWork repository.
                dbPaymentsEntityList =
                    scope.DbContexts.Get<WorkflowContext>()
                        .Payment.Where(a => a.AppointmentId == postedPayment.AppointmentId && a.PoId == postedPayment.PoId).ToList();
                int dbPaymentEntityCount = dbPaymentsEntityList.Count;
                if (dbPaymentEntityCount > 0)
                {
                    Mapper.Map(postedPayment, dbPaymentsEntityList[0]);
                    for (int i = 1; i < dbPaymentsEntityList.Count; i++)
                    /*Update case. 
                     * There may be some old record that also need to be updated, therefore these records are deleted immediately. 
                     * Only one latest record will be maintained for the appointment.
                     */
                    {
                        dbPaymentsEntityList[i].IsArchived = true;
                        dbPaymentsEntityList[i].ArchivedDate = DateTime.UtcNow;
                    }
                }
                else
                    new UnitOfWork().Repository<Payment>().Add(Mapper.Map<Payment>(postedPayment));
                #endregion

                // Commits the archived and mapped rows tracked by this scope's context.
                scope.DbContexts.Get<WorkflowContext>().SaveChanges();
                var amazonMessage = new AmazonMessageDto();
                // For appointment payments, an OrderPlaced workflow message carrying the payment's
                // invoice id is built and assigned to the Amazon SWF workers after the save.
                if (registerpaymentDto.Payment.AppointmentId > 0)
                {
                    var appointment = scope.DbContexts.Get<WorkflowContext>().Appointment.SingleOrDefault(a => a.Id == registerpaymentDto.Payment.AppointmentId);
                    var sendOrderRequest = new AmazonWorkflowDto();
                    var portalUserId = appointment?.PortalUserId > 0 ? appointment.PortalUserId : DataHelpers.GetPatientUserId();
                    sendOrderRequest.InvoiceId = registerpaymentDto.Payment.InvoiceId;

                    amazonMessage = AmazonSwfHelpers.GetAmazonOrderMessage(ActivityTypeContext.OrderPlaced, sendOrderRequest);
                    AmazonSwfHelpers.AssignTaskToWorkers(amazonMessage);
                }                
            }

            return registerpaymentDto;
        }

        /// <summary>
        ///     Adjust invoice items based on the payments recorded for each invoices of a patient
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public StatusDto AdjustInvoiceItems(int userId, int modifiedBy)
        {
            // Recomputes paid quantities for each item on the user's invoices that have items,
            // then marks invoices paid through SetInvoicePaid. An invoice's paid amount is the sum
            // of its payments whose Status equals Paid, or 0 when there are none. modifiedBy of 0
            // falls back to the session user.
            var statusDto = new StatusDto();
            var successIds = new List<int>();
            var failedIds = new List<int>();

            if (modifiedBy == 0)
                modifiedBy = SessionHelper.UserId;

            using (var scope = DbContextScopeFactory.Create())
            {
                var contactInvoices = scope.DbContexts.Get<WorkflowContext>().Invoice
                  .Where(a => a.UserId == userId && a.InvoiceItems.Any())
                  .Select(a => new
                  {
                      InvoiceId = a.Id,
                      PaidAmt = a.Payment.Where(b => b.Status == Paid).Sum(b => (decimal?)b.Amount) ?? 0,
                      Total = a.Total,
                      ItemIds = a.InvoiceItems.Select(b => b.Id),
                  }).ToList();

                var dbInvoiceItems = new List<InvoiceItems>();

                // Item entities are loaded only when at least one invoice has a paid amount above
                // zero.
                if (contactInvoices.Any(a => a.PaidAmt > 0))
                {
                    var itemIds = contactInvoices.SelectMany(a => a.ItemIds).ToList();
                    dbInvoiceItems = scope.DbContexts.Get<WorkflowContext>().InvoiceItems.Where(a => itemIds.Contains(a.Id)).ToList();
                }

                foreach (var item in contactInvoices)
                {
                    // Each invoice is handled in its own try, so a failure on one puts its id in
                    // failedIds while the rest proceed. Changes made to tracked items before the
                    // failure stay in the context and are saved with the others.
                    try
                    {
                        foreach (var invItemId in item.ItemIds)
                        {
                            var dbInvoiceItem = dbInvoiceItems.Single(a => a.Id == invItemId);
                            // Paid quantity is the item quantity scaled by the paid share of the
                            // invoice total, capped at the full quantity, and 0 when the total is
                            // not positive. Example: quantity 4 with 50 paid of 200 gives 1,
                            // leaving 3 and IsCompleted false. With 300 paid of 200 it gives 6,
                            // capped at 4, so the item is completed.
                            dbInvoiceItem.PaidQuantity = item.Total > 0 ? Math.Min(dbInvoiceItem.Quantity, dbInvoiceItem.Quantity * item.PaidAmt / item.Total) : 0;
                            dbInvoiceItem.ModifiedBy = modifiedBy;
                            dbInvoiceItem.ModifiedDate = DateTime.UtcNow;

                            var balanceQuantity = dbInvoiceItem.Quantity - dbInvoiceItem.PaidQuantity;
                            dbInvoiceItem.IsCompleted = balanceQuantity <= 0;
                        }
                        SetInvoicePaid(scope.DbContexts.Get<WorkflowContext>(), item.InvoiceId, item.PaidAmt);

                        successIds.Add(item.InvoiceId);
                    }
                    catch (Exception ex)
                    {
                        failedIds.Add(item.InvoiceId);
                    }
                }
                // Id holds the count reported by SaveChanges for this scope. The count from a
                // second writable scope's save is added to it afterwards.
                statusDto.Id = scope.DbContexts.Get<WorkflowContext>().SaveChanges(modifiedBy).Count;
            }

            using (var scope = DbContextScopeFactory.Create())
            {
                statusDto.Id += scope.DbContexts.Get<WorkflowContext>().SaveChanges(modifiedBy).Count;
            }

            // The message treats Id as the number of updated invoices and appends the ids that
            // failed. A zero count with some successes gives the 'will be processed' text;
            // otherwise the generic failure text is used.
            if (statusDto.Id > 0)
            {
                statusDto.Message = string.Format("Updated {0} invoices successfully!", statusDto.Id);
                if (failedIds.Any())
                    statusDto.Message += " Unable to update invoices " + string.Join(",", failedIds);
            }
            else if (statusDto.Id == 0 && successIds.Any())
            {
                statusDto.Message =
                    GetDisplayMessage("NCDT", "Your request will be processed.");
            }
            else
            {
                statusDto.Message = GetDisplayMessage("NUR", "Unable to process your request. Please try later.");
            }

            return statusDto;
        }

        #endregion

        /// <summary>
        /// Lists gateway transactions whose refund date, or registration date when there is no
        /// refund, falls in the search range by calendar day, then sorts and pages them by id.
        /// Transactions are grouped per payment, and each group is matched to a Payment row, also
        /// by keyword unless the search is exact. One output DTO per payment gets customer,
        /// currency, custom variables and a credit status. Count is the number of groups, matched
        /// contacts or matched payments, depending on the path taken.
        /// </summary>
        public GatewayTransactionsDto GetAllGatewayTransactions(GatewayTransactionsSearchDto searchDto)
        {
            var gatewayTransactionsDto = new GatewayTransactionsDto();

            using (var scope = DbContextScopeFactory.CreateReadOnly())
            {
                var contextQuery = scope.DbContexts.Get<WorkflowContext>().GatewayTransactions.Where(a =>
                EntityFunctions.TruncateTime(a.RefundDate ?? a.DateRegistered) >=
                EntityFunctions.TruncateTime(searchDto.FromDate) &&
                EntityFunctions.TruncateTime(a.RefundDate ?? a.DateRegistered) <=
                EntityFunctions.TruncateTime(searchDto.ToDate));

                var gateways = QueryHelper.SortAndPaging(contextQuery.Cast<GatewayTransactions>(), a => a.Id, searchDto).ToList();

                var transactions = gateways.Select(gateway => gateway.ToDto()).ToList();

                // Batch transactions without a shipping id are combined with every transaction
                // that has a payment id. A batch transaction that also has a payment id appears
                // twice, once from each filter.
                var transItems = transactions.Where(a => a.IsBatchPayment && a.ShippingId == 0).ToList();
                transItems.AddRange(transactions.Where(a => a.PaymentId > 0));

                int count = 0;
                // Grouping by payment id and registration text merges the gateway rows of one
                // payment that share that text. Groups are ordered by that text, and each group's
                // first element supplies the shared fields below.
                var paymentDtos = transItems.GroupBy(a => new { a.PaymentId, a.DateRegisteredText }, (key, group) => new { Key1 = key, Group = group }).OrderBy(a => a.Key1.DateRegisteredText).Select(g => g.Group.ToList()).ToList();

                var payments = new List<Payment>();
                if (paymentDtos.Any())
                {
                    gatewayTransactionsDto.GetGatewayTransactionDtos = new List<GetGatewayTransactionsDto>();
                    count = paymentDtos.Count();
                }

                var searchExpr = StringHelper.ToSearchExpression(searchDto.Keyword);
                var context = scope.DbContexts.Get<WorkflowContext>();
                foreach (var gateways1 in paymentDtos)
                {
                    // Groups whose first element has no transaction id are skipped. A non-exact
                    // search also requires the payment's id, date, amount or currency to match the
                    // keyword expression.
                    if (string.IsNullOrWhiteSpace(gateways1[0].TransactionId))
                        continue;

                    var item = searchDto.IsExactSearch ? context.Payment.SingleOrDefault(p => p.Id == gateways1[0].PaymentId) :
                        context.Payment.SingleOrDefault(p => p.Id == gateways1[0].PaymentId && searchExpr.StringMatch(p.Id, p.Date.ToString(), p.Amount, p.CurrencyId));

                    if (item == null)
                        continue;

                    payments.Add(item);
                }

                // With customer detail, the contacts of the matched payments are loaded, also
                // filtered by name or reference unless the search is exact. A DTO is built only
                // for groups whose payment's contact is among them. If no contact matches, each
                // group with a transaction id gets a DTO whose customer fields come from its
                // payment's contact.
                if (searchDto.ShowCustomerDetail && payments.Any())
                {
                    var contactIds = payments.Select(p => p.ContactId).ToList();
                    var contacts = searchDto.IsExactSearch ? context.Contact.Where(p => contactIds.Contains(p.Id)).ToList() :
                        context.Contact.Where(p => contactIds.Contains(p.Id) && searchExpr.StringMatch(p.Person.Firstname,
                        p.Person.Lastname, p.Person.DisplayName, p.Reference)).ToList();

                    if (contacts.Any())
                    {
                        gatewayTransactionsDto.GetGatewayTransactionDtos = new List<GetGatewayTransactionsDto>();
                        count = contacts.Count();
                        foreach (var gateways1 in paymentDtos)
                        {

                            if (string.IsNullOrWhiteSpace(gateways1[0].TransactionId))
                                continue;

                            var contactId = context.Payment.Single(p => p.Id == gateways1[0].PaymentId).ContactId;
                            var item = contacts.SingleOrDefault(p => p.Id == contactId);

                            if (item == null)
                                continue;

                            // Date follows the refund date when RefundDate is requested and one is
                            // present; otherwise it is the registration date.
                            var customerDto = new GetGatewayTransactionsDto()
                            {
                                CustomerName = item.Person.DisplayName,
                                CustomerCode = item.Reference,
                                CustomerId = item.Id,
                                TransactionId = gateways1[0].TransactionId,
                                PaymentAmount = gateways1[0].PaymentAmount,
                                AmountRefunded = gateways1[0].AmountRefunded,
                                Date = searchDto.RefundDate ? (gateways1[0].RefundDate ?? gateways1[0].DateRegistered) : gateways1[0].DateRegistered,
                                Gateway = gateways1.Select(t => t.PaymentGateway).Distinct().ToList(),
                                PaymentId = gateways1[0].PaymentId,
                                RefundDate = gateways1[0].RefundDate,
                                DateRegistered = gateways1[0].DateRegistered,
                                Channel = gateways1.Select(t => t.PaymentGateway).Distinct().ToList(),
                                NotifySource = gateways1.Select(n => n.NotifySource).Distinct().ToList(),
                                GatewayCustomVariablePostDto = gateways1.Select(n => n.GatewayCustomVariablePostDto).Distinct().ToList(),
                                GatewayCustomPrimaryVariablePostDto = gateways1.Select(n => n.GatewayCustomPrimaryVariablePostDto).Distinct().ToList(),
                                RefundStatus = gateways1.SelectMany(t => t.RefundStatuses).Distinct().ToList()
                            };

                            gatewayTransactionsDto.GetGatewayTransactionDtos.Add(customerDto);

                            var dbItem = payments.SingleOrDefault(a => a.Id == gateways1[0].PaymentId);
                            customerDto.StatusDescription = dbItem.StatusText.GetStringValue();
                            customerDto.CurrencyId = dbItem.CurrencyId;
                        }
                    }
                    else
                    {
                        gatewayTransactionsDto.GetGatewayTransactionDtos = new List<GetGatewayTransactionsDto>();
                        count = payments.Count();
                        foreach (var gateways1 in paymentDtos)
                        {

                            if (string.IsNullOrWhiteSpace(gateways1[0].TransactionId))
                                continue;

                            var paymentDto = new GetGatewayTransactionsDto()
                            {
                                TransactionId = gateways1[0].TransactionId,
                                PaymentAmount = gateways1[0].PaymentAmount,
                                AmountRefunded = gateways1[0].AmountRefunded,
                                Date = searchDto.RefundDate ? (gateways1[0].RefundDate ?? gateways1[0].DateRegistered) : gateways1[0].DateRegistered,
                                Gateway = gateways1.Select(t => t.PaymentGateway).Distinct().ToList(),
                                PaymentId = gateways1[0].PaymentId,
                                RefundDate = gateways1[0].RefundDate,
                                DateRegistered = gateways1[0].DateRegistered,
                                NotifySource = gateways1.Select(n => n.NotifySource).Distinct().ToList(),
                                GatewayCustomVariablePostDto = gateways1.Select(n => n.GatewayCustomVariablePostDto).Distinct().ToList(),
                                GatewayCustomPrimaryVariablePostDto = gateways1.Select(n => n.GatewayCustomPrimaryVariablePostDto).Distinct().ToList(),
                                RefundStatus = gateways1.SelectMany(t => t.RefundStatuses).Distinct().ToList()
                            };

                            gatewayTransactionsDto.GetGatewayTransactionDtos.Add(paymentDto);

                            var dbItem = payments.SingleOrDefault(a => a.Id == gateways1[0].PaymentId);
                            paymentDto.StatusDescription = dbItem.StatusText.GetStringValue();
                            paymentDto.CurrencyId = dbItem.CurrencyId;
                            paymentDto.CustomerId = dbItem.ContactId;

                            var dbContact = context.Contact.AsNoTracking().Single(c => c.Id == dbItem.ContactId);
                            paymentDto.CustomerName = dbContact.Person.DisplayName;
                            paymentDto.CustomerCode = dbContact.Reference;
                        }
                    }
                }

                if (gatewayTransactionsDto.GetGatewayTransactionDtos == null)
                    gatewayTransactionsDto.GetGatewayTransactionDtos = new List<GetGatewayTransactionsDto>();

                gatewayTransactionsDto.Count = count;
                // Without customer detail, the list is rebuilt as one minimal DTO per matched
                // payment. The enrichment below fills its fields from the payment and its first
                // gateway transaction.
                if (!searchDto.ShowCustomerDetail)
                    gatewayTransactionsDto.GetGatewayTransactionDtos = payments.Select(p => new GetGatewayTransactionsDto { Id = p.Id, PaymentId = p.Id }).ToList();
                var idList = gatewayTransactionsDto.GetGatewayTransactionDtos.Select(a => a.PaymentId);
                // Custom variables for all listed payments are read in one query, then appended to
                // each item per notify-source gateway.
                var custVariables = context.GatewayCustomVariable.Where(c => idList.Contains(c.PaymentId)).ToList();

                gatewayTransactionsDto.GetGatewayTransactionDtos.ForEach(item =>
                {
                    var dbItem = payments.SingleOrDefault(a => a.Id == item.PaymentId);
                    item.CurrencyId = dbItem.CurrencyId;

                    var gateway = transactions.FirstOrDefault(gtwy => gtwy.PaymentId == item.PaymentId);
                    item.NotifySource = gateway.NotifySource;
                    item.GatewayCustomVariablePostDto = gateway.GatewayCustomVariablePostDto;
                    item.GatewayCustomPrimaryCode = gateway.GatewayCustomPrimaryVariablePostDto.Select(i => i.CustomPrimaryCode).ToList();
                    item.Method = ((PaymentMethod)(gateway.Method)).ToString();
                    item.Reference = dbItem.Reference;
                    // Id is replaced with the gateway transaction's id, while PaymentId keeps the
                    // payment's id.
                    item.Id = gateway.Id;

                    if (item.NotifySource != null)
                    {
                        foreach (var t in item.NotifySource)
                        {
                            item.GatewayCustomVariablePostDto.AddRange(custVariables.Where(c => t.Key == c.PaymentGateway && c.PaymentId == item.PaymentId).Select(c => Mapper.Map<GatewayCustomVariablePostDto>(c)));
                        }
                    }

                    // Items built without customer detail still have CustomerId 0 here, so their
                    // customer fields are looked up from the payment's contact.
                    if (item.CustomerId == 0)
                    {
                        item.CustomerId = dbItem.ContactId;
                        var dbContact = context.Contact.AsNoTracking().Single(c => c.Id == dbItem.ContactId);
                        item.CustomerName = dbContact.Person.DisplayName;
                        item.CustomerCode = dbContact.Reference;
                    }

                    var invoices = dbItem.PaymentInvoices;

                    // The credit status compares the amount allocated to invoices with the payment
                    // amount. For example, 80 allocated of 100 gives PARTCREDIT, and 100 or more
                    // gives FULLY PAID CREDITS. A Refund status overrides both.
                    decimal sum = invoices.Sum(i => i.Amount);
                    item.StatusDescription = sum >= dbItem.Amount ? "FULLY PAID CREDITS" : "PARTCREDIT";
                    if (dbItem.StatusId == TransactionStatus.Refund.GetIntValue())
                        item.StatusDescription = "FULLY REFUNDED";

                });
                // The final list is newest registration first. Paging was already applied by id,
                // so only the current page is re-sorted.
                gatewayTransactionsDto.GetGatewayTransactionDtos = gatewayTransactionsDto.GetGatewayTransactionDtos.OrderByDescending(a => a.DateRegistered).ToList();
            }

            return gatewayTransactionsDto;
        }

        #region Private Methods

        /// <summary>
        /// Returns true when the first quantity is strictly less than the second.
        /// </summary>
        private bool StrictSummationMethodToValidationShippingQty(int invoiceItem, int shippingInvoiceItem)
        {
            return invoiceItem < shippingInvoiceItem;
        }
        /// <summary>
        /// Returns true when the first quantity is strictly greater than the second.
        /// </summary>
        private bool StrictSummationMethodToValidationRefundQty(int invoiceItem, int shippingInvoiceItem)
        {
            return invoiceItem > shippingInvoiceItem;
        }
        #endregion
    }
}
