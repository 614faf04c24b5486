/*
 * Mail templates, a search by template name, and a page of them with its total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.EmailTemplates
{
    /// <summary>A mail template: the subject and body the panel's mails of that name are built from.</summary>
    public class EmailTemplateDto
    {
        /// <summary>
        /// Unlike the page type, this class does not inherit StatusDto, so a single template
        /// carries no status members.
        /// </summary>
        public int EmailTemplateId { get; set; }

        [Required]
        public string TemplateName { get; set; }

        /// <summary>
        /// Read-only mirror of TemplateName, recomputed on each read, so it always equals it.
        /// </summary>
        public string DisplayName => TemplateName;

        public string Subject { get; set; }

        public string TemplateBody { get; set; }

        public int OwnerId { get; set; }

        public int LastModifiedByUserId { get; set; }

        public DateTime DateLastModifiedUtc { get; set; }
    }

    public class EmailTemplateSearchDto : PaginationDto
    {
        public string TemplateName { get; set; }
    }

    public class EmailTemplatesDto : StatusDto
    {
        public List<EmailTemplateDto> EmailTemplates { get; set; }

        public int TotalRecords { get; set; }
    }
}
