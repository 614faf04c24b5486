using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Setting;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for lookup data: languages, countries, states, card types and progress.
    /// </summary>
    public interface ISettingsTransaction
    {
        /// <summary>
        /// To get languages list
        /// </summary>
        /// <param name="langName">Language for which we want language list</param>
        /// <returns>languages list</returns>
        LanguagesDto GetAllLanguages(string langName = "");

        /// <summary>
        /// To get list of all countries
        /// </summary>
        /// <param name="searchModel">countries search dto</param>
        /// <returns>list of countries</returns>
        CountriesDto GetAllCountries(CountrySearchDto searchModel);

        /// <summary>
        /// To get list of all states of given country
        /// </summary>
        /// <param name="input">given country id</param>
        /// <returns>list of states</returns>
        StatesDto GetAllStates(int input);

        /// <summary>
        /// Items are looked up by their system name.
        /// </summary>
        TypesItemsDto GetTypeItems(string systemName);

        CreditCardTypesDto GetCreditCardTypes();

        CreditCardTypesDto GetUserCreditCardTypes(int userId);

        /// <summary>
        /// Finds the card type from the card number itself.
        /// </summary>
        CreditCardTypeDto GetCreditCardTypeId(string creditCardNo);

        ProgressBarDto ProgressBar(ProgressBarSearchDto progressBar);
    }
}
