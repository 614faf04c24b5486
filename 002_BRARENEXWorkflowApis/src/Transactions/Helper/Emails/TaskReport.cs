/*
 * Holds the values for a task report email: the item, task and status, plus a list of sub-tasks.
 * Each property carries the placeholder, or the start and end markers of a template section, that
 * it is tied to.
 */
using BRARENEX.Workflow.Apis.Attributes;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    #region task_report

    public class TaskReport
    {
        [ComplexEmailTag(Start = "<!--sabtask_detail_start-->", End = "<!--sabtask_detail_end-->")]
        public bool SubTaskDetails { get; set; }

        [ComplexEmailTag(Start = "<!--sabtask_detail_subsection_start-->", End = "<!--sabtask_detail_subsection_end-->")]
        public List<TaskList> Task { get; set; }

        [SimpleEmailTag(Name = "{{item_name}}")]
        public string ItemName { get; set; }

        [SimpleEmailTag(Name = "{{task_name}}")]
        public string TaskName { get; set; }

        [SimpleEmailTag(Name = "{{task_status}}")]
        public string TaskStatus { get; set; }

        /// <summary>
        /// One row of the sub-task list. Its tags differ from the outer task's tags, for example
        /// {{sub-task_name}} against {{task_name}}, so the two levels stay apart.
        /// </summary>
        public class TaskList
        {
            [SimpleEmailTag(Name = "{{sub-task_name}}")]
            public string TaskName { get; set; }

            [SimpleEmailTag(Name = "{{sub-task_status}}")]
            public string Status { get; set; }
        }
    }

    #endregion
}
