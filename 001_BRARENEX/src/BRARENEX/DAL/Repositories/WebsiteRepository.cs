/*
 * Saves and lists website settings through stored procedures, using the parameter and execution
 * helpers inherited from RepositoryBase. AddOrUpdate sends every stored setting of a Website as a
 * parameter and reads the row ID back from an InputOutput parameter. List filters by VLAN and
 * client and fills only three properties of each result. Only these two methods reach the
 * database. Each of them clears the shared parameter collection before filling it again.
 */
using BRARENEX.Common.Base;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BRARENEX.DAL.Repositories
{
    public class WebsiteRepository : RepositoryBase, BRARENEX.DAL.Core.Interfaces.IRepository<Website>
    {
        public int AddOrUpdate(Website website)
        {
            // The data context is prepared against the Athena instance only on first use and is
            // reused afterwards.
            if (this.DataContext == null)
                this.PrepareDataContext(DbInstanceName.Athena);



            // Parameters from an earlier call on this instance would otherwise still be in the
            // collection when the procedure runs.
            this.clearParameters();
            // The procedure writes the saved row's ID back into this parameter, and the method
            // reads it after execution.
            this.addParameter("@WebsiteId", DbType.Int32, website.WebsiteId, ParameterDirection.InputOutput);
            this.addParameter("@ClientID ", DbType.Int32,website.ClientID);
            this.addParameter("@VLANID", DbType.Int32, website.VLANID);
            this.addParameter("@UnitID", DbType.Int32, website.UnitID);
            this.addParameter("@WebsiteName", DbType.String, website.WebsiteName);
            this.addParameter("@bgcolor", DbType.String, website.bgcolor);
            this.addParameter("@Isenabled", DbType.Boolean, website.Isenabled);
            this.addParameter("@WebsiteTitle", DbType.String, website.WebsiteTitle);
            this.addParameter("@WebsiteHelp", DbType.String, website.WebsiteHelp);
            this.addParameter("@LocaleName", DbType.String, website.LocaleName);
            this.addParameter("@TelePhoneNumber", DbType.String, website.TelePhoneNumber);
            this.addParameter("@Address", DbType.String, website.Address);
            this.addParameter("@Email", DbType.String, website.Email);
            this.addParameter("@SocialNetworkUrlFb", DbType.String, website.SocialNetworkUrlFb);
            this.addParameter("@SocialNetworkUrlKlout", DbType.String, website.SocialNetworkUrlKlout);
            this.addParameter("@SocialNetworkUrlSocl", DbType.String, website.SocialNetworkUrlSocl);
            this.addParameter("@SocialNetworkUrlYoutube", DbType.String, website.SocialNetworkUrlYoutube);
            this.addParameter("@SocialNetworkUrlLinkedin", DbType.String, website.SocialNetworkUrlLinkedin);
            this.addParameter("@SocialNetworkUrlTwr", DbType.String, website.SocialNetworkUrlTwr);
            // This value is sent as an integer, unlike the boolean flag that follows it.
            this.addParameter("@ReceiveEmailFrom", DbType.Int32, website.ReceiveEmailFrom);
            this.addParameter("@ReceiveEmailFromIsdecisionMaker", DbType.Boolean, website.ReceiveEmailFromIsdecisionMaker);
            this.addParameter("@Copyrights", DbType.String, website.Copyrights);
            this.addParameter("@LogoImagePath", DbType.String, website.LogoImagePath);
            this.addParameter("@IsDataCenterEnabled", DbType.Boolean, website.IsDataCenterEnabled);
            this.addParameter("@VlanEnabled", DbType.Boolean, website.VlanEnabled);
            this.addParameter("@IsClearCatche", DbType.Boolean, website.IsClearCatche);
            this.addParameter("@IsMobile", DbType.Boolean, website.IsMobile);
            this.addParameter("@SocialNetworkUrlInstagram", DbType.String, website.SocialNetworkUrlInstagram);
            this.addParameter("@AppMediaPath", DbType.String, website.AppMediaPath);
            this.addParameter("@WebMediaPath", DbType.String, website.WebMediaPath);
            this.addParameter("@SMSApiUrl", DbType.String, website.SMSApiUrl);
            this.addParameter("@CreatedBy", DbType.Int32, website.CreatedBy);



           



            // Parameters are matched by name, so each name above must match one declared by
            // dbo.spWebsite_AddOrUpdate.
            this.executeNonQuery("dbo.spWebsite_AddOrUpdate");

            // A null or 0 ID from the procedure becomes -1. Any other ID is returned as is, so an
            // output ID of 5 gives 5.
            if (this.parameterCollection.GetParameter("@WebsiteId").Value == DBNull.Value || ((int)this.parameterCollection.GetParameter("@WebsiteId").Value) == 0)
                return -1;
            else
                return (int)this.parameterCollection.GetParameter("@WebsiteId").Value;
        }

        public void Delete(int websiteId, int deletedBy)
        {
        }

        public Website Get(int websiteId)
        {
            return null;
        }

        public EntityCollection<Website> List(Website creteria)
        {
            if (this.DataContext == null)
                this.PrepareDataContext(DbInstanceName.Athena);

            this.clearParameters();


            // Only VLANID and ClientID from the criteria are sent. The other properties of the
            // criteria object do not affect the result.
            this.addParameter("@VLANID", DbType.Int32, creteria.VLANID);
            this.addParameter("@ClientID", DbType.Int32, creteria.ClientID);
            DataTable _table = this.getPackedRecords("dbo.spWebsite_List");
            // Only ClientID, VLANID and PageManager are read from each row, so all other
            // properties of the returned Website objects keep their defaults. Field<int> throws on
            // a null in either ID column.
            return new EntityCollection<Website>(_table.AsEnumerable()
                .Select(row => new Website
                {
                    ClientID = row.Field<int>("ClientID"),
                    VLANID = row.Field<int>("VLANID"),
                    PageManager = row.Field<string>("PageManager")
                  
                }).ToList<Website>());
        }
    }
}
