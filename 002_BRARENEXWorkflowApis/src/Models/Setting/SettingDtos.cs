namespace BRARENEX.Workflow.Apis.Models.Setting
{
    /// <summary>The DTOs ISettingsTransaction names (it is called by nothing yet, so they carry no members).</summary>
    public class LanguagesDto
    {
    }

    public class CountrySearchDto
    {
    }

    public class CountriesDto
    {
    }

    public class StatesDto
    {
    }

    public class TypesItemsDto
    {
    }

    public class CreditCardTypesDto
    {
    }

    public class CreditCardTypeDto
    {
    }

    public class ProgressBarSearchDto
    {
    }

    public class ProgressBarDto
    {
    }
}
