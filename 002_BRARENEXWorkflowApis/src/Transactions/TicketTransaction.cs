/*
 * Manages help-desk tickets with their replies, categories and attachments, and returns DTOs whose
 * Code, Success and Message are stamped by Ok and Result. Writes run inside a UnitOfWorkScope that
 * is completed after all their steps, while most reads use a bare UnitOfWork. Status moves among
 * the Open, Answered and Closed strings: creation sets Open, a reply sets Open or Answered
 * depending on its author, and Closed is stored only when a caller passes it to UpdateTicket.
 * Deleting a ticket removes its replies and attachments before the ticket row. Single-item lookups
 * return null instead of a 404 DTO when the row is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Ticket;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Help-desk tickets (TroubleTickets rows) with their replies, categories and attachments. A
    /// new ticket is Open; a reply by someone other than its opener marks it Answered. Results
    /// carry the HTTP status they answer with in Code (404 for an unknown ticket or category).
    /// </summary>
    public class TicketTransaction : TransactionBase, ITicketTransaction
    {
        /// <summary>
        /// These exact strings are stored in Status and matched by ListStats. A status stored with
        /// other text or casing counts only toward Total.
        /// </summary>
        public const string Open = "Open";
        public const string Answered = "Answered";
        public const string Closed = "Closed";

        public TicketTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Newest first; UserId (the opener) and Status filter when set.</summary>
        public TicketsDto GetAllTickets(TicketSearchDto input)
        {
            // A null search means no filters and no paging.
            input = input ?? new TicketSearchDto();
            var query = new UnitOfWork().Repository<TroubleTickets>().AsQueryable();
            if (input.UserId > 0)
            {
                query = query.Where(x => x.UserId == input.UserId);
            }
            if (!string.IsNullOrEmpty(input.Status))
            {
                query = query.Where(x => x.Status == input.Status);
            }
            // Total is counted after filtering but before paging, so it is the full match count
            // for a pager.
            var total = query.Count();
            query = query.OrderByDescending(x => x.Id);
            if (input.PageSize > 0)
            {
                // Page is 1-based, and values below 1 act as 1. For example, Page 3 with PageSize
                // 20 skips 40 rows and takes 20. A PageSize of 0 or less returns every match.
                query = query.Skip((Math.Max(input.Page, 1) - 1) * input.PageSize).Take(input.PageSize);
            }
            return Ok(new TicketsDto { Tickets = query.ToList().Select(ToDto).ToList(), TotalRecords = total });
        }

        public TicketDto GetTicketDetail(int ticketId)
        {
            var ticket = new UnitOfWork().Repository<TroubleTickets>().Get(ticketId);
            // Null, not a 404 DTO, when the id is unknown.
            return ticket == null ? null : ToDto(ticket);
        }

        public StatusDto DeleteTicket(int ticketId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The existence check comes first, so an unknown id answers 404 without issuing
                // any deletes.
                if (uow.Repository<TroubleTickets>().Get(ticketId) == null)
                {
                    return Result(new StatusDto(), HttpStatusCode.NotFound, "ticket not found");
                }
                // Child rows (replies, then attachments) are deleted before the ticket row, all
                // within the same scope.
                uow.Repository<TicketResponse>().Where(x => x.TicketId == ticketId).Delete();
                uow.Repository<TicketAttachment>().Where(x => x.TicketId == ticketId).Delete();
                uow.Repository<TroubleTickets>().Delete(ticketId, userId);
                scope.Complete();
                return Ok(new StatusDto());
            }
        }

        public TicketDto AddTicket(TicketDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<TroubleTickets>();
                var ticket = new TroubleTickets
                {
                    Subject = input.Subject,
                    Description = input.Description,
                    Priority = input.Priority,
                    CategoryId = input.CategoryId,
                    UserId = input.UserId,
                    CreatedBy = input.UserId,
                    Status = Open,
                    CreatedDate = DateTime.Now
                };
                // The ticket number needs the Id that Add assigns, so the row is inserted first
                // and then updated. Id 42 becomes "T000042"; ids above 999999 keep all their
                // digits, e.g. "T1234567".
                repository.Add(ticket);
                ticket.TicketNumber = "T" + ticket.Id.ToString("D6");
                repository.Update(ticket);
                scope.Complete();
                return ToDto(ticket);
            }
        }

        /// <summary>Changes the subject, description, priority, category and status.</summary>
        public TicketDto UpdateTicket(TicketDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<TroubleTickets>();
                var ticket = repository.Get(input.TicketId);
                if (ticket == null)
                {
                    return Result(input, HttpStatusCode.NotFound, "ticket not found");
                }
                // A null field keeps the stored value, so this works as a partial update. An empty
                // string is not null and does overwrite. A CategoryId of 0 or less keeps the
                // current category, and UserId and TicketNumber never change here.
                ticket.Subject = input.Subject ?? ticket.Subject;
                ticket.Description = input.Description ?? ticket.Description;
                ticket.Priority = input.Priority ?? ticket.Priority;
                ticket.Status = input.Status ?? ticket.Status;
                ticket.CategoryId = input.CategoryId > 0 ? input.CategoryId : ticket.CategoryId;
                ticket.ModifiedDate = DateTime.Now;
                repository.Update(ticket);
                scope.Complete();
                return ToDto(ticket);
            }
        }

        public TicketResponseDto ReplyTicket(TicketResponseDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var ticket = uow.Repository<TroubleTickets>().Get(input.TicketId);
                if (ticket == null)
                {
                    return Result(input, HttpStatusCode.NotFound, "ticket not found");
                }
                // The reply is stored first, and its CreatedDate becomes the ticket's
                // ModifiedDate, so both carry the same timestamp.
                var reply = uow.Repository<TicketResponse>().Add(new TicketResponse { TicketId = ticket.Id, UserId = input.UserId, Message = input.Message, CreatedDate = DateTime.Now });
                // A reply by the ticket's own UserId sets Open, and a reply by anyone else sets
                // Answered. Replying to a Closed ticket therefore reopens it either way.
                ticket.Status = input.UserId == ticket.UserId ? Open : Answered;
                ticket.ModifiedDate = reply.CreatedDate;
                uow.Repository<TroubleTickets>().Update(ticket);
                scope.Complete();
                return ToDto(reply);
            }
        }

        public TicketResponsesDto GetTicketReply(int ticketId)
        {
            // Oldest reply first. An unknown ticket id gives an empty successful list, not a 404.
            var replies = new UnitOfWork().Repository<TicketResponse>().Where(x => x.TicketId == ticketId).OrderBy(x => x.Id).ToList();
            return Ok(new TicketResponsesDto { Responses = replies.Select(ToDto).ToList() });
        }

        public CategoryDto AddCategory(CategoryDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A DisplayName that already exists is added again as a separate category.
                var category = new UnitOfWork().Repository<TicketCategories>().Add(new TicketCategories { DisplayName = input.DisplayName, Description = input.Description });
                scope.Complete();
                return ToDto(category);
            }
        }

        public CategoryDto UpdateCategory(CategoryDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<TicketCategories>();
                var category = repository.Get(input.CategoryId);
                if (category == null)
                {
                    return Result(input, HttpStatusCode.NotFound, "category not found");
                }
                // Both fields are overwritten, nulls included, unlike the keep-if-null rule in
                // UpdateTicket.
                category.DisplayName = input.DisplayName;
                category.Description = input.Description;
                repository.Update(category);
                scope.Complete();
                return ToDto(category);
            }
        }

        public StatusDto DeleteCategory(int categoryId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Tickets that reference the category are not touched. The 404 comes from the
                // delete removing no row.
                var deleted = new UnitOfWork().Repository<TicketCategories>().Where(x => x.Id == categoryId).Delete() > 0;
                scope.Complete();
                return deleted ? Ok(new StatusDto()) : Result(new StatusDto(), HttpStatusCode.NotFound, "category not found");
            }
        }

        public CategoriesDto GetAllCategory()
        {
            return Ok(new CategoriesDto { Categories = new UnitOfWork().Repository<TicketCategories>().OrderBy(x => x.Id).ToList().Select(ToDto).ToList() });
        }

        public CategoryDto GetCategoryDetail(int categoryId)
        {
            var category = new UnitOfWork().Repository<TicketCategories>().Get(categoryId);
            return category == null ? null : ToDto(category);
        }

        public AttachmentsDto AddTicketAttachment(AttachmentsDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                if (uow.Repository<TroubleTickets>().Get(input.TicketId) == null)
                {
                    return Result(input, HttpStatusCode.NotFound, "ticket not found");
                }
                // A null Attachments list adds nothing but still answers with the ticket's current
                // attachments. Every file gets its own row, with the input's UserId and the
                // current time.
                foreach (var attachment in input.Attachments ?? new List<AttachmentDto>())
                {
                    uow.Repository<TicketAttachment>().Add(new TicketAttachment
                    {
                        TicketId = input.TicketId, UserId = input.UserId, FileName = attachment.FileName, Content = attachment.Content, CreatedDate = DateTime.Now
                    });
                }
                scope.Complete();
            }
            // Runs after the scope is disposed, re-reading every attachment of the ticket,
            // including ones added by earlier calls.
            return GetAllAttachments(input.TicketId);
        }

        public AttachmentsDto GetAllAttachments(int ticketId)
        {
            var attachments = new UnitOfWork().Repository<TicketAttachment>().Where(x => x.TicketId == ticketId).OrderBy(x => x.Id).ToList();
            return Ok(new AttachmentsDto { TicketId = ticketId, Attachments = attachments.Select(ToDto).ToList() });
        }

        public AttachmentDto GetAttachmentData(int attachmentId)
        {
            var attachment = new UnitOfWork().Repository<TicketAttachment>().Get(attachmentId);
            return attachment == null ? null : ToDto(attachment);
        }

        /// <summary>Counts by status of the owner's tickets (every ticket when OwnerId is 0).</summary>
        public TroubleTicketsStatsDto ListStats(StatsSearchDto statsSearchDto)
        {
            // Null input or an OwnerId of 0 counts every ticket; otherwise only tickets whose
            // UserId equals OwnerId. Only the Status column is fetched, and the counting happens
            // in memory.
            var ownerId = statsSearchDto?.OwnerId ?? 0;
            var statuses = new UnitOfWork().Repository<TroubleTickets>().Where(x => ownerId == 0 || x.UserId == ownerId).Select(x => x.Status).ToList();
            // Total counts every row, so it exceeds Open + Answered + Closed when some status has
            // other text. Example: statuses Open, Open, Closed and Pending give Open 2, Answered
            // 0, Closed 1 and Total 4.
            return Ok(new TroubleTicketsStatsDto
            {
                Open = statuses.Count(x => x == Open),
                Answered = statuses.Count(x => x == Answered),
                Closed = statuses.Count(x => x == Closed),
                Total = statuses.Count
            });
        }

        /// <summary>
        /// Every mapper goes through Ok, so each returned DTO has Code "200", Success true and a
        /// null Message.
        /// </summary>
        private static TicketDto ToDto(TroubleTickets x) => Ok(new TicketDto
        {
            TicketId = x.Id, TicketNumber = x.TicketNumber, Subject = x.Subject, Description = x.Description, Status = x.Status,
            Priority = x.Priority, CategoryId = x.CategoryId, UserId = x.UserId, CreatedDate = x.CreatedDate
        });

        private static TicketResponseDto ToDto(TicketResponse x) => Ok(new TicketResponseDto { TicketResponseId = x.Id, TicketId = x.TicketId, UserId = x.UserId, Message = x.Message, CreatedDate = x.CreatedDate });

        private static CategoryDto ToDto(TicketCategories x) => Ok(new CategoryDto { CategoryId = x.Id, DisplayName = x.DisplayName, Description = x.Description });

        private static AttachmentDto ToDto(TicketAttachment x) => Ok(new AttachmentDto { AttachmentId = x.Id, TicketId = x.TicketId, FileName = x.FileName, Content = x.Content });

        private static T Ok<T>(T dto) where T : StatusDto => Result(dto, HttpStatusCode.OK, null);

        /// <summary>
        /// Result changes and returns the same DTO instance, so a failing call echoes the caller's
        /// input with Code, Success false and Message filled in.
        /// </summary>
        private static T Result<T>(T dto, HttpStatusCode code, string message) where T : StatusDto
        {
            dto.Code = ((int)code).ToString();
            dto.Success = code == HttpStatusCode.OK;
            dto.Message = message;
            return dto;
        }
    }
}
