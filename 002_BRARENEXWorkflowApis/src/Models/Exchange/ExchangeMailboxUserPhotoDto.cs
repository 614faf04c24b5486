/*
 * Carries a mailbox user's photo, both as a byte array and as a string, with token, password,
 * file-extension and executor fields. It adds these to the members inherited from StatusDto and
 * holds no logic.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailboxUserPhotoDto : StatusDto
    {
        #region  Properties

        /// <summary>
        /// DataAnnotations validation rejects this property when it is null.
        /// </summary>
        [Required]
        public byte[] PictuureBytes { get; set; }

        public bool IsSet { get; set; }

        /// <summary>
        /// An int is never null, so Required always passes here and a MailboxId of 0 is accepted.
        /// </summary>
        [Required]
        public int MailboxId { get; set; }

        public string AccessToken { get; set; }
        public string ADPasswordDecrypted { get; set; }
        public string ADPasswordEncrypted { get; set; }
        public string Image { get; set; }
        public string FileExtensions { get; set; }

        /// <summary>The user who sets the photo, kept with the stored photo.</summary>
        public int ExecutorAdUserId { get; set; }

        #endregion
    }
}
