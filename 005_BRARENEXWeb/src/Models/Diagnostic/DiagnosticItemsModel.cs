/*
 * Groups diagnostic results for display. Each DiagnosticItemsModel pairs a heading with rows
 * holding a component name, status and description, and ListDiagnosticItemsModel holds several
 * such groups.
 */
#region

using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.Diagnostic
{
    public class DiagnosticItemsModel : StatusModel
    {
        public DiagnosticItemsModel()
        {
            
            // Items has only a getter, so the list is created here and callers add rows to it
            // rather than replace it. It starts empty, never null.
            Items = new List<DiagnosticItemDetailModel>();
            
        }
        public string Heading { get; set; }
        public List<DiagnosticItemDetailModel> Items { get; }
       
    }

    public class ListDiagnosticItemsModel : TemplateModel
    {
        public ListDiagnosticItemsModel()
        {
            // The list of groups follows the same pattern: it is created at construction and
            // filled in place.
            DiagnosticItems = new List<DiagnosticItemsModel>();
        }

        public List<DiagnosticItemsModel> DiagnosticItems { get; }
    }



    public class DiagnosticItemDetailModel
    {
        public DiagnosticItemDetailModel()
        {
        }

        public String ComponentName { get; set; }
        public String Status { get; set; }
        public String Description { get; set; }


    }
}
