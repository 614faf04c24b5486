/*
 * Stores Skype policy profiles and reads them back, mapping the wide SkypePolicyProfile entity
 * onto stored procedures. AddOrUpdate packs the entity into a one-row DataTable passed as a
 * table-valued parameter of type user_define_SkypePolicyProfile_Type. It also sends the fields
 * again as separate scalar parameters, some twice under plain and e_ prefixed names, to
 * spAddSkyPolicyProfile. Get reads one row from spGetSkypePolicyProfileById and List pages through
 * spGetSkypePolicyProfile; the two hold parallel column-to-property mappings, so a renamed or
 * added column must be handled in both readers and in the table built by AddOrUpdate.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace BRARENEX.DAL.Repositories
{
    public class SkypePolicyProfileRepositry : RepositoryBase, IRepository<SkypePolicyProfile>
    {
        /// <summary>
        /// Builds the structured parameter first and then calls the procedure once. The returned
        /// int is the procedure's scalar, cast by unboxing, so it must be an int or
        /// InvalidCastException is thrown.
        /// </summary>
        public int AddOrUpdate(SkypePolicyProfile skypePolicyProfile)
        {
            // The table is local to this call and ends up with exactly one row. Its schema is
            // declared column by column below, not fetched from the server, so it must be kept in
            // step with the table type by hand.
            DataTable oDataTable = new DataTable();
            DataRow row;
            // Column order matters: SqlClient maps the columns of a DataTable passed as a
            // structured parameter to the table type by position, not by name. Inserting, removing
            // or reordering any of these Columns.Add calls shifts every later value into the wrong
            // field of the type, or makes the call fail when the types no longer convert.
            oDataTable.Columns.Add(new DataColumn()
            {

                ColumnName = "ObjId",
                DataType = typeof(int)

            });
            // Version is an int column; the same value is also sent as @Version and @e_Version.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "Version",
                DataType = typeof(int)
            });
            // Name and Description are string columns; a null string is stored as DBNull when the
            // row is filled.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "Name",
                DataType = typeof(string)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "Description",
                DataType = typeof(string)
            });
            // Declared as DateTime. Neither Get nor List reads ModifiedTime back from the result.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ModifiedTime",
                DataType = typeof(DateTime)
            });
            // EnableClientSoftwareUpdate is a bool column filled directly from the entity.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableClientSoftwareUpdate",
                DataType = typeof(bool)
            });
            // UpdateServiceUrl is a string column, and Get and List turn a DBNull there back into
            // null.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "UpdateServiceUrl",
                DataType = typeof(string)

            });
            // ClientSoftwareUpdatePromptType is an int column; the readers default it to 0 on
            // DBNull.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ClientSoftwareUpdatePromptType",
                DataType = typeof(int)
            });
            // ExchangeID and PinExchangeID are int columns assigned directly, and Get returns 0
            // for either when it is DBNull.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ExchangeID",
                DataType = typeof(int)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "PinExchangeID",
                DataType = typeof(int)
            });
            // ServiceID is an int column that can also receive DBNull, since its value goes
            // through the null mapping.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ServiceID",
                DataType = typeof(int)
            });

            // Named id_Id here but filled from the entity's Id property. Get and List fill Id from
            // a result column called idId.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "id_Id",
                DataType = typeof(int)
            });
            // EnableSoftPhone is a bool column; the readers treat DBNull as false.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableSoftPhone",
                DataType = typeof(bool)
            });
            // InitialPhoneNumberRegion holds an int or DBNull, and the readers unbox it back as
            // int?.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "InitialPhoneNumberRegion",
                DataType = typeof(int)
            });
            // EnableExceptionReporting is a bool column paired with the ExceptionReportingUrl
            // string column that follows it.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableExceptionReporting",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ExceptionReportingUrl",
                DataType = typeof(string)
            });
            // ClientCacheTombstoneDays, ClientCacheSizeInMB and ClientLogSizeInMB are int columns
            // filled through the null mapping. Get reads them back as int?, turning DBNull into
            // null.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ClientCacheTombstoneDays",
                DataType = typeof(int)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ClientCacheSizeInMB",
                DataType = typeof(int)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ClientLogLevel",
                DataType = typeof(string)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ClientLogSizeInMB",
                DataType = typeof(int)
            });
            // ClientLogFilterLevel is an int column that accepts DBNull; the readers return it as
            // int?.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ClientLogFilterLevel",
                DataType = typeof(int)
            });
            // EnableSts is a bool column and StsUrl, next, is a string column that may hold
            // DBNull.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableSts",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "StsUrl",
                DataType = typeof(string)
            });
            // ClientLogFilterId is an int column that accepts DBNull.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "ClientLogFilterId",
                DataType = typeof(int)
            });
            // DomainId and DomainType are int columns assigned without null mapping, and the
            // readers default both to 0.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "DomainId",
                DataType = typeof(int)
            });
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "DomainType",
                DataType = typeof(int)
            });
            // EnableSharePointIntegration is a bool column; the readers treat DBNull as false.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "EnableSharePointIntegration",
                DataType = typeof(bool)
            });
            // EnableSkypeMebersSearch is a string column, not a bool, and both readers also read
            // it back as a string.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "EnableSkypeMebersSearch",
                DataType = typeof(string)
            });
            // EnableSmartErrorReport and EnableWebClient are bool columns filled directly.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "EnableSmartErrorReport",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "EnableWebClient",
                DataType = typeof(bool)
            });
            // The four IsIp columns here and below are bool columns assigned without null mapping;
            // Get turns a DBNull in any of them into false.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "IsIp",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "IsIpDefaultValue",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "IsIpDialingRemove",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "IsIpSet",
                DataType = typeof(bool)
            });
            // ClientImageWidth and ClientImageHeight are int columns, read back with 0 for DBNull.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ClientImageWidth",
                DataType = typeof(int)
            });
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "ClientImageHeight",
                DataType = typeof(int)
            });
            // This column and the three after it are bool columns, and Get defaults each to false.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableUrlImagePreview",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableFiddlerCapture",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableSvcHostCapture",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableWebClientDiagnostics",
                DataType = typeof(bool)
            });
            // EnableDocument is a string column; a null value is stored as DBNull.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableDocument",
                DataType = typeof(string)
            });
            // The column is named EnableViewDocumentInline while the entity property is
            // EnableViewDocumentInside. The row assignment, the scalar parameter and both readers
            // all pair these two names.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableViewDocumentInline",
                DataType = typeof(bool)
            });
            // The call-log and IM archiving columns are bool columns filled directly.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableCallLogAutoArchiving",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableIMAutoArchiving",
                DataType = typeof(bool)

            });
            // EnableP2PFileTransfer, EnableQoEReport and IsQoEReportSet are bool columns that the
            // readers default to false.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableP2PFileTransfer",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "EnableQoEReport",
                DataType = typeof(bool)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "IsQoEReportSet",
                DataType = typeof(bool)
            });
            // The three URL columns starting here are strings that may hold DBNull and come back
            // as null from the readers.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "PublicCloudClientSoftwareUpgradeUrl",
                DataType = typeof(string)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "PublicCloudAccountRegistrationUrl",
                DataType = typeof(string)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ExchangeAutodiscoverUrl",
                DataType = typeof(string)
            });
            // IsModern is a bool column filled directly.
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "IsModern",
                DataType = typeof(bool)
            });
            // ModernModeType and ModernModeTypeValue are int columns that accept DBNull and are
            // read back as int?.
            oDataTable.Columns.Add(new DataColumn()

            {
                ColumnName = "ModernModeType",
                DataType = typeof(int)
            });
            oDataTable.Columns.Add(new DataColumn()
            {
                ColumnName = "ModernModeTypeValue",
                DataType = typeof(int)
            });

            // Identity is the last column and holds a byte array. Get and List return it as a byte
            // array, or null when the stored value is DBNull.
            oDataTable.Columns.Add(new DataColumn()
            {

                ColumnName = "Identity",
                DataType = typeof(Byte[])
            });

           // Assigning C# null to a DataRow column throws ArgumentException, so null property
           // values are stored as DBNull.Value instead. Nullable ints that are null are mapped
           // the same way.
           row = oDataTable.NewRow();
            // ObjId and Version go into the row unconverted.
            row["ObjId"] = skypePolicyProfile.ObjId;
            row["Version"] = skypePolicyProfile.Version;
            row["Name"] = ((object)skypePolicyProfile.Name ?? DBNull.Value);
            row["Description"] = ((object)skypePolicyProfile.Description ?? DBNull.Value);
            // ModifiedTime is written only through this row and the @ModifiedTime parameter, never
            // read back.
            row["ModifiedTime"] = skypePolicyProfile.ModifiedTime;
            row["EnableClientSoftwareUpdate"] = skypePolicyProfile.EnableClientSoftwareUpdate;
            row["UpdateServiceUrl"] = (object)skypePolicyProfile.UpdateServiceUrl ?? DBNull.Value;
            row["ClientSoftwareUpdatePromptType"] = skypePolicyProfile.ClientSoftwareUpdatePromptType;
            row["ExchangeID"] = skypePolicyProfile.ExchangeID;
            row["PinExchangeID"] = skypePolicyProfile.PinExchangeID;
            // ServiceID goes through the null mapping, and Get reads it back as int?.
            row["ServiceID"] = (object)skypePolicyProfile.ServiceID ?? DBNull.Value;
            // The entity's Id fills id_Id; the same value is also sent below as @e_id.
            row["id_Id"] = skypePolicyProfile.Id;
            row["EnableSoftPhone"] = skypePolicyProfile.EnableSoftPhone;
            row["InitialPhoneNumberRegion"] = (object)skypePolicyProfile.InitialPhoneNumberRegion ?? DBNull.Value;
            row["EnableExceptionReporting"] = skypePolicyProfile.EnableExceptionReporting;
            row["ExceptionReportingUrl"] = (object)skypePolicyProfile.ExceptionReportingUrl ?? DBNull.Value;
            row["ClientCacheTombstoneDays"] = (object)skypePolicyProfile.ClientCacheTombstoneDays ?? DBNull.Value;
            row["ClientCacheSizeInMB"] = (object)skypePolicyProfile.ClientCacheSizeInMB ?? DBNull.Value;
            row["ClientLogLevel"] = (object)skypePolicyProfile.ClientLogLevel ?? DBNull.Value;
            row["ClientLogSizeInMB"] = (object)skypePolicyProfile.ClientLogSizeInMB ?? DBNull.Value;
            row["ClientLogFilterLevel"] = (object)skypePolicyProfile.ClientLogFilterLevel ?? DBNull.Value;
            row["EnableSts"] = skypePolicyProfile.EnableSts;
            row["StsUrl"] = (object)skypePolicyProfile.StsUrl ?? DBNull.Value;
            row["ClientLogFilterId"] = (object)skypePolicyProfile.ClientLogFilterId ?? DBNull.Value;
            // DomainId and DomainType are copied without null mapping.
            row["DomainId"] = skypePolicyProfile.DomainId;
            row["DomainType"] = skypePolicyProfile.DomainType;
            row["EnableSharePointIntegration"] = skypePolicyProfile.EnableSharePointIntegration;
            // EnableSkypeMebersSearch is a string, so a null becomes DBNull.
            row["EnableSkypeMebersSearch"] = (object)skypePolicyProfile.EnableSkypeMebersSearch ?? DBNull.Value;
            row["EnableSmartErrorReport"] = skypePolicyProfile.EnableSmartErrorReport;
            row["EnableWebClient"] = skypePolicyProfile.EnableWebClient;
            row["IsIp"] = skypePolicyProfile.IsIp;
            row["IsIpDefaultValue"] = skypePolicyProfile.IsIpDefaultValue;
            row["IsIpDialingRemove"] = skypePolicyProfile.IsIpDialingRemove;
            row["IsIpSet"] = skypePolicyProfile.IsIpSet;
            row["ClientImageWidth"] = skypePolicyProfile.ClientImageWidth;
            row["ClientImageHeight"] = skypePolicyProfile.ClientImageHeight;
            row["EnableUrlImagePreview"] = skypePolicyProfile.EnableUrlImagePreview;
            row["EnableFiddlerCapture"] = skypePolicyProfile.EnableFiddlerCapture;
            row["EnableSvcHostCapture"] = skypePolicyProfile.EnableSvcHostCapture;
            row["EnableWebClientDiagnostics"] = skypePolicyProfile.EnableWebClientDiagnostics;
            row["EnableDocument"] = (object)skypePolicyProfile.EnableDocument ?? DBNull.Value;
            // The property EnableViewDocumentInside feeds the column EnableViewDocumentInline.
            row["EnableViewDocumentInline"] = skypePolicyProfile.EnableViewDocumentInside;
            row["EnableCallLogAutoArchiving"] = skypePolicyProfile.EnableCallLogAutoArchiving;
            row["EnableIMAutoArchiving"] = skypePolicyProfile.EnableIMAutoArchiving;
            row["EnableP2PFileTransfer"] = skypePolicyProfile.EnableP2PFileTransfer;
            row["EnableQoEReport"] = skypePolicyProfile.EnableQoEReport;
            row["IsQoEReportSet"] = skypePolicyProfile.IsQoEReportSet;
            row["PublicCloudClientSoftwareUpgradeUrl"] = (object)skypePolicyProfile.PublicCloudClientSoftwareUpgradeUrl ?? DBNull.Value;
            row["PublicCloudAccountRegistrationUrl"] = (object)skypePolicyProfile.PublicCloudAccountRegistrationUrl ?? DBNull.Value;
            row["ExchangeAutodiscoverUrl"] = (object)skypePolicyProfile.ExchangeAutodiscoverUrl ?? DBNull.Value;
            row["IsModern"] = skypePolicyProfile.IsModern;
            row["ModernModeType"] = (object)skypePolicyProfile.ModernModeType ?? DBNull.Value;
            row["ModernModeTypeValue"] = (object)skypePolicyProfile.ModernModeTypeValue ?? DBNull.Value;
            // A null Identity array becomes DBNull, while a non-null one is stored as a byte array
            // in the Identity column.
            row["Identity"] = (object)skypePolicyProfile.Identity ?? DBNull.Value;
            // Adding the row puts it in the table; a row created by NewRow but never added would
            // leave the table, and therefore the parameter, empty.
            oDataTable.Rows.Add(row);

            // SqlDbType.Structured marks a table-valued parameter. Its value is the whole
            // DataTable built above.
            var User_Define_SkypePolicyProfileType = new SqlParameter("@SkypePolicyProfile", SqlDbType.Structured);
            User_Define_SkypePolicyProfileType.Value = oDataTable;
            // TypeName must name the server's table type exactly, otherwise the call fails when it
            // executes.
            User_Define_SkypePolicyProfileType.TypeName = "user_define_SkypePolicyProfile_Type";

            // The scalar parameters use the (name, value) constructor, which infers each SQL type
            // from the value. Unlike the DataTable row, null properties are not turned into DBNull
            // here, and a parameter whose Value is null is not sent, so the procedure's own
            // default applies. IsActive, CreatedBy and ApplicableToIds travel only as scalars,
            // since the table type has no column for them.
            return (int)ExecProcScalar("spAddSkyPolicyProfile",
               
                  new SqlParameter("@ObjId", skypePolicyProfile.ObjId),
                  new SqlParameter("@Version", skypePolicyProfile.Version),
                new SqlParameter("@Name", skypePolicyProfile.Name),
                  new SqlParameter("@Description", skypePolicyProfile.Description),
                 User_Define_SkypePolicyProfileType,
                  new SqlParameter("@e_id", skypePolicyProfile.Id),
                      new SqlParameter("@e_ObjId", skypePolicyProfile.ObjId),
                        new SqlParameter("@e_Version", skypePolicyProfile.Version),
                  new SqlParameter("@e_Name", skypePolicyProfile.Name),
                  new SqlParameter("@e_Description", skypePolicyProfile.Description),
                 new SqlParameter("@ModifiedTime", skypePolicyProfile.ModifiedTime),
                 new SqlParameter("@EnableClientSoftwareUpdate", skypePolicyProfile.EnableClientSoftwareUpdate),
                 new SqlParameter("@UpdateServiceUrl", skypePolicyProfile.UpdateServiceUrl),
                 new SqlParameter("@ClientSoftwareUpdatePromptType", skypePolicyProfile.ClientSoftwareUpdatePromptType),
                   new SqlParameter("@ExchangeID", skypePolicyProfile.ExchangeID),
                  new SqlParameter("@PinExchangeID", skypePolicyProfile.PinExchangeID),
                  new SqlParameter("@ServiceID", skypePolicyProfile.ServiceID),
                  new SqlParameter("@IsActive", skypePolicyProfile.IsActive),
                  new SqlParameter("@CreatedBy", skypePolicyProfile.CreatedBy),
                      new SqlParameter("@e_EnableSoftPhone", skypePolicyProfile.EnableSoftPhone),
                  new SqlParameter("@e_InitialPhoneNumberRegion", skypePolicyProfile.InitialPhoneNumberRegion),
                  new SqlParameter("@e_EnableExceptionReporting", skypePolicyProfile.EnableExceptionReporting),
                  new SqlParameter("@e_ExceptionReportingUrl", skypePolicyProfile.ExceptionReportingUrl),
                    new SqlParameter("@e_ClientCacheTombstoneDays", skypePolicyProfile.ClientCacheTombstoneDays),
                  new SqlParameter("@e_ClientCacheSizeInMB", skypePolicyProfile.ClientCacheSizeInMB),
                  new SqlParameter("@e_ClientLogLevel", skypePolicyProfile.ClientLogLevel),
                  new SqlParameter("@e_ClientLogSizeInMB", skypePolicyProfile.ClientLogSizeInMB),
                   new SqlParameter("@e_ClientLogFilterLevel", skypePolicyProfile.ClientLogFilterLevel),
                  new SqlParameter("@e_EnableSts", skypePolicyProfile.EnableSts),
                  new SqlParameter("@e_StsUrl", skypePolicyProfile.StsUrl),
                  new SqlParameter("@e_ClientLogFilterId", skypePolicyProfile.ClientLogFilterId),
                   new SqlParameter("@ApplicableToIds", skypePolicyProfile.ApplicableToIds),
                  new SqlParameter("@DomainId", skypePolicyProfile.DomainId),
                  new SqlParameter("@DomainType", skypePolicyProfile.DomainType),
                   new SqlParameter("@EnableSharePointIntegration", skypePolicyProfile.EnableSharePointIntegration),
                  new SqlParameter("@EnableSkypeMebersSearch", skypePolicyProfile.EnableSkypeMebersSearch),
                  new SqlParameter("@EnableSmartErrorReport", skypePolicyProfile.EnableSmartErrorReport),
                  new SqlParameter("@EnableWebClient", skypePolicyProfile.EnableWebClient),
                 new SqlParameter("@IsIp", skypePolicyProfile.IsIp),
                 new SqlParameter("@IsIpDefaultValue", skypePolicyProfile.IsIpDefaultValue),
                 new SqlParameter("@IsIpDialingRemove", skypePolicyProfile.IsIpDialingRemove),
                 new SqlParameter("@IsIpSet", skypePolicyProfile.IsIpSet),
                   new SqlParameter("@ClientImageWidth", skypePolicyProfile.ClientImageWidth),
                  new SqlParameter("@ClientImageHeight", skypePolicyProfile.ClientImageHeight),
                  new SqlParameter("@EnableUrlImagePreview", skypePolicyProfile.EnableUrlImagePreview),
                  new SqlParameter("@EnableFiddlerCapture", skypePolicyProfile.EnableFiddlerCapture),
                   new SqlParameter("@EnableSvcHostCapture", skypePolicyProfile.EnableSvcHostCapture),
                  new SqlParameter("@EnableWebClientDiagnostics", skypePolicyProfile.EnableWebClientDiagnostics),
                  new SqlParameter("@EnableDocument", skypePolicyProfile.EnableDocument),
                  new SqlParameter("@EnableViewDocumentInline", skypePolicyProfile.EnableViewDocumentInside),
                 new SqlParameter("@EnableCallLogAutoArchiving", skypePolicyProfile.EnableCallLogAutoArchiving),
                 new SqlParameter("@EnableIMAutoArchiving", skypePolicyProfile.EnableIMAutoArchiving),
                 new SqlParameter("@EnableP2PFileTransfer", skypePolicyProfile.EnableP2PFileTransfer),
                   new SqlParameter("@EnableQoEReport", skypePolicyProfile.EnableQoEReport),
                  new SqlParameter("@IsQoEReportSet", skypePolicyProfile.IsQoEReportSet),
                  new SqlParameter("@PublicCloudClientSoftwareUpgradeUrl", skypePolicyProfile.PublicCloudClientSoftwareUpgradeUrl),
                  new SqlParameter("@PublicCloudAccountRegistrationUrl", skypePolicyProfile.PublicCloudAccountRegistrationUrl),
                   new SqlParameter("@ExchangeAutodiscoverUrl", skypePolicyProfile.ExchangeAutodiscoverUrl),
                   new SqlParameter("@IsModern", skypePolicyProfile.IsModern),
                  new SqlParameter("@ModernModeType", skypePolicyProfile.ModernModeType),
                  new SqlParameter("@ModernModeTypeValue", skypePolicyProfile.ModernModeTypeValue),
                 new SqlParameter("@Identity", skypePolicyProfile.Identity)
                  );
        }

        /// <summary>
        /// The return value of ExecProcNonQuery is discarded, so nothing reports whether a row was
        /// affected.
        /// </summary>
        public void Delete(int skypePolicyProfileId, int deletedBy)
        {
            // The profile id goes as @SkypePolicyProfileId and the deleting user under the name
            // @CreatedBy.
            ExecProcNonQuery("spDeleteSkypePolicyProfile",
                   new SqlParameter("@SkypePolicyProfileId", skypePolicyProfileId),
                 new SqlParameter("@CreatedBy", deletedBy)
                   );
        }

        public SkypePolicyProfile Get(int id)
        {
            // This default entity is returned when nothing matches, so a missing profile shows up
            // as Id 0 with null strings rather than as null.
            var skypePolicyProfileEntity = new SkypePolicyProfile();
            var ds = ExecProcDS("spGetSkypePolicyProfileById",
                                new SqlParameter("@ObjId", id));



            // Only the first row of the first table is mapped.
            if (ds != null && ds.Tables != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
            {
                var objrow = ds.Tables[0].Rows[0];
                // Every property below follows one rule: DBNull becomes 0 for int, false for bool
                // and null for string, byte-array and int? properties. Any other value is unboxed,
                // which needs the exact CLR type, for example an int column for ExchangeID, or
                // InvalidCastException is thrown.
                skypePolicyProfileEntity.Id = objrow["idId"] != System.DBNull.Value ?
                                          ((int)objrow["idId"]) : 0;
                skypePolicyProfileEntity.ExchangeID = objrow["ExchangeID"] != System.DBNull.Value ?
                                            ((int)objrow["ExchangeID"]) : 0;
                skypePolicyProfileEntity.PinExchangeID = objrow["PinExchangeID"] != System.DBNull.Value ?
                                            ((int)objrow["PinExchangeID"]) : 0;
                // SkypeAdminSummary is only read here and in List; AddOrUpdate never writes it.
                skypePolicyProfileEntity.SkypeAdminSummary = objrow["SkypeAdminSummary"] != System.DBNull.Value ?
                                               (((string)objrow["SkypeAdminSummary"])) : null;
                skypePolicyProfileEntity.Name = objrow["Name"] != System.DBNull.Value ?
                                               (((string)objrow["Name"])) : null;

                // The column is looked up as ServiceId, while the property and the table column
                // are ServiceID. DataRow lookups by name ignore case when no two columns differ
                // only by case, so this resolves to the same column.
                skypePolicyProfileEntity.ServiceID = objrow["ServiceId"] != System.DBNull.Value ?
                                           (((int?)objrow["ServiceId"])) : null;

                skypePolicyProfileEntity.Description = objrow["Description"] != System.DBNull.Value ?
                    ((string)objrow["Description"]) : null;

                skypePolicyProfileEntity.EnableSoftPhone = objrow["EnableSoftPhone"] != System.DBNull.Value ?
                    ((bool)objrow["EnableSoftPhone"]) : false;

                // Unboxing to int? accepts a boxed int, but DBNull is an object and not null,
                // hence the explicit check before the cast.
                skypePolicyProfileEntity.InitialPhoneNumberRegion = objrow["InitialPhoneNumberRegion"] != System.DBNull.Value ?
                    ((int?)objrow["InitialPhoneNumberRegion"]) : null;

                skypePolicyProfileEntity.EnableExceptionReporting = objrow["EnableExceptionReporting"] != System.DBNull.Value ?
                    ((bool)objrow["EnableExceptionReporting"]) : false;

                skypePolicyProfileEntity.ExceptionReportingUrl = objrow["ExceptionReportingUrl"] != System.DBNull.Value ?
                   ((string)objrow["ExceptionReportingUrl"]) : null;


                skypePolicyProfileEntity.ClientCacheTombstoneDays = objrow["ClientCacheTombstoneDays"] != System.DBNull.Value ?
                  ((int?)objrow["ClientCacheTombstoneDays"]) : null;


                skypePolicyProfileEntity.ClientCacheSizeInMB = objrow["ClientCacheSizeInMB"] != System.DBNull.Value ?
                  ((int?)objrow["ClientCacheSizeInMB"]) : null;


                skypePolicyProfileEntity.ClientLogLevel = objrow["ClientLogLevel"] != System.DBNull.Value ?
                  ((int?)objrow["ClientLogLevel"]) : null;

                skypePolicyProfileEntity.ClientLogSizeInMB = objrow["ClientLogSizeInMB"] != System.DBNull.Value ?
                  ((int?)objrow["ClientLogSizeInMB"]) : null;

                skypePolicyProfileEntity.ClientLogFilterLevel = objrow["ClientLogFilterLevel"] != System.DBNull.Value ?
                  ((int?)objrow["ClientLogFilterLevel"]) : null;

                skypePolicyProfileEntity.EnableSts = objrow["EnableSts"] != System.DBNull.Value ?
                  ((bool)objrow["EnableSts"]) : false;

                skypePolicyProfileEntity.StsUrl = objrow["StsUrl"] != System.DBNull.Value ?
                  ((string)objrow["StsUrl"]) : null;

                skypePolicyProfileEntity.ClientLogFilterId = objrow["ClientLogFilterId"] != System.DBNull.Value ?
                  ((int?)objrow["ClientLogFilterId"]) : null;

                // ApplicableToIds is read from the result, while AddOrUpdate sends it only as a
                // scalar parameter.
                skypePolicyProfileEntity.ApplicableToIds = objrow["ApplicableToIds"] != System.DBNull.Value ?
                  ((string)objrow["ApplicableToIds"]) : null;

                skypePolicyProfileEntity.DomainId = objrow["DomainId"] != System.DBNull.Value ?
                  ((int)objrow["DomainId"]) : 0;

                skypePolicyProfileEntity.DomainType = objrow["DomainType"] != System.DBNull.Value ?
                  ((int)objrow["DomainType"]) : 0;

                skypePolicyProfileEntity.EnableSharePointIntegration = objrow["EnableSharePointIntegration"] != System.DBNull.Value ?
                  ((bool)objrow["EnableSharePointIntegration"]) : false;

                // EnableSkypeMebersSearch is read as a string, matching the string column
                // AddOrUpdate writes.
                skypePolicyProfileEntity.EnableSkypeMebersSearch = objrow["EnableSkypeMebersSearch"] != System.DBNull.Value ?
                  ((string)objrow["EnableSkypeMebersSearch"]) : null;
                skypePolicyProfileEntity.EnableSmartErrorReport = objrow["EnableSmartErrorReport"] != System.DBNull.Value ?
                  ((bool)objrow["EnableSmartErrorReport"]) : false;
                skypePolicyProfileEntity.EnableWebClient = objrow["EnableWebClient"] != System.DBNull.Value ?
                  ((bool)objrow["EnableWebClient"]) : false;


                skypePolicyProfileEntity.IsIp = objrow["IsIp"] != System.DBNull.Value ?
                  ((bool)objrow["IsIp"]) : false;

                skypePolicyProfileEntity.IsIpDefaultValue = objrow["IsIpDefaultValue"] != System.DBNull.Value ?
                  ((bool)objrow["IsIpDefaultValue"]) : false;

                skypePolicyProfileEntity.IsIpDialingRemove = objrow["IsIpDialingRemove"] != System.DBNull.Value ?
                  ((bool)objrow["IsIpDialingRemove"]) : false;

                skypePolicyProfileEntity.IsIpSet = objrow["IsIpSet"] != System.DBNull.Value ?
                  ((bool)objrow["IsIpSet"]) : false;

                skypePolicyProfileEntity.ClientImageWidth = objrow["ClientImageWidth"] != System.DBNull.Value ?
                  ((int)objrow["ClientImageWidth"]) : 0;

                skypePolicyProfileEntity.ClientImageHeight = objrow["ClientImageHeight"] != System.DBNull.Value ?
                  ((int)objrow["ClientImageHeight"]) : 0;

                skypePolicyProfileEntity.EnableUrlImagePreview = objrow["EnableUrlImagePreview"] != System.DBNull.Value ?
                  ((bool)objrow["EnableUrlImagePreview"]) : false;


                skypePolicyProfileEntity.EnableFiddlerCapture = objrow["EnableFiddlerCapture"] != System.DBNull.Value ?
                  ((bool)objrow["EnableFiddlerCapture"]) : false;

                skypePolicyProfileEntity.EnableSvcHostCapture = objrow["EnableSvcHostCapture"] != System.DBNull.Value ?
                  ((bool)objrow["EnableSvcHostCapture"]) : false;

                skypePolicyProfileEntity.EnableWebClientDiagnostics = objrow["EnableWebClientDiagnostics"] != System.DBNull.Value ?
                  ((bool)objrow["EnableWebClientDiagnostics"]) : false;

                skypePolicyProfileEntity.EnableDocument = objrow["EnableDocument"] != System.DBNull.Value ?
                  ((string)objrow["EnableDocument"]) : null;

                // The column EnableViewDocumentInline fills the property EnableViewDocumentInside,
                // mirroring the pairing in AddOrUpdate.
                skypePolicyProfileEntity.EnableViewDocumentInside = objrow["EnableViewDocumentInline"] != System.DBNull.Value ?
                  ((bool)objrow["EnableViewDocumentInline"]) : false;

                skypePolicyProfileEntity.EnableCallLogAutoArchiving = objrow["EnableCallLogAutoArchiving"] != System.DBNull.Value ?
                  ((bool)objrow["EnableCallLogAutoArchiving"]) : false;

                skypePolicyProfileEntity.EnableIMAutoArchiving = objrow["EnableIMAutoArchiving"] != System.DBNull.Value ?
                  ((bool)objrow["EnableIMAutoArchiving"]) : false;

                skypePolicyProfileEntity.EnableP2PFileTransfer = objrow["EnableP2PFileTransfer"] != System.DBNull.Value ?
                  ((bool)objrow["EnableP2PFileTransfer"]) : false;

                skypePolicyProfileEntity.EnableQoEReport = objrow["EnableQoEReport"] != System.DBNull.Value ?
                  ((bool)objrow["EnableQoEReport"]) : false;

                skypePolicyProfileEntity.IsQoEReportSet = objrow["IsQoEReportSet"] != System.DBNull.Value ?
                  ((bool)objrow["IsQoEReportSet"]) : false;

                skypePolicyProfileEntity.PublicCloudClientSoftwareUpgradeUrl = objrow["PublicCloudClientSoftwareUpgradeUrl"] != System.DBNull.Value ?
                  ((string)objrow["PublicCloudClientSoftwareUpgradeUrl"]) : null;

                skypePolicyProfileEntity.PublicCloudAccountRegistrationUrl = objrow["PublicCloudAccountRegistrationUrl"] != System.DBNull.Value ?
                  ((string)objrow["PublicCloudAccountRegistrationUrl"]) : null;

                skypePolicyProfileEntity.ExchangeAutodiscoverUrl = objrow["ExchangeAutodiscoverUrl"] != System.DBNull.Value ?
                  ((string)objrow["ExchangeAutodiscoverUrl"]) : null;
                skypePolicyProfileEntity.IsModern = objrow["IsModern"] != System.DBNull.Value ?
                  ((bool)objrow["IsModern"]) : false;


                skypePolicyProfileEntity.ModernModeType = objrow["ModernModeType"] != System.DBNull.Value ?
                  ((int?)objrow["ModernModeType"]) : null;

                skypePolicyProfileEntity.UpdateServiceUrl = objrow["UpdateServiceUrl"] != System.DBNull.Value ?
                  ((string)objrow["UpdateServiceUrl"]) : null;

                skypePolicyProfileEntity.ModernModeTypeValue = objrow["ModernModeTypeValue"] != System.DBNull.Value ?
                  ((int?)objrow["ModernModeTypeValue"]) : null;

                // Identity comes back as a byte array, or null when DBNull.
                skypePolicyProfileEntity.Identity = objrow["Identity"] != System.DBNull.Value ?
                  ((Byte[])objrow["Identity"]) : null;

                // Int32 is the same type as int, so this is the usual unboxing, with 0 for DBNull.
                skypePolicyProfileEntity.ClientSoftwareUpdatePromptType = objrow["ClientSoftwareUpdatePromptType"] != System.DBNull.Value ?
                  ((Int32)objrow["ClientSoftwareUpdatePromptType"]) : 0;
                

            }

            return skypePolicyProfileEntity;
        }

        /// <summary>
        /// Filters on Id, ObjId, Version, Name and Description with paging, and takes
        /// SearchDescription and TotalPages from the first row.
        /// </summary>
        public EntityCollection<SkypePolicyProfile> List(SkypePolicyProfile creteria)
        {

            var skypePolicyProfileEntityResult = new
                    EntityCollection<SkypePolicyProfile>();
            // Unlike Get, the profile's Id goes here as @ID and ObjId as @ObjId. Zero criteria
            // values are sent as they are and null ones are not sent, so the procedure decides how
            // empty filters behave.
            var results = ExecProcDS("spGetSkypePolicyProfile"
                                    ,new SqlParameter("@ID", creteria.Id),
                                    new SqlParameter("@ObjId", creteria.ObjId),
                                    new SqlParameter("@Version", creteria.Version),
                                    new SqlParameter("@Name", creteria.Name),
                                    new SqlParameter("@Description", creteria.Description),
                                    new SqlParameter("@PageNumber", creteria.PageNumber),
                                    new SqlParameter("@PageSize", creteria.PageSize));


            // SearchDescription comes from the first row, and is null when there are no rows or
            // the value is DBNull.
            skypePolicyProfileEntityResult.SearchDescription = results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0 && results.Tables[0].Rows[0]["SearchDescription"] != System.DBNull.Value ?
             ((string)results.Tables[0].Rows[0]["SearchDescription"]) : null;

            // TotalPages copies the first row's TotalRecords, and is 0 for an empty result or
            // DBNull.
            skypePolicyProfileEntityResult.TotalPages = results != null && results.Tables.Count > 0 && results.Tables[0].Rows.Count > 0 && results.Tables[0].Rows[0]["TotalRecords"] != System.DBNull.Value ?
                        ((int)results.Tables[0].Rows[0]["TotalRecords"]) : 0;

            if (results != null && results.Tables.Count > 0 &&
                results.Tables[0].Rows.Count > 0)
            { 
                // One entity per row, in the order the procedure returns them. The assignments
                // below repeat Get's DBNull rules field by field, so a change to a column mapping
                // must be made in both places.
                foreach (DataRow objrow in results.Tables[0].Rows)
                {
                    skypePolicyProfileEntityResult.Add(new SkypePolicyProfile()
                    {

                    Id = objrow["idId"] != System.DBNull.Value ?
                                          ((int)objrow["idId"]) : 0,
                    ExchangeID = objrow["ExchangeID"] != System.DBNull.Value ?
                                                ((int)objrow["ExchangeID"]) : 0,
                    PinExchangeID = objrow["PinExchangeID"] != System.DBNull.Value ?
                                                ((int)objrow["PinExchangeID"]) : 0,
                    SkypeAdminSummary = objrow["SkypeAdminSummary"] != System.DBNull.Value ?
                                                   (((string)objrow["SkypeAdminSummary"])) : null,
                    Name = objrow["Name"] != System.DBNull.Value ?
                                                   (((string)objrow["Name"])) : null,
                    Description = objrow["Description"] != System.DBNull.Value ?
                                        ((string)objrow["Description"]) : null,
                    EnableSoftPhone = objrow["EnableSoftPhone"] != System.DBNull.Value ?
                                        ((bool)objrow["EnableSoftPhone"]) : false,
                    InitialPhoneNumberRegion = objrow["InitialPhoneNumberRegion"] != System.DBNull.Value ?
                                        ((int?)objrow["InitialPhoneNumberRegion"]) : null,
                    EnableExceptionReporting = objrow["EnableExceptionReporting"] != System.DBNull.Value ?
                                        ((bool)objrow["EnableExceptionReporting"]) : false,
                    ExceptionReportingUrl = objrow["ExceptionReportingUrl"] != System.DBNull.Value ?
                                          ((string)objrow["ExceptionReportingUrl"]) : null,
                    ClientCacheTombstoneDays = objrow["ClientCacheTombstoneDays"] != System.DBNull.Value ?
                                         ((int?)objrow["ClientCacheTombstoneDays"]) : null,
                    ClientCacheSizeInMB = objrow["ClientCacheSizeInMB"] != System.DBNull.Value ?
                                         ((int?)objrow["ClientCacheSizeInMB"]) : null,
                    ClientLogLevel = objrow["ClientLogLevel"] != System.DBNull.Value ?
                                         ((int?)objrow["ClientLogLevel"]) : null,
                    ClientLogSizeInMB = objrow["ClientLogSizeInMB"] != System.DBNull.Value ?
                                         ((int?)objrow["ClientLogSizeInMB"]) : null,
                    ClientLogFilterLevel = objrow["ClientLogFilterLevel"] != System.DBNull.Value ?
                                         ((int?)objrow["ClientLogFilterLevel"]) : null,
                    EnableSts = objrow["EnableSts"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableSts"]) : false,
                    StsUrl = objrow["StsUrl"] != System.DBNull.Value ?
                                         ((string)objrow["StsUrl"]) : null,
                    ClientLogFilterId = objrow["ClientLogFilterId"] != System.DBNull.Value ?
                                         ((int?)objrow["ClientLogFilterId"]) : null,
                    ApplicableToIds = objrow["ApplicableToIds"] != System.DBNull.Value ?
                                         ((string)objrow["ApplicableToIds"]) : null,
                    DomainId = objrow["DomainId"] != System.DBNull.Value ?
                                         ((int)objrow["DomainId"]) : 0,
                    DomainType = objrow["DomainType"] != System.DBNull.Value ?
                                         ((int)objrow["DomainType"]) : 0,
                    EnableSharePointIntegration = objrow["EnableSharePointIntegration"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableSharePointIntegration"]) : false,
                    EnableSkypeMebersSearch = objrow["EnableSkypeMebersSearch"] != System.DBNull.Value ?
                                         ((string)objrow["EnableSkypeMebersSearch"]) : null,
                    EnableSmartErrorReport = objrow["EnableSmartErrorReport"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableSmartErrorReport"]) : false,
                    EnableWebClient = objrow["EnableWebClient"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableWebClient"]) : false,

                    IsIp = objrow["IsIp"] != System.DBNull.Value ?
                                         ((bool)objrow["IsIp"]) : false,
                    IsIpDefaultValue = objrow["IsIpDefaultValue"] != System.DBNull.Value ?
                                         ((bool)objrow["IsIpDefaultValue"]) : false,
                    IsIpDialingRemove = objrow["IsIpDialingRemove"] != System.DBNull.Value ?
                                         ((bool)objrow["IsIpDialingRemove"]) : false,
                    IsIpSet = objrow["IsIpSet"] != System.DBNull.Value ?
                                         ((bool)objrow["IsIpSet"]) : false,
                    ClientImageWidth = objrow["ClientImageWidth"] != System.DBNull.Value ?
                                         ((int)objrow["ClientImageWidth"]) : 0,
                    ClientImageHeight = objrow["ClientImageHeight"] != System.DBNull.Value ?
                                         ((int)objrow["ClientImageHeight"]) : 0,
                    EnableUrlImagePreview = objrow["EnableUrlImagePreview"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableUrlImagePreview"]) : false,
                    EnableFiddlerCapture = objrow["EnableFiddlerCapture"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableFiddlerCapture"]) : false,
                    EnableSvcHostCapture = objrow["EnableSvcHostCapture"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableSvcHostCapture"]) : false,
                    EnableWebClientDiagnostics = objrow["EnableWebClientDiagnostics"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableWebClientDiagnostics"]) : false,
                    EnableDocument = objrow["EnableDocument"] != System.DBNull.Value ?
                                         ((string)objrow["EnableDocument"]) : null,
                    EnableViewDocumentInside = objrow["EnableViewDocumentInline"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableViewDocumentInline"]) : false,
                    EnableCallLogAutoArchiving = objrow["EnableCallLogAutoArchiving"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableCallLogAutoArchiving"]) : false,
                    EnableIMAutoArchiving = objrow["EnableIMAutoArchiving"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableIMAutoArchiving"]) : false,
                    EnableP2PFileTransfer = objrow["EnableP2PFileTransfer"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableP2PFileTransfer"]) : false,
                    EnableQoEReport = objrow["EnableQoEReport"] != System.DBNull.Value ?
                                         ((bool)objrow["EnableQoEReport"]) : false,
                    IsQoEReportSet = objrow["IsQoEReportSet"] != System.DBNull.Value ?
                                         ((bool)objrow["IsQoEReportSet"]) : false,
                    PublicCloudClientSoftwareUpgradeUrl = objrow["PublicCloudClientSoftwareUpgradeUrl"] != System.DBNull.Value ?
                                         ((string)objrow["PublicCloudClientSoftwareUpgradeUrl"]) : null,
                    PublicCloudAccountRegistrationUrl = objrow["PublicCloudAccountRegistrationUrl"] != System.DBNull.Value ?
                                         ((string)objrow["PublicCloudAccountRegistrationUrl"]) : null,
                    ExchangeAutodiscoverUrl = objrow["ExchangeAutodiscoverUrl"] != System.DBNull.Value ?
                                         ((string)objrow["ExchangeAutodiscoverUrl"]) : null,
                    IsModern = objrow["IsModern"] != System.DBNull.Value ?
                                         ((bool)objrow["IsModern"]) : false,
                    ModernModeType = objrow["ModernModeType"] != System.DBNull.Value ?
                                         ((int?)objrow["ModernModeType"]) : null,
                    UpdateServiceUrl = objrow["UpdateServiceUrl"] != System.DBNull.Value ?
                                         ((string)objrow["UpdateServiceUrl"]) : null,
                    ModernModeTypeValue = objrow["ModernModeTypeValue"] != System.DBNull.Value ?
                                         ((int?)objrow["ModernModeTypeValue"]) : null,
                    Identity = objrow["Identity"] != System.DBNull.Value ?
                                                      ((Byte[])objrow["Identity"]) : null,
                    ClientSoftwareUpdatePromptType = objrow["ClientSoftwareUpdatePromptType"] != System.DBNull.Value ?
                                         ((Int32)objrow["ClientSoftwareUpdatePromptType"]) : 0
     
                    });
                }
                  }                             
            // When the procedure yields no rows, an empty collection is returned with TotalPages 0
            // and SearchDescription null.
            return skypePolicyProfileEntityResult;
        }


    }
}
