/*
 * A list of KeyValuePairVerificationModel rows with a separate total record count, alongside the
 * paging state inherited from PaginationModel.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.KeyValuePairVerification
{
    public class KeyValuesPairVerificationModel : PaginationModel
    {
        public KeyValuesPairVerificationModel()
        {
        }
        public IList<KeyValuePairVerificationModel> KeyValuePairs { get; set; }

        public int TotalRecords { get; set; }
    }
}
