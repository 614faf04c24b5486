using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.Setting;
using BRARENEX.Web.Models.Shared;
using Settings = BRARENEX.Servers.ServiceContracts.SettingsServiceReference;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The panel's settings that the users pages read: countries, their states and the password
    /// complexity (panel-conf/password-complexity). The API keeps no country states, so the
    /// lists of states are empty and a country is a culture's region of .NET.
    /// </summary>
    public class SettingsServiceClient : ServiceClientBase
    {
        /// <summary>The countries, numbered by their region's id.</summary>
        public DataResponseModel<GetCountryModel> GetCountries()
        {
            var countries = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new RegionInfo(c.Name))
                .GroupBy(r => r.GeoId).Select(g => new GetCountryModel { CountryId = g.Key, CountryName = g.First().EnglishName })
                .OrderBy(c => c.CountryName).ToList();
            return new DataResponseModel<GetCountryModel> { EntityList = countries, TotalCount = countries.Count };
        }

        /// <summary>The states to choose from: the API keeps no country states, so there are none.</summary>
        public StatesModel GetStates(bool isActive, bool isDeleted)
        {
            return new StatesModel();
        }

        /// <summary>The currencies the panel bills in (GET billing/currencies): code and name of each.</summary>
        public List<KeyValuePair<string, string>> GetCurrencies()
        {
            var result = CallOperation("GET billing/currencies");
            return (result.OperationFailed() ? null : result.Data?["Currencies"])?.Select(c => new KeyValuePair<string, string>((string)c["CurrencyCode"], (string)c["CurrencyName"])).ToList()
                ?? new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Whether the panel is licensed: the API's answer for the licence of the panel's first server
        /// (GET license/1) carries the licence service's status code, 200 when it is valid.
        /// </summary>
        public StatusModel GetPanelLicenseStatus()
        {
            var result = CallOperation("GET license/{0}", null, 1);
            var code = result.OperationFailed() ? result.StatusCode : (int?)result.Data?["StatusCode"] ?? 0;
            return new StatusModel { Code = code, IsSuccessful = code == 200, Message = result.ErrorList.FirstOrDefault()?.Message ?? (string)result.Data?["Message"] };
        }

        /// <summary>Whether the country of that ISO code has states to choose from: the API keeps none.</summary>
        public bool InitRequestCheck(string isoCode)
        {
            return false;
        }

        public DataResponseModel<Settings.StateModel> BrowseStates(PagedDataModel model)
        {
            return new DataResponseModel<Settings.StateModel>();
        }

        public DataResponseModel<Settings.StateModel> BrowseSpainStates(PagedDataModel model)
        {
            return new DataResponseModel<Settings.StateModel>();
        }

        public DataResponseModel<Settings.StateModel> GetListCountryStates(PagedDataModel model)
        {
            return new DataResponseModel<Settings.StateModel>();
        }

        /// <summary>
        /// Whether the password meets the panel's complexity (GET panel-conf/password-complexity:
        /// MinPasswordLength, RequireUppercase, RequireLowercase, RequireDigit, RequireSpecialCharacter);
        /// Value "true", or the name of the first setting it breaks.
        /// </summary>
        public UserCreatedDirectoryModel CheckComplexPassword(PagedDataModel model)
        {
            var password = model.Value("Password") ?? string.Empty;
            var result = CallOperation("GET panel-conf/password-complexity");
            var rules = new Dictionary<string, System.Func<string, bool>>
            {
                { "MinPasswordLength", value => !int.TryParse(value, out var length) || password.Length >= length },
                { "RequireUppercase", value => value != "true" || password.Any(char.IsUpper) },
                { "RequireLowercase", value => value != "true" || password.Any(char.IsLower) },
                { "RequireDigit", value => value != "true" || password.Any(char.IsDigit) },
                { "RequireSpecialCharacter", value => value != "true" || password.Any(c => !char.IsLetterOrDigit(c)) }
            };
            foreach (var item in result.OperationFailed() ? Enumerable.Empty<Newtonsoft.Json.Linq.JToken>() : result.Data["ConfigurationItems"] ?? new Newtonsoft.Json.Linq.JArray())
            {
                var name = (string)item["SystemName"];
                if (name != null && rules.TryGetValue(name, out var rule) && !rule(((string)item["Value"] ?? string.Empty).ToLowerInvariant()))
                {
                    return new UserCreatedDirectoryModel { Value = name };
                }
            }
            return new UserCreatedDirectoryModel { Value = "true" };
        }
    }
}
