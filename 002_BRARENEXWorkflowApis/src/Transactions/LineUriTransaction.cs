/*
 * Stores LineUri rows through UnitOfWork repositories. What a caller may read, delete or assign is
 * limited by Visible: a host sees every row, anyone else only the rows they own or hold. A line
 * URI is refused when the same text is already stored. Bulk adds go one number at a time, each
 * committed on its own, and stop at the first refusal. Results are wrapped by Ok, or by Fail with
 * an HTTP status and a message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The line URIs (telephone numbers, "tel:+number[;ext=n]") recorded for Skype users (LineUri
    /// rows): added by their owner, given to a user, listed and deleted.
    /// </summary>
    public class LineUriTransaction : TransactionBase, ILineUriTransaction
    {
        public LineUriTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private static LineUriDto ToDto(LineUri row) => new LineUriDto
        {
            Id = row.Id, LineURI = row.LineURI, ExtensionNumber = row.ExtensionNumber, ServerRoleId = row.ServerRoleId, OrganizationId = row.OrganizationId,
            DialPlanId = row.DialPlanId, LocationPolicyId = row.LocationPolicyId, SkypeLineServerId = row.SkypeLineServerId, VoicePolicyId = row.VoicePolicyId,
            PstnUsageId = row.PstnUsageId, AssignedTo = row.AssignedTo
        };

        /// <summary>Records the line URI; one already recorded is refused (409).</summary>
        public StatusDto AddLineUri(LineUriDto lineUriDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<LineUri>();
                // The match is on the exact text, so "tel:+100" and "tel:+100;ext=5" count as
                // different URIs.
                if (rows.Any(x => x.LineURI == lineUriDto.LineURI))
                {
                    return Fail(new StatusDto(), HttpStatusCode.Conflict, "Line URI " + lineUriDto.LineURI + " already exists");
                }
                var row = rows.Add(new LineUri
                {
                    LineURI = lineUriDto.LineURI, ExtensionNumber = lineUriDto.ExtensionNumber, ServerRoleId = lineUriDto.ServerRoleId, OrganizationId = lineUriDto.OrganizationId,
                    DialPlanId = lineUriDto.DialPlanId, LocationPolicyId = lineUriDto.LocationPolicyId, SkypeLineServerId = lineUriDto.SkypeLineServerId,
                    VoicePolicyId = lineUriDto.VoicePolicyId, PstnUsageId = lineUriDto.PstnUsageId, OwnerId = lineUriDto.OwnerId
                });
                scope.Complete();
                // The new row's Id is returned as the Message text.
                return Ok(new StatusDto { Message = row.Id.ToString() });
            }
        }

        public StatusDto AddLineUri(LineUriDto lineUriDto, int apiUserId)
        {
            // The caller's DTO is changed so that it names apiUserId as the owner.
            lineUriDto.OwnerId = apiUserId;
            return AddLineUri(lineUriDto);
        }

        /// <summary>Records BulkLimit line URIs numbered on from the given one (each taken number is refused).</summary>
        public StatusDto AddBulkLineUri(LineUriDto lineUriDto)
        {
            // The text after "tel:+" must be digits only, otherwise long.Parse throws. A URI
            // carrying ";ext=" cannot be used here.
            var number = long.Parse(lineUriDto.LineURI.Substring("tel:+".Length));
            // A BulkLimit of 0 or less still adds one URI. For example, "tel:+100" with BulkLimit
            // 3 adds tel:+100, tel:+101 and tel:+102.
            for (var i = 0; i < System.Math.Max(1, lineUriDto.BulkLimit); i++)
            {
                // The caller's DTO is rewritten on each pass and ends holding the last number.
                // Every row gets the same ExtensionNumber and other fields.
                lineUriDto.LineURI = "tel:+" + (number + i);
                var added = AddLineUri(lineUriDto);
                if (!added.Success)
                {
                    // URIs added before the refused one stay stored, because each AddLineUri
                    // completed its own scope.
                    return added;
                }
            }
            return Ok(new StatusDto());
        }

        /// <summary>The line URIs the user owns or holds; the host sees all.</summary>
        private static IQueryable<LineUri> Visible(int apiUserId)
        {
            // The host flag is read once, before the query, so it enters the filter as a fixed
            // value.
            var all = LoggedInUser.IsHost;
            return new UnitOfWork().Repository<LineUri>().Where(x => all || x.OwnerId == apiUserId || x.AssignedTo == apiUserId);
        }

        public LineUriListDto ListUserLineUris(LineUriSearchDto searchDetails)
        {
            var items = ListUserLineuris(searchDetails, LoggedInUser.UserId);
            return Ok(new LineUriListDto { LineUris = items.Items, TotalRecords = items.TotalItems });
        }

        public ItemListDto<LineUriDto> ListUserLineuris(LineUriSearchDto searchDetails, int apiUserId)
        {
            // Every visible row is loaded and then filtered in memory by a case-sensitive
            // substring match. A null LineURI is matched as an empty string.
            var rows = Visible(apiUserId).ToList().Where(x => string.IsNullOrEmpty(searchDetails?.SearchTerm) || (x.LineURI ?? "").Contains(searchDetails.SearchTerm)).ToList();
            // A PageNumber below 1 is read as page 1. For example, page 2 of size 10 skips 10
            // rows. TotalItems counts every filtered row, not just the page.
            var page = searchDetails == null || !searchDetails.IsPaged ? rows : rows.Skip((System.Math.Max(1, searchDetails.PageNumber) - 1) * searchDetails.PageSize).Take(searchDetails.PageSize);
            return Ok(new ItemListDto<LineUriDto> { Items = page.Select(ToDto).ToList(), TotalItems = rows.Count });
        }

        public LineUriDto GetLineUriDetails(int lineUriId)
        {
            // This overload finds the row by id alone, without the Visible limit.
            var row = new UnitOfWork().Repository<LineUri>().FirstOrDefault(x => x.Id == lineUriId);
            return row == null ? Fail(new LineUriDto(), HttpStatusCode.NotFound, "Line URI not found") : Ok(ToDto(row));
        }

        public LineUriDto GetLineUriDetails(int lineUriId, int apiUserId)
        {
            var row = Visible(apiUserId).FirstOrDefault(x => x.Id == lineUriId);
            return row == null ? SkypeServerCommunication.Check(Fail(new LineUriDto(), HttpStatusCode.NotFound, "Line URI not found")) : Ok(ToDto(row));
        }

        public StatusDto DeleteLineUri(int lineUriId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The row is looked up through Visible, so a non-host can delete only rows it owns
                // or holds.
                var row = Visible(apiUserId).FirstOrDefault(x => x.Id == lineUriId);
                if (row == null)
                {
                    return SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, "Line URI not found"));
                }
                new UnitOfWork().Repository<LineUri>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        /// <summary>
        /// The logged-in user is both the one receiving the URIs and the one whose visibility
        /// applies.
        /// </summary>
        public StatusDto AssignLineUri2User(AssignLineUriListDto assignUriDto) => AssignLineUri2User(LoggedInUser.UserId, assignUriDto, LoggedInUser.UserId);

        /// <summary>Gives the listed line URIs to the user; an unknown one is refused (404) and nothing is given.</summary>
        public StatusDto AssignLineUri2User(int userId, AssignLineUriListDto assignUriDto, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<LineUri>();
                // A null list assigns nothing and still returns Ok.
                foreach (var uri in assignUriDto.LineUrisList ?? Enumerable.Empty<AssignLineUriDto>())
                {
                    // Each URI must be visible to apiUserId. A row already held by someone else is
                    // reassigned with no check.
                    var row = Visible(apiUserId).FirstOrDefault(x => x.Id == uri.LineUriId);
                    if (row == null)
                    {
                        return Fail(new StatusDto(), HttpStatusCode.NotFound, "Line URI " + uri.LineUriId + " not found");
                    }
                    row.AssignedTo = userId;
                    rows.Update(row);
                }
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        public bool CheckIfLineUriAlreadyExistInAssignedUrisList(int lineUriId, int apiUserId) =>
            new UnitOfWork().Repository<LineUri>().Any(x => x.Id == lineUriId && x.AssignedTo != 0);

        public SkypeUserLineUriDto GetSkypeUserLineUri(int lineUriId)
        {
            var uri = new UnitOfWork().Repository<LineUri>().FirstOrDefault(x => x.Id == lineUriId);
            // A URI is Available when AssignedTo is 0, and SkypeUserId is then 0 as well. An
            // unknown id returns null.
            return uri == null ? null : new SkypeUserLineUriDto { Id = uri.Id, Name = uri.LineURI, Available = uri.AssignedTo == 0, SkypeUserId = uri.AssignedTo };
        }
    }
}
