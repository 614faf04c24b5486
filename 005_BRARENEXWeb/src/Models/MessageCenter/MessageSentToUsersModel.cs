/*
 * Pairs one recipient's user id with their username, on top of TemplateModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.MessageCenter
{
    public class MessageSentToUsersModel:TemplateModel
    {
        public int ToUserId { get; set; }
        public string ToUsername { get; set; }
    }
}
