using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.GandiContact
{
    /// <summary>The countries a contact may be in: the regions .NET knows, by ISO code.</summary>
    public class Countries
    {
        public List<SelectListItem> LoadCountrySelectList()
        {
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => { try { return new RegionInfo(c.Name); } catch (System.ArgumentException) { return null; } })
                .Where(r => r != null && r.TwoLetterISORegionName.Length == 2)
                .GroupBy(r => r.TwoLetterISORegionName).Select(g => g.First())
                .OrderBy(r => r.EnglishName)
                .Select(r => new SelectListItem { Text = r.EnglishName, Value = r.TwoLetterISORegionName })
                .ToList();
        }
    }

    /// <summary>The states of a country. No list of states is shipped here: a contact's state is typed in.</summary>
    public class State
    {
        public List<SelectListItem> LoadStatesFromCountryCode(string countryCode)
        {
            return new List<SelectListItem>();
        }
    }
}
