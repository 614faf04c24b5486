/*
 * Three plain holders, each built only from its matching DTO by copying the values one for one.
 * None has a parameterless constructor, and none checks its input, so a null DTO throws on the
 * first read. IaasConfigsVM is the only one that reshapes anything: it copies both lists and turns
 * a missing list into an empty one. After construction, Regions and OsTemplates are therefore
 * non-null. IaasBucketConfigVM keeps its secret for use in code but leaves it out of JSON.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Iaas;

namespace BRARENEX.Workflow.Apis.Transactions.ViewModels
{
    /// <summary>A cloud's options as the transaction handles them (see IaasConfigsDto).</summary>
    public class IaasConfigsVM
    {
        public IaasConfigsVM(IaasConfigsDto input)
        {
            AccessKeyId = input.AccessKeyId;
            SecretAccessKey = input.SecretAccessKey;
            Region = input.Region;
            // ToList builds a new list, so adding to Regions here leaves input.Regions unchanged.
            // A null input list becomes an empty list rather than staying null.
            Regions = input.Regions?.ToList() ?? new List<string>();
            OsTemplates = input.OsTemplates?.ToList() ?? new List<IaasOsTemplateConfigDto>();
        }

        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
        public List<string> Regions { get; set; }
        public List<IaasOsTemplateConfigDto> OsTemplates { get; set; }
    }

    public class IaasOSTempConfigsVM
    {
        public IaasOSTempConfigsVM(IaasOSTempConfigsDto input)
        {
            AccessKeyId = input.AccessKeyId;
            SecretAccessKey = input.SecretAccessKey;
            Region = input.Region;
            OsTemplateName = input.OsTemplateName;
        }

        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
        public string OsTemplateName { get; set; }
    }

    /// <summary>A bucket configuration; its secret is taken in, never given out.</summary>
    public class IaasBucketConfigVM
    {
        public IaasBucketConfigVM(IaasBucketConfigDto input)
        {
            // BacketId is copied under the same name the DTO uses.
            BacketId = input.BacketId;
            OwnerId = input.OwnerId;
            BucketName = input.BucketName;
            AccessKeyId = input.AccessKeyId;
            SecretAccessKey = input.SecretAccessKey;
            Region = input.Region;
        }

        public int BacketId { get; set; }
        public int OwnerId { get; set; }
        public string BucketName { get; set; }
        public string AccessKeyId { get; set; }
        /// <summary>
        /// With Newtonsoft.Json the attribute skips this property when reading JSON as well as when
        /// writing it. The secret can therefore be set only through the constructor or in code.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
    }
}
