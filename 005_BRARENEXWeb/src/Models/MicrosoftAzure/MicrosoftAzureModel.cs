/*
 * Binds one Azure form submission: user name and password, the chosen subscription, network
 * resource group and virtual network, and a hidden Action value. ControlAttributes gives each
 * property its input type and CSS classes. The shared azure class groups the inputs, and the three
 * selection fields also carry form-control and select2me.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Common.ErrorManager;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.MicrosoftAzure
{
    public class MicrosoftAzureModel
    {
        [ControlAttributes(Type = InputTypes.Text, Mode = InputModes.Editable, ClassName = "azure")]
        [Display(Prompt = "JS151", Name = "Name")]
        public string UserName { get; set; }

        /// <summary>
        /// DataType.Password makes the standard MVC editor templates render this value as a masked
        /// password input.
        /// </summary>
        [ControlAttributes(Type = InputTypes.Text, Mode = InputModes.Editable, ClassName = "azure")]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden, ClassName = "form-control select2me azure")]
        public string SubscriptionId { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden, ClassName = "form-control select2me azure")]
        public string NetworkResourceGroup { get; set; }


        [ControlAttributes(Type = InputTypes.Hidden, ClassName = "form-control select2me azure")]
        public string VirtualNetworkName { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        public string Action { get; set; }

      
    }
}
