/*
 * Tests for the DataAnnotations attributes that make one property's validity depend on another.
 * The web DatabaseModel is checked through Valid, so the attributes declared on a property run
 * against a live instance. The API's RequiredIfAttribute is built directly and run against
 * anonymous objects that carry only the property it compares.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Databases;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's conditional validation attributes, through a model that carries them, and the API's.
    /// </summary>
    public class WebValidationTests
    {
        /// <summary>
        /// Validates one candidate value for one named property and returns only whether it passed;
        /// the collected messages are discarded.
        /// </summary>
        private static bool Valid(object model, string property, object value)
        {
            // The model becomes the context's object instance, which lets conditional attributes
            // read sibling properties such as CreateDbUser; MemberName selects whose attributes
            // run.
            var context = new ValidationContext(model) { MemberName = property };
            return Validator.TryValidateProperty(value, context, new List<ValidationResult>());
        }

        [Fact]
        public void RequiredIfRequiresTheUserNameOnlyWhileAUserIsCreated()
        {
            var model = new DatabaseModel { CreateDbUser = true };
            // A single space is refused while CreateDbUser is true, and a null name is accepted
            // once it is false.
            Assert.False(Valid(model, nameof(DatabaseModel.DbUserName), " "));
            model.CreateDbUser = false;
            Assert.True(Valid(model, nameof(DatabaseModel.DbUserName), null));
        }

        [Fact]
        public void TheApisRequiredIfWithARegexOperatorRequiresTheFieldOnlyWhenTheOtherMatches()
        {
            var match = new BRARENEX.Workflow.Apis.Attributes.Validation.RequiredIfAttribute("Provider", BRARENEX.Workflow.Apis.Attributes.Validation.Operator.RegExMatch, "^office365", "10000000");
            var noMatch = new BRARENEX.Workflow.Apis.Attributes.Validation.RequiredIfAttribute("Provider", BRARENEX.Workflow.Apis.Attributes.Validation.Operator.NotRegExMatch, "^office365", "10000000");
            // Each anonymous object exposes only Provider, which the attribute reads.
            // "office365csp" starts with "office365" and so matches "^office365"; "exchange" does
            // not. A null result from GetValidationResult means valid, so NotRegExMatch requires
            // TenantName in exactly the opposite cases to RegExMatch.
            var csp = new ValidationContext(new { Provider = "office365csp" }) { MemberName = "TenantName" };
            var other = new ValidationContext(new { Provider = "exchange" }) { MemberName = "TenantName" };
            Assert.NotNull(match.GetValidationResult(null, csp));
            Assert.Null(match.GetValidationResult(null, other));
            Assert.Null(noMatch.GetValidationResult(null, csp));
            Assert.NotNull(noMatch.GetValidationResult(null, other));
        }

        [Fact]
        public void EqualToRejectsAConfirmationThatDiffersFromThePassword()
        {
            var model = new DatabaseModel { DbUserPassword = "Secret1!" };
            // The confirmation is compared with the DbUserPassword already set on the model.
            Assert.False(Valid(model, nameof(DatabaseModel.ConfirmPassword), "Secret2!"));
            Assert.True(Valid(model, nameof(DatabaseModel.ConfirmPassword), "Secret1!"));
        }
    }
}
