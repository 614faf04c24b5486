using BRARENEX.Web.Common;

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>LineUriModel's captions ("line-uris." captions) and the fields the Skype pages set.</summary>
    public partial class LineUriModel
    {
        /// <summary>The line URI's id as the API names it.</summary>
        public int Id { get => LineUriId; set => LineUriId = value; }

        public string ExchangeServerType { get; set; }

        public string Description { get; set; }

        private string TClientName() => Caption("ClientName");

        private string TAssignedTo() => Caption("AssignedTo");

        private string TUnassigned() => Caption("Unassigned");

        private string Caption(string key) => (T ?? (T = Localizer.Make("line-uris")))(key);
    }

    /// <summary>The kinds of server a Skype page works on.</summary>
    public static class SkypeServerTypes
    {
        public const string Skype = "Skype";
    }

    /// <summary>A user of the line URI grid.</summary>
    public class AssignedSkypeUsersListItemModel
    {
        public int UserId { get; set; }
        public string LineUri { get; set; }
    }
}
