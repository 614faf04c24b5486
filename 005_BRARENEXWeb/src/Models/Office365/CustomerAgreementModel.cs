using System;
using System.Web;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Office365
{
  /// <summary>
  /// Model to help accept Live partner agreements
  /// </summary>
  public class CustomerAgreementModel : TemplateModel
  {
    public CustomerAgreementModel()
    {
    }

    /// <summary>The agreement of the organization as the API keeps it (empty until one is accepted).</summary>
    public CustomerAgreementModel(BRARENEX.Web.Models.User.UserDetailsModel user, BRARENEX.Web.Models.Resource.CustomerAgreementResourceModel agreement)
    {
      OrganizationId = agreement.OrgId;
      FirstName = agreement.FirstName;
      LastName = agreement.LastName;
      Email = agreement.Email;
      PhoneNumber = agreement.PhoneNumber;
      DateAgreed = agreement.DateAgreed;
      AgreementAccepted = agreement.AgreementAccepted;
    }

    /// <summary>
    /// Gets or sets the id of the organization
    /// </summary>
    public int OrganizationId { get; set; }
     
    /// <summary>
    /// Gets or sets the first name of the person accepting the agreement
    /// </summary>
    [LocalizedRequired("update-office365agreement", "JS1")]
    public String FirstName { get; set; }

    /// <summary>
    /// Gets or sets the last name of the person accepting the agreement
    /// </summary>
    [LocalizedRequired("update-office365agreement", "JS2")]
    public String LastName { get; set; }

    /// <summary>
    /// Gets or sets the email of the person accepting the agreement
    /// </summary>
     [LocalizedRequired("update-office365agreement", "JS3")]
    public String Email { get; set; }

    /// <summary>
    /// Gets or sets the phone number of the person accepting the agreement
    /// </summary>
    public String PhoneNumber { get; set; }

    /// <summary>
    /// Gets or sets the date which the agreement was accepted
    /// </summary>
    public DateTime DateAgreed { get; set; }

    /// <summary>
    /// Gets or sets if this is a database update
    /// </summary>
    public Boolean IsDbUpdate { get; set; }

    /// <summary>
    /// Gets or sets if the agreement has been accepted
    /// </summary>
    public Boolean AgreementAccepted { get; set; }
  }
}
