/*
 * Help-desk data shapes: tickets, their responses, categories, attachments, a paged ticket search,
 * and counts of tickets per status. Responses and attachments point back to a ticket through
 * TicketId, and tickets point to a category and a user by id. Results inherit StatusDto; the
 * search types inherit PaginationDto's paging fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Ticket
{
    /// <summary>A help-desk ticket; its Status is Open, Answered or Closed.</summary>
    public class TicketDto : StatusDto
    {
        public int TicketId { get; set; }
        public string TicketNumber { get; set; }
        [Required]
        public string Subject { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// A free string. Nothing in this type restricts it to the three values the summary names,
        /// and the same holds for Priority.
        /// </summary>
        public string Status { get; set; }
        public string Priority { get; set; }
        public int CategoryId { get; set; }
        public int UserId { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    /// <summary>
    /// Adds a status filter and a user filter to the paging fields inherited from PaginationDto.
    /// </summary>
    public class TicketSearchDto : PaginationDto
    {
        public string Status { get; set; }
        public int UserId { get; set; }
    }

    public class TicketsDto : StatusDto
    {
        public List<TicketDto> Tickets { get; set; }
        /// <summary>
        /// Reported apart from the Tickets list. A paged search may fill Tickets with one page
        /// only, so the two counts need not match.
        /// </summary>
        public int TotalRecords { get; set; }
    }

    public class TicketResponseDto : StatusDto
    {
        public int TicketResponseId { get; set; }
        public int TicketId { get; set; }
        public int UserId { get; set; }
        [Required]
        public string Message { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class TicketResponsesDto : StatusDto
    {
        public List<TicketResponseDto> Responses { get; set; }
    }

    public class CategoryDto : StatusDto
    {
        public int CategoryId { get; set; }
        [Required]
        public string DisplayName { get; set; }
        public string Description { get; set; }
    }

    public class CategoriesDto : StatusDto
    {
        public List<CategoryDto> Categories { get; set; }
    }

    /// <summary>
    /// Carries the file inline in the JSON body. Base64 makes the text about four thirds the size
    /// of the raw bytes, so a 3 MB file becomes about 4 MB of text.
    /// </summary>
    public class AttachmentDto : StatusDto
    {
        public int AttachmentId { get; set; }
        public int TicketId { get; set; }
        public string FileName { get; set; }
        /// <summary>The file's bytes, base64-encoded.</summary>
        public string Content { get; set; }
    }

    public class AttachmentsDto : StatusDto
    {
        /// <summary>
        /// The outer TicketId and UserId apply to the whole batch. Nothing here checks that they
        /// match each AttachmentDto's own TicketId.
        /// </summary>
        public int TicketId { get; set; }
        public int UserId { get; set; }
        public List<AttachmentDto> Attachments { get; set; }
    }

    public class TroubleTicketsStatsDto : StatusDto
    {
        public int Open { get; set; }
        public int Answered { get; set; }
        public int Closed { get; set; }
        /// <summary>
        /// Total is a separate field, so nothing in this type makes it equal Open + Answered +
        /// Closed (for example 4 + 2 + 10 = 16).
        /// </summary>
        public int Total { get; set; }
    }
}
