using System;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.License
{
    /// <summary>A server's licence as the API's license routes answer it (the licence service decides; it may refuse).</summary>
    public class LicenseModel
    {
        public string LicenseKey { get; set; }
        public int ServerId { get; set; }
        public string Key { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public bool IsActive { get; set; }
        public bool IsExpired { get; set; }
        public List<string> Features { get; set; }
        public int Status { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }
    }

    public class LicenseDetailModel : LicenseModel
    {
    }

    public class LicensesModel
    {
        public List<LicenseModel> Licenses { get; set; }
    }
}
