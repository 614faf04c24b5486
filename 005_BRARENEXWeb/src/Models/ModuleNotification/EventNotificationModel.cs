/*
 * Describes one event notification row: its key, event name and display name, the role it applies
 * to, and whether it is enabled. Every property is marked as a hidden input, and each display name
 * is read from ModelFieldsConstants.
 */
using BRARENEX.Common.Constants;
using BRARENEX.Common.ErrorManager;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.ModuleNotification
{
    public class EventNotificationModel
    {
        /// <summary>
        /// The Key attribute marks EventNotificationId as the primary key for DataAnnotations-aware
        /// consumers.
        /// </summary>
        [ControlAttributes(Type = InputTypes.Hidden)]
        [Key]        
        public int EventNotificationId { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        [Display(Name =ModelFieldsConstants.EventName)]
        public string EventName { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        [Display(Name = ModelFieldsConstants.EventDisplayName)]
        public string EventDisplayName { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        [Display(Name = ModelFieldsConstants.RoleId)]
        public int RoleId { get; set; }

        [ControlAttributes(Type = InputTypes.Hidden)]
        [Display(Name = ModelFieldsConstants.IsEnabled)]
        public bool IsEnabled { get; set; }
    }


    

}
