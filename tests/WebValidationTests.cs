/*
 * Checks the conditional validation attributes on the web front end's DatabaseModel by validating
 * single properties with Validator.TryValidateProperty. The model instance goes into the
 * validation context. This lets an attribute compare against another property of the same model,
 * such as CreateDbUser or DbUserPassword.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Databases;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's conditional validation attributes, through a model that carries them.
    /// </summary>
    public class WebValidationTests
    {
        /// <summary>
        /// The value is validated as if it were the named property's value, while the context still
        /// points at the whole model. Only pass or fail is returned; the result messages are
        /// dropped.
        /// </summary>
        private static bool Valid(object model, string property, object value)
        {
            var context = new ValidationContext(model) { MemberName = property };
            return Validator.TryValidateProperty(value, context, new List<ValidationResult>());
        }

        [Fact]
        public void RequiredIfRequiresTheUserNameOnlyWhileAUserIsCreated()
        {
            var model = new DatabaseModel { CreateDbUser = true };
            // A single space counts as missing while CreateDbUser is true.
            Assert.False(Valid(model, nameof(DatabaseModel.DbUserName), " "));
            model.CreateDbUser = false;
            // With CreateDbUser false, even null passes.
            Assert.True(Valid(model, nameof(DatabaseModel.DbUserName), null));
        }

        [Fact]
        public void EqualToRejectsAConfirmationThatDiffersFromThePassword()
        {
            // ConfirmPassword is compared with this DbUserPassword, so only the exact same string
            // passes.
            var model = new DatabaseModel { DbUserPassword = "Secret1!" };
            Assert.False(Valid(model, nameof(DatabaseModel.ConfirmPassword), "Secret2!"));
            Assert.True(Valid(model, nameof(DatabaseModel.ConfirmPassword), "Secret1!"));
        }
    }
}
