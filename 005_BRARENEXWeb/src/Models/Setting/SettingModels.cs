/*
 * Country and state records for the settings pages: GetCountryModel adds nothing to CountryModel,
 * and StatesModel wraps a list of states that starts empty.
 */
namespace BRARENEX.Web.Models.Setting
{
    public class CountryModel
    {
        /// <summary>
        /// CountryId and IsDeleted are nullable, so they can be absent, while the int codes and
        /// IsActive fall back to 0 and false.
        /// </summary>
        public int? CountryId { get; set; }
        public string CountryName { get; set; }
        public bool HasMandatoryParameter { get; set; }
        public int CountryCode { get; set; }
        public int StateCode { get; set; }
        public int CityCode { get; set; }
        public bool IsActive { get; set; }
        public bool? IsDeleted { get; set; }
    }

    public class GetCountryModel : CountryModel
    {
    }

    public class StateModel
    {
        public int StateId { get; set; }
        public int CountryId { get; set; }
        public string StateName { get; set; }
        public int StateCode { get; set; }
        /// <summary>
        /// MVC SelectListItem entries for a drop-down list; null until assigned.
        /// </summary>
        public System.Collections.Generic.List<System.Web.Mvc.SelectListItem> State { get; set; }
    }

    public class StatesModel
    {
        public System.Collections.Generic.List<StateModel> States { get; set; } = new System.Collections.Generic.List<StateModel>();
    }
}
