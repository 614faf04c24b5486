using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis
{
    /// <summary>
    /// The public folders on the organization's Exchange server, through the public-folder
    /// transaction; a change the server refuses is thrown as the error response it answers.
    /// </summary>
    public class ExchangeServerClient
    {
        private readonly IExchangePublicFolderTransaction _publicFolders;

        public ExchangeServerClient(IExchangePublicFolderTransaction publicFolders)
        {
            _publicFolders = publicFolders;
        }

        public ExchangePublicFolderDto AddPublicFolder(ExchangePublicFolderDto publicFolder) => Check(_publicFolders.AddExchangePublicFolder(publicFolder));

        public StatusDto RemoveExchangePublicFolder(int publicFolderId) =>
            Check(_publicFolders.DeletePublicFolder(new ExchangePublicFolderDeleteDto { PublicFolderId = publicFolderId }));

        private static T Check<T>(T status) where T : StatusDto
        {
            if (!status.Success)
            {
                throw new HttpResponseException(new HttpResponseMessage(status.HttpStatus) { Content = new ObjectContent<T>(status, new System.Net.Http.Formatting.JsonMediaTypeFormatter()) });
            }
            return status;
        }
    }
}
