/*
 * Tests shared helpers, each one alone. It checks that password encryption round-trips and gives a
 * different stored value each time, and that a tampered value throws on decryption. It checks that
 * content is gzipped only for a client asking for gzip, and that paged responses move their paging
 * fields into a header. It also checks that the domain regex reads controller paths and that enum
 * string values follow their attribute. Each test builds its own input, and the tests share no
 * state.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using BRARENEX.Common.Compression;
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
            // EncryptDecryptHelper.DecryptString must read the same stored form that
            // EncryptionHelper.Encrypt writes, so both decryptors are held to one format.
            Assert.Equal("S3rvice-pässword", EncryptDecryptHelper.DecryptString(stored));
        }

        [Fact]
        public void Same_password_is_stored_differently_each_time()
        {
            // Two encryptions of the same plaintext differ, so the stored value carries randomness
            // from each call. Code that compares stored values for equality cannot find matching
            // passwords.
            Assert.NotEqual(EncryptionHelper.Encrypt("secret"), EncryptionHelper.Encrypt("secret"));
        }

        [Fact]
        public void Altered_stored_value_does_not_decrypt()
        {
            var bytes = Convert.FromBase64String(EncryptionHelper.Encrypt("secret"));
            // The block before the last one is altered where it turns the padding byte 0x0A into 0x50:
            // always a bad padding (altering the last block itself leaves a valid one 1 time in 256).
            bytes[bytes.Length - 17] ^= 0x5A;

            Assert.ThrowsAny<CryptographicException>(() => EncryptionHelper.Decrypt(Convert.ToBase64String(bytes)));
        }

        [Fact]
        public void Only_a_client_accepting_gzip_gets_the_content_compressed()
        {
            var content = new { Name = "10.0.0.1" };
            var plain = new HttpRequestMessage();
            var gzip = new HttpRequestMessage();
            gzip.Headers.AcceptEncoding.ParseAdd("gzip");

            // Without an Accept-Encoding of gzip, Assert.Same proves the very object passed in
            // comes back, not a serialized string.
            Assert.Same(content, CompressedContent.Compress(plain, content));
            // With gzip accepted, the result is a string: the object's JSON in UTF-8,
            // gzip-compressed and then Base64-encoded. The test undoes each of those steps to
            // compare the JSON.
            using (var unzip = new GZipStream(new MemoryStream(Convert.FromBase64String((string)CompressedContent.Compress(gzip, content))), CompressionMode.Decompress))
            using (var reader = new StreamReader(unzip, Encoding.UTF8))
                Assert.Equal("{\"Name\":\"10.0.0.1\"}", reader.ReadToEnd());
        }

        [Fact]
        public void A_page_puts_its_paging_fields_but_not_its_results_in_the_pagination_header()
        {
            var page = CommonHelper.GetResponseMsgWithPageList(new[] { "com" }, new { Results = new[] { "raw" }, PageNumber = 2, TotalCount = 11 }, HttpStatusCode.OK);
            var single = CommonHelper.GetResponseMsgWithPageList("com", new { Name = "raw" }, HttpStatusCode.OK);

            // Every property except Results goes into X-Pagination as JSON. The body is the first
            // argument, not the page object. A single object without paging fields adds no header
            // at all.
            Assert.Equal("{\"PageNumber\":2,\"TotalCount\":11}", page.Headers.GetValues("X-Pagination").Single());
            Assert.Equal("[\"com\"]", page.Content.ReadAsStringAsync().Result);
            Assert.False(single.Headers.Contains("X-Pagination"));
        }

        [Fact]
        public void Domain_is_taken_from_a_controller_path_with_or_without_protocol_and_port()
        {
            // Group 1 holds the domain after the first host label, with the protocol prefix, port
            // and path dropped. A bare host name gives the same group.
            Assert.Equal("corp.example.com", Regex.Match("LDAP://dc1.corp.example.com:389/OU=Acme,DC=corp", Constants.Regex.ExtractDomainRegex).Groups[1].Value);
            Assert.Equal("corp.example.com", Regex.Match("dc2.corp.example.com", Constants.Regex.ExtractDomainRegex).Groups[1].Value);
        }

        [Fact]
        public void String_value_of_an_enum_member_comes_from_its_StringValue_attribute_else_its_name()
        {
            // ManagePlans has a StringValue attribute. ManageFunds has none, so its member name
            // comes back, from the extension and from the static form alike.
            Assert.Equal("hostingplans", UsersPermissions.ManagePlans.GetStringValue());
            Assert.Equal("ManageFunds", StringEnum.GetStringValue(UsersPermissions.ManageFunds));
        }
    }
}
