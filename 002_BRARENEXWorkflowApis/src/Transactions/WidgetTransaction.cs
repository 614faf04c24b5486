/*
 * Lists every Widget row ordered by WidgetID, each mapped to a DTO with its id, name and state.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Widgets;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The widgets as the Widget rows hold them.</summary>
    public class WidgetTransaction : TransactionBase, IWidgetTransaction
    {
        public WidgetTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public List<WidgetDto> GetAllWidgets()
        {
            return new UnitOfWork().Repository<Widget>().OrderBy(x => x.WidgetID).ToList()
                .Select(x => new WidgetDto { WidgetID = x.WidgetID, WidgetName = x.WidgetName, WidgetState = x.WidgetState }).ToList();
        }
    }
}
