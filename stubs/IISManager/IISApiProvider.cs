// Stand-in for the IIS manager's Web API consumer (IISManager.WebApiConsumer), outside code that is
// not served here: the members the API's website file manager calls (WebsiteIOController's
// ws-permissions route). On a real installation it asks the IIS manager service of the web server to
// change a website folder's user rights; here it keeps the rights it is given, in memory, by folder
// and user.
using System;
using System.Collections.Generic;
using System.Linq;

namespace IISManager.Users
{
    public enum OwnerTypeFoundationApi { SpecificUser, Group }

    public enum RightsFoundationApi { Allow, Deny }

    public enum InheritanceFoundationApi { None, ThisFolderOnly, ThisFolderSubfoldersAndFiles }

    /// <summary>One right of a user on a folder (Folders: the folder's path in the website).</summary>
    public class UsersItemApiDto
    {
        public string Users { get; set; }
        public string AccessFlags { get; set; }
        public string Folders { get; set; }
        public OwnerTypeFoundationApi OwnerTypeFoundation { get; set; }
        public RightsFoundationApi RightsFoundation { get; set; }
        public InheritanceFoundationApi InheritanceFoundation { get; set; }
        public InheritanceFoundationApi InheritanceInUserFoundation { get; set; }
    }
}

namespace IISManager.WebApiConsumer
{
    using IISManager.Users;

    public class IISApiProvider
    {
        static readonly List<Tuple<string, UsersItemApiDto>> Rights = new List<Tuple<string, UsersItemApiDto>>();

        /// <summary>Removes the user's rights on the folder that ends the website path (the site's path and the folder).</summary>
        public void RemoveUserRight(string sitePath, string user)
        {
            lock (Rights)
                Rights.RemoveAll(r => (sitePath ?? "").EndsWith(r.Item1 ?? "", StringComparison.OrdinalIgnoreCase)
                    && string.Equals(r.Item2.Users, user, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Adds the rights, each on its folder.</summary>
        public void AddUserRight(List<UsersItemApiDto> rights)
        {
            lock (Rights)
                foreach (var right in rights ?? new List<UsersItemApiDto>())
                    Rights.Add(Tuple.Create(right.Folders, right));
        }
    }
}
