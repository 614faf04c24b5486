/*
 * Saves and lists VLAN rows through stored procedures, using parameter and execution helpers
 * inherited from RepositoryBase. Only AddOrUpdate and List reach the database. Each of those
 * methods clears the shared parameter collection, fills it and calls one procedure.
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
    public class VLANRepository : RepositoryBase, BRARENEX.DAL.Core.Interfaces.IRepository<VLAN>
    {
    
        public int AddOrUpdate(VLAN obj)
{
    // The data context is created on first use against the Athena instance and is reused on later
    // calls.
    if (this.DataContext == null)
        this.PrepareDataContext(DbInstanceName.Athena);

    // The parameter collection is shared state on this instance, so values left from an earlier
    // call must be removed before new ones are added.
    this.clearParameters();
    // InputOutput lets the procedure return the row's ID, which is read back after execution.
    this.addParameter("@VLANID", DbType.Int32, obj.VLANID, ParameterDirection.InputOutput);
    this.addParameter("@ClientID", DbType.Int32, obj.ClientID);
    this.addParameter("@VLANName", DbType.String, obj.VLANName);
    this.addParameter("@VLANRange", DbType.String, obj.vlanrange);
    this.addParameter("@CreatedBy", DbType.Int32, obj.CreatedBy);

    this.executeNonQuery("dbo.spVLAN_AddOrUpdate");

    // A null or 0 ID from the procedure becomes -1. Any other value is returned, so an output ID
    // of 17 gives 17.
    if (this.parameterCollection.GetParameter("@VLANID").Value == DBNull.Value || ((int)this.parameterCollection.GetParameter("@VLANID").Value) == 0)
        return -1;
    else
        return (int)this.parameterCollection.GetParameter("@VLANID").Value;
}

        public void Delete(int id, int deletedBy)
        {
        }

        public VLAN Get(int id)
        {
            return null;
        }
       
public EntityCollection<VLAN> List(VLAN creteria)
{
    if (this.DataContext == null)
        this.PrepareDataContext(DbInstanceName.Athena);

    this.clearParameters();
    // Rows are filtered only by ClientID, and the other properties of the criteria object are not
    // sent.
    this.addParameter("@ClientID", DbType.Int32, creteria.ClientID);

    DataTable _table = this.getPackedRecords("dbo.spVLAN_List");

    return new EntityCollection<VLAN>(
                _table.AsEnumerable()
                .Select(row => new VLAN
                {
                    VLANID = row.Field<int>("VLANID"),
                    ClientID = row.Field<int>("ClientID"),
                    VLANName = row.Field<string>("VLANName"),
                    vlanrange = row.Field<string>("vlanrange")
                  
                }).ToList<VLAN>());
}

    }
}
