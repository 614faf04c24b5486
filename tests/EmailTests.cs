/*
 * Checks the e-mail second factor. A user with e-mail 2FA signs in and gets an unverified token,
 * and the one-time code is taken from the mail in App.config's pickup folder. Sending that code
 * with PUT auth-tokens marks the token verified and mails a sign-in code.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Configuration;
using System.Net.Http;
using System.Text.RegularExpressions;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Mail through EmailHelperTransaction, into the pickup folder of App.config's mailSettings.</summary>
    public class EmailTests
    {
        public EmailTests()
        {
            DatabaseSchema.EnsureCreated();
        }

        /// <summary>
        /// Resolves the pickup folder against the test's base directory and reads every .eml file
        /// there. Single requires exactly one mail with both the address and the subject, so each
        /// test needs an address of its own.
        /// </summary>
        internal static string MailTo(string address, string subject)
        {
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, smtp.SpecifiedPickupDirectory.PickupDirectoryLocation);
            return Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).Single(m => m.Contains(address) && m.Contains("Subject: " + subject));
        }

        [Fact]
        public void An_email_second_factor_mails_the_code_that_verifies_the_token()
        {
            // A GUID in the address keeps MailTo's match unique across runs, since old mails stay
            // in the folder.
            var email = "otp-" + Guid.NewGuid().ToString("N") + "@localhost";
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().Add(new User { UserName = email, Email = email, Password = "secret", RoleId = 7, IsActive = true, CreatedDate = DateTime.Now });
                uow.Repository<TwoFASetting>().Add(new TwoFASetting { UserId = user.Id, IsEmailEnabled = true, IsEnabled = true });
                scope.Complete();
            }
            var token = ApiCoreTests.SignIn(email, "secret");
            var authToken = (string)token["Token"];
            Assert.False((bool)token["OTPVerified"]);

            // Takes the six digits that follow the fixed sentence in the mail body.
            var otp = Regex.Match(MailTo(email, "Authentication OTP"), @"Login Authentication is (\d{6})").Groups[1].Value;
            var right = ApiStartTests.Send(new HttpRequestMessage(HttpMethod.Put, "auth-tokens?authToken=" + authToken + "&otp=" + otp));

            Assert.Equal(HttpStatusCode.OK, right.StatusCode);
            Assert.True((bool)JObject.Parse(right.Content.ReadAsStringAsync().Result)["OTPVerified"]);
            Assert.Contains("Your sign-in code: " + authToken, MailTo(email, "Sign-in code of " + email));
            // Once the token is verified, the signed-in route must be found, so it can't answer
            // 404.
            Assert.NotEqual(HttpStatusCode.NotFound, ApiCoreTests.Get("auth-tokens?token=x", email, authToken).StatusCode);
        }
    }
}
