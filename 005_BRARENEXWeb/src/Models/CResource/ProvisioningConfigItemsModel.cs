/*
 * Holds provisioning configuration as name/value string pairs; the list model adds them to the
 * members it inherits from StatusModel.
 */
using System;
using System.Collections.Generic;

using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.CResource
{
    public class ProvisioningConfigItemModel
    {
        public String ConfigName { get; set; }
        public String Value { get; set; }
    }

    public class ProvisioningConfigItemsModel : StatusModel
    {
        public IList<ProvisioningConfigItemModel> ConfigurationItems { get; set; }
    }
}
