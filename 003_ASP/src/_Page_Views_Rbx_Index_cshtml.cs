/*
 * Builds the server listing page. It first sets the title and breadcrumbs and clears the buttons
 * on the shared template model. It then writes a grid container, fills it with the output of the
 * Rbx controller's ListRbxServers action, and ends with a script that hands that container to the
 * client-side grid binding.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BRARENEX.Web;
    using BRARENEX.Web.Common;
    using BRARENEX.Web.Models.Shared;
    
    
    public class _Page_Views_Rbx_Index_cshtml : System.Web.Mvc.WebViewPage<BRARENEX.Web.Models.Shared.TemplateModel> {
        public _Page_Views_Rbx_Index_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
        #line 1 "..\..\Views\Rbx\Index.cshtml"
  
    // These are set before any markup is written, so the layout, which renders after this view,
    // can read them.
    Model.Title = Localizer.T(Html, "server-backup", "TH-ServerListing");
    Model.BredCrums = new List<string> { Localizer.T(Html, "server-backup", "Quick-Link1-ManageServers"), Localizer.T(Html, "server-backup", "Quick-Link1-MyServer") };
    Model.Buttons = null;

#line default
#line hidden
            WriteLiteral("\r\n\r\n<div");
            // This id must match the selector in the closing script, or the grid binding finds
            // nothing.
            WriteLiteral(" id=\"RbxServersGridContainer\"");
            WriteLiteral(" class=\"GridContainer\"");
            WriteLiteral(">\r\n");
            
            #line 10 "..\..\Views\Rbx\Index.cshtml"
    // The child action's output is written straight into the response, so the server list lands
    // inside the open div.
    Html.RenderAction("ListRbxServers", "Rbx");

#line default
#line hidden
            // The script comes after the rendered grid, so the markup already exists when binding
            // runs.
            WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n    Servers.BindServersGrid($(\"#RbxServersGridContainer\"" +
            "));\r\n</script>");
        }
    }
}
