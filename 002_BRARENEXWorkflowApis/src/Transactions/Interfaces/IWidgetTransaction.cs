using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Widgets;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for the panel's widgets (the dashboard's parts and whether each is on).
    /// </summary>
    public interface IWidgetTransaction
    {
        List<WidgetDto> GetAllWidgets();
    }
}
