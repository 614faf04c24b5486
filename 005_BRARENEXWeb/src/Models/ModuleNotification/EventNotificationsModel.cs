/*
 * Collects EventNotificationModel rows for a page built on TemplateModel, with a TotalRecords
 * count and string lists of ripples, types and notification modes. EventNotifications and
 * ModuleNotifications hold the same element type.
 */
using BRARENEX.Common.Constants;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.ModuleNotification
{
    public class EventNotificationsModel : TemplateModel
    {
        public EventNotificationsModel()
        {

        }

        public List<EventNotificationModel> EventNotifications { get; set; }

        public int TotalRecords { get; set; }
        public List<EventNotificationModel> ModuleNotifications { get; set; }
        public List<string> Ripples { get; set; }
        public List<string> Types { get; set; }
        public List<string> NotificationModes { get; set; }


        
    }


    

}
