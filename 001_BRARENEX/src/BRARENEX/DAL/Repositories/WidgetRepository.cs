/*
 * Lists widgets through the dbo.spWidget_List procedure, using the helpers inherited from
 * RepositoryBase. List is the only method here that reaches the database. The other methods of the
 * repository interface return fixed values without any query.
 */
using BRARENEX.Common;
using System;
using System.Collections.Generic;
using System.Data;
using BRARENEX.DAL.Core.Base;
using System.Linq;
using BRARENEX.Common.Base;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Repositories
{
    public class WidgetRepository : RepositoryBase, BRARENEX.DAL.Core.Interfaces.IRepository<Widget>
    {

        public int AddOrUpdate(Widget messageUser)
        {
            return 0;
        }

        public void Delete(int id, int deletedBy)
        {
        }

        public Widget Get(int id)
        {
            return null;
        }
        public EntityCollection<Widget> List(Widget creteria)
        {
            // The data context is prepared against the Athena instance on first use.
            if (this.DataContext == null)
                this.PrepareDataContext(DbInstanceName.Athena);

            // Both parameters are fixed at false and 0, so the criteria argument has no effect on
            // which widgets are returned.
            this.clearParameters();
            this.addParameter("@WidgetState", DbType.Boolean, false);
            this.addParameter("@PageId", DbType.Int32, 0);

            DataTable _table = this.getPackedRecords("dbo.spWidget_List");

            // Each row becomes a Widget with only its ID, name and state set. Field<int> and
            // Field<bool> throw if a row holds a null in those columns.
            return new EntityCollection<Widget>(
                _table.AsEnumerable()
                .Select(row => new Widget
                {
                    WidgetID = row.Field<int>("WidgetID"),
                    WidgetName = row.Field<string>("WidgetName"),
                    WidgetState = row.Field<bool>("WidgetState")
                }).ToList<Widget>());
        }
    }
}
