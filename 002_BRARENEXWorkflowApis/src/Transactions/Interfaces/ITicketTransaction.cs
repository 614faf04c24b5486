/*
 * Declares the ticket contract: tickets, their replies, categories and attachments are added,
 * read, updated or deleted by id or DTO, and ticket statistics are listed from a StatsSearchDto.
 * The delete members take the acting user's id beside the target id and report through StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Ticket;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ITicketTransaction
    {
        TicketsDto GetAllTickets(TicketSearchDto input);
        TicketDto GetTicketDetail(int ticketId);
        StatusDto DeleteTicket(int ticketId, int userId);
        TicketDto AddTicket(TicketDto input);
        TicketDto UpdateTicket(TicketDto input);
        TicketResponseDto ReplyTicket(TicketResponseDto input);
        TicketResponsesDto GetTicketReply(int ticketId);
        CategoryDto AddCategory(CategoryDto input);
        StatusDto DeleteCategory(int categoryId, int userId);
        CategoriesDto GetAllCategory();
        CategoryDto GetCategoryDetail(int categoryId);
        CategoryDto UpdateCategory(CategoryDto input);
        AttachmentsDto AddTicketAttachment(AttachmentsDto input);
        AttachmentsDto GetAllAttachments(int ticketId);
        AttachmentDto GetAttachmentData(int attachmentId);
        TroubleTicketsStatsDto ListStats(StatsSearchDto statsSearchDto);
    }
}
