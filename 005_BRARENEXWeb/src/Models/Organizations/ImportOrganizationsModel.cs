/*
 * Groups the import forms for Exchange, Skype, SharePoint and Active Directory under one template
 * model, with a boolean per service. Each flag and each sub-model is a separate property, and
 * nothing here links a flag to its model or keeps the flags exclusive.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.ActiveDirectory;
using BRARENEX.Web.Models.Skype;

namespace BRARENEX.Web.Models.Organizations
{
    public class ImportOrganizationsModel : TemplateModel
    {
        public ImportOrganizationsModel() { }

        public ImportOrganizationModel ImportExchange { get; set; }
        public ImportSkypeOrganizationModel ImportSkype { get; set; }
        public SharePointSiteModel ImportSharePoint { get; set; }
        public ImportADOrganizationModel ImportActiveDirectory { get; set; }
        public bool IsExchange { get; set; }
        public bool IsSharePoint { get; set; }
        public bool IsSkype { get; set; }
        public bool IsActiveDirectory { get; set; }
    }

    /// <summary>The SharePoint part of the organizations' import.</summary>
    public class SharePointSiteModel
    {
    }
}
