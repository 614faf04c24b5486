namespace BRARENEX.Web.Models.Setting
{
    public class CountryModel
    {
        public int? CountryId { get; set; }
        public string CountryName { get; set; }
        public bool HasMandatoryParameter { get; set; }
    }

    public class GetCountryModel : CountryModel
    {
    }

    public class StateModel
    {
        public int StateId { get; set; }
        public int CountryId { get; set; }
        public string StateName { get; set; }
    }
}
