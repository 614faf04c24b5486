using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Common.Connector
{
    /// <summary>The checks of a customer's fields before the users pages send it.</summary>
    public static class ParamValidation
    {
        public class TelTypeStatus
        {
            /// <summary>1 when the number could not be checked.</summary>
            public int ErrorCode { get; set; }
            public bool Value { get; set; }
            public string ErrorMessage { get; set; }
        }

        public class ValidationResult
        {
            public bool Value { get; set; }
            /// <summary>The text id (an EnumCustomerParameters value) of the first field missing.</summary>
            public int ResultValue { get; set; }
        }

        private static readonly Dictionary<EnumCustomerParameters, string> Fields = new Dictionary<EnumCustomerParameters, string>
        {
            { EnumCustomerParameters.PasswordMandatoryForProfileCustomer, "Password" },
            { EnumCustomerParameters.BusinessNameMandatory, "Company" },
            { EnumCustomerParameters.AddressMandatory, "Address" },
            { EnumCustomerParameters.Zip5Mandatory, "ZipCode" },
            { EnumCustomerParameters.CountryMandatory, "CountryId" },
            { EnumCustomerParameters.StateMandatory, "StateProvince" },
            { EnumCustomerParameters.CityMandatory, "City" },
            { EnumCustomerParameters.BillingFirstNameMandatory, "BillingFirstName" },
            { EnumCustomerParameters.BillingLastNameMandatory, "BillingLastName" },
            { EnumCustomerParameters.EnterEmailTypeSelectionMandatory, "Email" }
        };

        private static readonly EnumCustomerParameters[] AddressFields =
        {
            EnumCustomerParameters.AddressMandatory, EnumCustomerParameters.Zip5Mandatory, EnumCustomerParameters.StateMandatory, EnumCustomerParameters.CityMandatory
        };

        /// <summary>
        /// A telephone number ("TEL") or mobile number ("CELL"): none, or digits with spaces, dashes,
        /// dots, brackets and a leading +.
        /// </summary>
        public static TelTypeStatus Validate_TelnumberType(ConfigurationServiceClient client, string number, string puid, string type)
        {
            var valid = string.IsNullOrWhiteSpace(number) || Regex.IsMatch(number.Trim(), @"^\+?[0-9][0-9 ().-]{3,}$");
            return new TelTypeStatus { Value = valid, ErrorMessage = valid ? null : "'" + number + "'" };
        }

        /// <summary>
        /// Each parameter names a field that must be filled; the address fields only when the
        /// country has mandatory parameters. A parameter with no field on the model is not checked.
        /// </summary>
        public static ValidationResult ValidateCustomerParamater(object model, List<KeyValuePair<int, string>> parameters, bool hasParameter, string region)
        {
            foreach (var parameter in parameters.Select(p => (EnumCustomerParameters)p.Key))
            {
                if (!Fields.TryGetValue(parameter, out var field) || !hasParameter && AddressFields.Contains(parameter)) continue;
                // A user that exists keeps its password: it is asked only of a new one.
                if (parameter == EnumCustomerParameters.PasswordMandatoryForProfileCustomer && model.GetType().GetProperty("IsAddUser")?.GetValue(model) as bool? == false) continue;
                var property = model.GetType().GetProperty(field);
                var value = property?.GetValue(model);
                if (property != null && (value == null || value is string text && string.IsNullOrWhiteSpace(text)))
                {
                    return new ValidationResult { Value = false, ResultValue = (int)parameter };
                }
            }
            return new ValidationResult { Value = true };
        }
    }

    /// <summary>The users pages' texts, read from the captions (page "user"); a missing one shows its key.</summary>
    public static class Translation
    {
        private static readonly Localizer.CaptionDelegate Caption = Localizer.Make("user");

        public static string GetTranslatedText(ServiceClientBase client, string key)
        {
            return Caption(key);
        }

        /// <summary>The text of an id: the name the id has among the users pages' outcomes and fields.</summary>
        public static string GetText(int id)
        {
            foreach (var type in new[] { typeof(ModelDataValidation), typeof(ErrorNumber), typeof(Errors), typeof(EnumCustomerParameters) })
            {
                if (Enum.IsDefined(type, id)) return Caption(Enum.GetName(type, id));
            }
            return Caption(id.ToString());
        }

        public static string GetLatestTranslatedText(ConfigurationServiceClient client, string region, int id, int userId)
        {
            return GetText(id);
        }
    }
}
