/*
 * Turns the mailbox pages' queued operations into direct calls on the API's exchange/mailboxes
 * routes. A page hands in a serialized QueuedOperationModel, and its key chooses the route. The
 * key also decides which ParamValue field holds the payload and whether that payload is JSON or
 * XML. Send posts the JSON body and maps the HTTP answer into a StatusModel. The in-progress
 * checks read the API's queued-operations list, or probe a mailbox's PST request routes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Fantas;
using BRARENEX.Web.Models.QueuedOperation;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The mailbox pages' queued operations. The API queues a mailbox's work itself on the routes of each
    /// job (exchange/mailboxes...), so raising one calls the route of its job (QueuedOperationKeyID) with
    /// the values the page put in it; the running ones are read from the API's queued operations.
    /// </summary>
    public partial class QueuedOperationServiceClient
    {
        /// <summary>
        /// Prefix for every mailbox route that this client builds.
        /// </summary>
        private const string Mailboxes = "exchange/mailboxes";

        public StatusModel RaiseQueuedOperation(string queuedOperation)
        {
            // Casting the key id to the enum lets unknown ids reach the default case rather than
            // throwing.
            var op = JsonConvert.DeserializeObject<QueuedOperationModel>(queuedOperation);
            switch ((QueuedOperationKeys)op.QueuedOperationKeyID)
            {
                // When ParamValue1 starts with "[", it is read as a JSON array of mailboxes. Any
                // other value succeeds with code 200 and makes no call.
                case QueuedOperationKeys.CreateMailbox:
                    // One mailbox was made by the add form's own call; a bulk upload sends its list.
                    return op.ParamValue1 != null && op.ParamValue1.StartsWith("[")
                        ? Send(HttpMethod.Post, Mailboxes + "/bulk", new { op.OrganizationId, MailboxType = ExchangeMailboxType.UserMailbox.ToString(), CsvUploadDetail = BulkMailboxes(op.ParamValue1) })
                        : new StatusModel { Code = 200, IsSuccessful = true };
                case QueuedOperationKeys.UpdateExchangeMailboxes:
                    // Each mailbox is cut down to its e-mail address and display name before the
                    // PUT.
                    return Send(HttpMethod.Put, Mailboxes + "/" + op.OrganizationId + "/bulk", new { ExchangeRecipients = BulkMailboxes(op.ParamValue1).Select(x => new { x.EmailAddress, x.DisplayName }) });
                case QueuedOperationKeys.PreviewBulkMailbox:
                    // Nothing is sent for a preview.
                    return new StatusModel { Code = 200, IsSuccessful = true };
                case QueuedOperationKeys.ExportExchangeMailboxToPst:
                    // The export request comes as XML in ParamValue4, but the import request comes
                    // in ParamValue3.
                    var export = FromXml<ExchangeMailboxExportRequestModel>(op.ParamValue4);
                    return Send(HttpMethod.Post, Mailboxes + "/pst-export", new { export.MailboxId, export.PstExportPath, export.ServerRoleId });
                case QueuedOperationKeys.ImportPstFileToExchangeMailbox:
                    var import = FromXml<ExchangeMailboxImportRequestModel>(op.ParamValue3);
                    // ImportPath is sent both as PstImportPath and as UploadNSPath. A new GUID is
                    // made on each raise, so raising the same import twice gives two request
                    // names.
                    return Send(HttpMethod.Post, Mailboxes + "/pst-import", new { MailboxId = import.ID, PstImportPath = import.ImportPath, import.ServerRoleId, RequestNameGuid = Guid.NewGuid().ToString(), ImportDetails = new { UploadNSPath = import.ImportPath } });
                case QueuedOperationKeys.SetUserPhoto:
                    var photo = JsonConvert.DeserializeObject<ExchangeMailboxSetUserPhotoRequesModel>(op.ParamValue1);
                    // The photo path is checked on the web server's own disk. A missing file
                    // returns 404 with IsSuccessful left false, and the API is not called.
                    // Otherwise the whole file is read into memory and sent.
                    return !File.Exists(photo.PhotoPath)
                        ? new StatusModel { Code = 404, Message = "The photo file " + photo.PhotoPath + " is not found" }
                        : Send(HttpMethod.Post, Mailboxes + "/set-userphoto", new { MailboxId = photo.ID, PictuureBytes = File.ReadAllBytes(photo.PhotoPath) });
                case QueuedOperationKeys.RemoveUserPhoto:
                    // The mailbox ID goes in the route; Send still posts a "{}" body.
                    return Send(HttpMethod.Post, Mailboxes + "/" + JsonConvert.DeserializeObject<ExchangeMailboxRemoveUserPhotoRequestModel>(op.ParamValue1).ID + "/remove-userphoto", null);
                case QueuedOperationKeys.ChangeMailboxToShared:
                case QueuedOperationKeys.ChangeMailboxToUser:
                    // Shared and user conversions share one path; the enum's name, for example
                    // "SharedMailbox", becomes the last route segment.
                    var type = op.QueuedOperationKeyID == (int)QueuedOperationKeys.ChangeMailboxToShared ? ExchangeMailboxType.SharedMailbox : ExchangeMailboxType.UserMailbox;
                    // ParamValue1 must be a JSON object whose "mailboxId" reads as an int.
                    return Send(HttpMethod.Put, Mailboxes + "/" + (int)JObject.Parse(op.ParamValue1)["mailboxId"] + "/change-type/" + type, null);
                default:
                    // An unknown key gives a 400 status; nothing is sent.
                    return new StatusModel { Code = 400, Message = "No job is known for the queued operation key " + op.QueuedOperationKeyID };
            }
        }

        /// <summary>Whether an operation of the caller is still running on the API.</summary>
        public QueuedOperationStatusModel GetQueuedOperationStatus(int operationType) => new QueuedOperationStatusModel
        {
            IsInProgress = ((GetAsJsonAndDeserialize<JObject>("queued-operations")["data"]?["QueuedOperations"] as JArray) ?? new JArray())
                .Any(x => (int?)x["StatusId"] == (int)BRARENEX.Common.Constants.QueuedOperationStatus.InProgress)
        };

        /// <summary>The PST requests (export, import) of the mailbox still running, as the API's pst-queued-op answers them.</summary>
        public OperationResult<List<QueuedOperationModel>> GetOperationsInProgress(string queuedOperationKeys, string itemId)
        {
            var running = new List<QueuedOperationModel>();
            // queuedOperationKeys is a JSON array of ints. Keys other than PST export and import
            // are skipped.
            foreach (var key in JsonConvert.DeserializeObject<int[]>(queuedOperationKeys))
            {
                var opType = key == (int)QueuedOperationKeys.ExportExchangeMailboxToPst ? "MbxPstExportRequest" : key == (int)QueuedOperationKeys.ImportPstFileToExchangeMailbox ? "MbxPstImportRequest" : null;
                if (opType == null) continue;
                // A success status on the probe counts as a running request. Any other status just
                // leaves that key out.
                using (var response = HttpRequest.GetAsync(Mailboxes + "/" + itemId + "/" + opType + "/pst-queued-op").Result)
                    if (response.IsSuccessStatusCode)
                        running.Add(new QueuedOperationModel { QueuedOperationKeyID = key, ParamValue1 = itemId });
            }
            // IsSuccess is always true; failed probes only shorten the list.
            return new OperationResult<List<QueuedOperationModel>> { IsSuccess = true, Data = running };
        }

        /// <summary>
        /// The operation of this kind as the pages raise it. The API keeps no Office 365 tenant for an
        /// Exchange organization, so it carries no MSOL organization id.
        /// </summary>
        public OperationResult<List<QueuedOperationModel>> GetQueuedOperation(int operationType) =>
            new OperationResult<List<QueuedOperationModel>> { IsSuccess = true, Data = new List<QueuedOperationModel> { new QueuedOperationModel { OperationType = operationType } } };

        private static List<ExgMailboxModel> BulkMailboxes(string json) => JsonConvert.DeserializeObject<List<ExgMailboxModel>>(json ?? "[]")
            .Select(x => new ExgMailboxModel { OrganizationId = x.OrganizationId ?? 0, DisplayName = x.DisplayName, UserName = x.UserName ?? x.Name, EmailAddress = x.EmailAddress ?? x.SecondaryEmail, DomainName = x.DomainName ?? (x.EmailAddress ?? x.SecondaryEmail)?.Split('@').Last() }).ToList();

        private static T FromXml<T>(string xml)
        {
            // The XML root must match what XmlSerializer expects for T.
            using (var reader = new StringReader(xml))
                return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
        }

        private StatusModel Send(HttpMethod method, string route, object input)
        {
            // A null input still sends "{}" as a JSON body, so every method, DELETE included,
            // carries content.
            var request = new HttpRequestMessage(method, route) { Content = new StringContent(input == null ? "{}" : JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json") };
            using (var response = HttpRequest.SendAsync(request).Result)
            {
                var text = response.Content?.ReadAsStringAsync().Result;
                // Only a body starting with "{" is parsed. Any other body leaves Message null.
                var body = text != null && text.StartsWith("{") ? JObject.Parse(text) : null;
                return new StatusModel { Code = (int)response.StatusCode, IsSuccessful = response.IsSuccessStatusCode, Message = (string)body?["Message"] ?? (string)body?["StatusMessage"] };
            }
        }
    }
}
