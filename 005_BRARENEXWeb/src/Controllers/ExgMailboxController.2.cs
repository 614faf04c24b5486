namespace BRARENEX.Web.Controllers
{
    public partial class ExgMailboxController : BaseController
    {
    }
}
