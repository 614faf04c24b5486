using System;
using System.Security.Cryptography;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Helper.Enums;
using Xunit;

namespace BRARENEX.Tests
{
    public class CommonTests
    {
        [Fact]
        public void Stored_password_decrypts_to_what_was_encrypted()
        {
            var stored = EncryptionHelper.Encrypt("S3rvice-pässword");

            Assert.NotEqual("S3rvice-pässword", stored);
            Assert.Equal("S3rvice-pässword", EncryptionHelper.Decrypt(stored));
            Assert.Equal("S3rvice-pässword", EncryptDecryptHelper.DecryptString(stored));
        }

        [Fact]
        public void Same_password_is_stored_differently_each_time()
        {
            Assert.NotEqual(EncryptionHelper.Encrypt("secret"), EncryptionHelper.Encrypt("secret"));
        }

        [Fact]
        public void Altered_stored_value_does_not_decrypt()
        {
            var bytes = Convert.FromBase64String(EncryptionHelper.Encrypt("secret"));
            bytes[bytes.Length - 1] ^= 0x5A;

            Assert.ThrowsAny<CryptographicException>(() => EncryptionHelper.Decrypt(Convert.ToBase64String(bytes)));
        }

        [Fact]
        public void String_value_of_an_enum_member_comes_from_its_StringValue_attribute_else_its_name()
        {
            Assert.Equal("hostingplans", UsersPermissions.ManagePlans.GetStringValue());
            Assert.Equal("ManageFunds", StringEnum.GetStringValue(UsersPermissions.ManageFunds));
        }
    }
}
