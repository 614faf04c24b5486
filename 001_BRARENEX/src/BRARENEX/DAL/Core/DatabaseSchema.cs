/*
 * Builds the linq2db mapping for every BusinessBaseObject entity by convention and brings the
 * MySQL database up to it at start. Entity types are found by reflection. ColumnsOf picks their
 * stored properties and KeyOf their key, and BuildMapping turns both into table and column
 * attributes plus the hand-written associations. Options ties that mapping to the connection
 * string. CreateMissing uses it to create the database, each table and any missing columns, then
 * seeds the administrator, mail templates, server roles, binding and platforms. Mapping and
 * options are built once, lazily, and every seed checks before inserting, so EnsureCreated can run
 * on every start.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Entities;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.MySql;
using LinqToDB.Mapping;
using MySqlConnector;

namespace BRARENEX.DAL.Core
{
    using BRARENEX.DAL.Entities; // before the static helpers of BRARENEX.DAL named like entities
    /// <summary>
    /// The mapping of every entity (table = class name, columns = its plain properties, key as
    /// KeyOf says) and of the navigation properties, on the database of the connection string
    /// "BRARENEX". EnsureCreated makes what is missing at start.
    /// </summary>
    public static class DatabaseSchema
    {
        /// <summary>
        /// Name looked up in the configuration's connectionStrings section; the three setting names
        /// below are appSettings keys read by CreateMissing.
        /// </summary>
        public const string ConnectionStringName = "BRARENEX";
        public const string AdminUserNameSetting = "AdminUserName";
        public const string AdminPasswordSetting = "AdminPassword";
        public const string AdminEmailSetting = "AdminEmail";

        /// <summary>
        /// Caches KeyOf per type; the same dictionary instance also serves as the lock object of
        /// EnsureCreated.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo> Keys = new ConcurrentDictionary<Type, PropertyInfo>();
        /// <summary>
        /// Built on first use of Options; the default thread-safe mode of Lazy runs BuildMapping
        /// only once, even when several callers arrive together.
        /// </summary>
        private static readonly Lazy<MappingSchema> Mapping = new Lazy<MappingSchema>(BuildMapping);
        /// <summary>
        /// AutoDetect leaves the server version for linq2db to determine instead of fixing it here;
        /// the MySqlConnector provider matches the MySqlConnection used in CreateMissing.
        /// </summary>
        private static readonly Lazy<DataOptions> LazyOptions = new Lazy<DataOptions>(() => new DataOptions()
            .UseMySql(ConnectionString, MySqlVersion.AutoDetect, MySqlProvider.MySqlConnector)
            .UseMappingSchema(Mapping.Value));

        public static DataOptions Options => LazyOptions.Value;

        /// <summary>
        /// Read each time it is used, so a missing entry throws ConfigurationErrorsException at
        /// first use of Options or EnsureCreated, not when the type loads.
        /// </summary>
        private static string ConnectionString =>
            ConfigurationManager.ConnectionStrings[ConnectionStringName]?.ConnectionString
            ?? throw new ConfigurationErrorsException("Connection string '" + ConnectionStringName + "' is missing.");

        /// <summary>
        /// Every concrete, non-generic class deriving from BusinessBaseObject in that assembly
        /// becomes a table, so adding such a class is enough to have its table made at the next
        /// start.
        /// </summary>
        private static readonly Lazy<Type[]> Entities = new Lazy<Type[]>(() => typeof(BusinessBaseObject).Assembly.GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(BusinessBaseObject).IsAssignableFrom(t)).ToArray());

        internal static IEnumerable<Type> EntityTypes => Entities.Value;

        /// <summary>
        /// Creates the database and the tables that are missing, and the host administrator
        /// (appSettings AdminUserName / AdminPassword) when no user has that name.
        /// </summary>
        public static void EnsureCreated()
        {
            // Serialises concurrent calls within this process, so two threads do not both create
            // tables or insert the same seed rows.
            lock (Keys)
                CreateMissing();
        }

        private static void CreateMissing()
        {
            // The database is created over a connection with no database selected, because
            // connecting with the named database fails while it does not exist yet.
            var builder = new MySqlConnectionStringBuilder(ConnectionString);
            var database = builder.Database;
            builder.Database = "";
            using (var connection = new MySqlConnection(builder.ConnectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                // Backticks inside the name are doubled so it stays one quoted identifier: a`b
                // becomes `a``b`.
                command.CommandText = "CREATE DATABASE IF NOT EXISTS `" + database.Replace("`", "``") + "`";
                command.ExecuteNonQuery();
            }

            // From here on the mapped connection is used, which needs the database created above.
            using (var db = new DataConnection(Options))
            {
                // CreateTable<T> needs a compile-time type, so it is closed over each entity type
                // by reflection and invoked with the shared connection.
                var create = typeof(DatabaseSchema).GetMethod(nameof(CreateTable), BindingFlags.NonPublic | BindingFlags.Static);
                foreach (var type in EntityTypes)
                    create.MakeGenericMethod(type).Invoke(null, new object[] { db });

                var adminName = ConfigurationManager.AppSettings[AdminUserNameSetting];
                var adminPassword = ConfigurationManager.AppSettings[AdminPasswordSetting];
                // The administrator is added only when both settings are present and no user has
                // that name. An existing user of that name is left untouched, its password
                // included.
                if (!string.IsNullOrEmpty(adminName) && !string.IsNullOrEmpty(adminPassword)
                    && !db.GetTable<User>().Any(u => u.UserName == adminName))
                {
                    // InsertWithIdentity returns the generated key as an object of the provider's
                    // type, hence the Convert.ToInt32.
                    var id = Convert.ToInt32(db.InsertWithIdentity(new User
                    {
                        UserName = adminName,
                        Password = adminPassword,
                        FullName = adminName,
                        IsHost = true,
                        IsActive = true,
                        CreatedDate = DateTime.Now
                    }));
                    // The host owns and created itself: the top of every CreatedBy chain.
                    db.GetTable<User>().Where(u => u.Id == id).Set(u => u.CreatedBy, id).Set(u => u.OwnerId, id).Update();
                }
                // The host's e-mail address (the mails it is sent and replies it makes go there).
                var adminEmail = ConfigurationManager.AppSettings[AdminEmailSetting];
                // Runs whether or not the user was just created, and fills the address only where
                // it is empty, so an address already stored is kept.
                if (!string.IsNullOrEmpty(adminEmail))
                    db.GetTable<User>().Where(u => u.UserName == adminName && (u.Email == null || u.Email == "")).Set(u => u.Email, adminEmail).Update();

                // The panel's mail templates (OwnerId 0) that the code sends by name, in their plainest form.
                foreach (var template in new[]
                {
                    new[] { "PasswordRetrieval", "Password recovery of {{login_name}}", "Dear {{customer_name}}, confirm the password recovery with this code: {{confirmation_hash}}" },
                    new[] { "PasswordChanged", "Password of {{login_name}} changed", "Dear {{customer_name}}, your new password is {{password}}" },
                    new[] { "AuthenticationToken", "Sign-in code of {{login_name}}", "Your sign-in code: {{otp}}" },
                    new[] { "MobileNumberUpdate", "Mobile number of {{login_name}} changed", "Your mobile number is now {{mobile_number}}." },
                    new[] { "EmailAddressUpdate", "E-mail address of {{login_name}} changed", "Your e-mail address is now {{email_address}}." },
                    new[] { "EventNotification", "{{module_name}}: {{event_name}}", "{{event_name}} ({{module_name}}) of {{customer}}, {{orgnization_name}}." },
                    new[] { "MsgMsgNotificationTemplate", "A reply in the message centre", "[OWNER] replied to your message in the message centre." },
                    new[] { "MsgMsgReplyNotificationTemplate", "A reply in the message centre", "[USER] replied to your message in the message centre." },
                    new[] { Common.Constants.EmailTemplates.PlanPurchased, "Plan purchased", "Dear {{customer_name}}, your plan is purchased." },
                    new[] { Common.Constants.EmailTemplates.SubUserPlanPurchased, "Plan purchased", "Dear {{customer_name}}, your plan is purchased." },
                })
                    if (!db.GetTable<EmailTemplate>().Any(t => t.TemplateName == template[0] && t.OwnerId == 0))
                        db.Insert(new EmailTemplate { TemplateName = template[0], Subject = template[1], TemplateBody = template[2] });

                // The server roles, the binding of the local provisioning server and the platforms
                // that servers are recorded with.
                // (each role name the code reads: the names of ServerRoleNames, and Office365 and Amazon)
                foreach (var role in new[] { Common.Constants.ServerRoleNames.ActiveDirectory, Common.Constants.ServerRoleNames.Exchange, Common.Constants.ServerRoleNames.SharePoint,
                    Common.Constants.ServerRoleNames.Lync, Common.Constants.ServerRoleNames.HyperV, Common.Constants.ServerRoleNames.AzurePack, Common.Constants.ServerRoleNames.CloudPortal,
                    Common.Constants.ServerRoleNames.Office365Exchange, Common.Constants.ServerRoleNames.Office365SharePoint, Common.Constants.ServerRoleNames.Office365Skype, "Office365", "Amazon" })
                    if (!db.GetTable<ServerRole>().Any(x => x.Name == role))
                        db.Insert(new ServerRole { Name = role });
                // The web server role gets the same insert-if-absent check as the list above.
                if (!db.GetTable<ServerRole>().Any(r => r.Name == Common.Constants.ServerRoleNames.WebServer))
                    db.Insert(new ServerRole { Name = Common.Constants.ServerRoleNames.WebServer });
                // The binding is found by name, so renaming it in the database leads to a new one
                // being inserted at the next start.
                if (!db.GetTable<Binding>().Any(b => b.Name == Common.Constants.ProvisioningServerBindings.Local))
                    db.Insert(new Binding { Name = Common.Constants.ProvisioningServerBindings.Local });
                // Platforms are seeded only into an empty table: once any platform exists, Windows
                // and Linux are not added back even if deleted.
                if (!db.GetTable<Platform>().Any())
                    foreach (var platform in new[] { "Windows", "Linux" })
                        db.Insert(new Platform { Name = platform });
            }
        }

        /// <summary>
        /// Creates the table when it is absent, then adds columns for properties gained since.
        /// Existing columns are never altered or dropped.
        /// </summary>
        private static void CreateTable<T>(DataConnection db) where T : class
        {
            db.CreateTable<T>(tableOptions: TableOptions.CreateIfNotExists);
            AddMissingColumns<T>(db);
        }

        /// <summary>
        /// A table made before its entity gained members gets their columns, each as the mapping
        /// makes it (read from a scratch table made from the mapping, then dropped).
        /// </summary>
        private static void AddMissingColumns<T>(DataConnection db) where T : class
        {
            // DATABASE() limits the lookup to the database of the current connection, so a table
            // of the same name in another schema is not counted.
            const string columnsOf = "SELECT COLUMN_NAME, COLUMN_TYPE, IS_NULLABLE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table";
            var table = typeof(T).Name;
            var existing = db.Query(r => r.GetString(0), columnsOf, new DataParameter("table", table)).ToList();
            // Fast path: when every stored property already has a column (names compared without
            // case), no scratch table is made. Only additions are detected; a column whose type
            // changed passes this test.
            if (ColumnsOf(typeof(T)).All(p => existing.Contains(p.Name, StringComparer.OrdinalIgnoreCase)))
                return;
            // The scratch table lets MySQL render each mapped column's type itself, so the ALTER
            // matches what CreateTable would produce; a decimal property, for example, reads back
            // as decimal(18,4).
            var scratch = table + "__columns";
            // CreateIfNotExists reuses a scratch table left behind by an interrupted run instead
            // of failing on it.
            db.CreateTable<T>(tableName: scratch, tableOptions: TableOptions.CreateIfNotExists);
            try
            {
                var columns = db.Query(r => new { Name = r.GetString(0), Type = r.GetString(1), Nullable = r.GetString(2) == "YES" }, columnsOf, new DataParameter("table", scratch)).ToList();
                // Only type and nullability are copied, not defaults, keys or identity. A NOT NULL
                // column added to a table that has rows gets MySQL's implicit default for its type
                // in those rows.
                foreach (var column in columns.Where(c => !existing.Contains(c.Name, StringComparer.OrdinalIgnoreCase)))
                    db.Execute("ALTER TABLE `" + table + "` ADD COLUMN `" + column.Name + "` " + column.Type + (column.Nullable ? " NULL" : " NOT NULL"));
            }
            finally
            {
                // In finally, so the scratch table is removed even when an ALTER throws.
                db.DropTable<T>(tableName: scratch);
            }
        }

        /// <summary>
        /// The key of an entity: its property Id or TypeNameId (any case), else its first property
        /// when that is an int named ...Id; null when it has none.
        /// </summary>
        internal static PropertyInfo KeyOf(Type type)
        {
            // Computed once per type and cached; a type with no key caches null.
            return Keys.GetOrAdd(type, t =>
            {
                var columns = ColumnsOf(t).ToList();
                // The first property declared on the type itself, not one inherited from a base
                // class.
                var first = columns.FirstOrDefault(p => p.DeclaringType == t);
                // The Id or TypeNameId names win over the first-property rule, wherever they
                // appear. A class with no such property whose first own property is int UserId
                // gets UserId as its key.
                return columns.FirstOrDefault(p => IsOwnKey(t, p))
                    ?? (first != null && first.PropertyType == typeof(int) && first.Name.EndsWith("Id") ? first : null);
            });
        }

        /// <summary>
        /// Case-insensitive: for type Token, id, ID, TokenId and tokenid all count.
        /// </summary>
        private static bool IsOwnKey(Type type, PropertyInfo property) =>
            string.Equals(property.Name, "Id", StringComparison.OrdinalIgnoreCase)
            || string.Equals(property.Name, type.Name + "Id", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A key is generated by the database unless it names another entity (UserId): such a
        /// table holds one row per that entity, under its id.
        /// </summary>
        internal static bool IsIdentity(PropertyInfo key) =>
            (key.PropertyType == typeof(int) || key.PropertyType == typeof(long))
            && (IsOwnKey(key.DeclaringType, key) || EntityTypes.All(t => t.Name + "Id" != key.Name));

        /// <summary>
        /// The stored properties of an entity: its own readable and writable ones of a plain type
        /// (the paging criteria of BusinessBaseObject are not stored).
        /// </summary>
        internal static IEnumerable<PropertyInfo> ColumnsOf(Type type)
        {
            // Only properties with both getter and setter, no index parameters and a plain type
            // count, so navigation properties such as User or InvoiceItems are left to the
            // associations. NotColumn opts a plain property out, as
            // GatewayTransactions.DateRegistered does.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsPlain(p.PropertyType)
                    && p.DeclaringType != typeof(BusinessBaseObject) && !p.IsDefined(typeof(NotColumnAttribute)));
        }

        private static bool IsPlain(Type type)
        {
            // Nullable wrappers are looked through, so int? and DateTime? count as plain.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // IsPrimitive covers bool, char, the integer types, float and double, but not decimal
            // or string, hence their separate checks.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]);
        }

        /// <summary>
        /// Runs once, through the Lazy Mapping. Each entity gets a table named after its class and
        /// a column per stored property named after the property.
        /// </summary>
        private static MappingSchema BuildMapping()
        {
            var schema = new MappingSchema();
            var builder = new FluentMappingBuilder(schema);

            foreach (var type in EntityTypes)
            {
                builder.HasAttribute(type, new TableAttribute(type.Name));
                // A type with no key is mapped with no primary key column.
                var key = KeyOf(type);
                foreach (var property in ColumnsOf(type))
                {
                    var column = new ColumnAttribute(property.Name);
                    // Database gets Id as an identity primary key. A key such as UserId is a
                    // primary key but not identity, because User is an entity name, so such a
                    // table holds one row per user under that user's id.
                    if (property == key)
                    {
                        column.IsPrimaryKey = true;
                        column.IsIdentity = IsIdentity(property);
                    }
                    // Strings map to DataType.Text rather than to a length-limited type.
                    if (property.PropertyType == typeof(string))
                        column.DataType = DataType.Text;
                    // Decimals, nullable ones too, get precision 18 and scale 4: up to 14 digits
                    // before the point and 4 after.
                    if ((Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType) == typeof(decimal))
                    {
                        column.DataType = DataType.Decimal;
                        column.Precision = 18;
                        column.Scale = 4;
                    }
                    builder.HasAttribute(property, column);
                }
            }

            // Navigation properties: the one place they are mapped.
            builder.Entity<User>()
                .Association(x => x.UserOrganizationPortalSetting, x => x.Id, y => y.UserId, true)
                .Association(x => x.Role, x => x.RoleId, y => y.Id, true);
            // Associations without the final true are mapped as not nullable, which linq2db loads
            // with an inner join. A Token whose UserId matches no user therefore drops out of a
            // query that loads User.
            builder.Entity<Token>().Association(x => x.User, x => x.UserId, y => y.Id);
            builder.Entity<UserPermission>().Association(x => x.PermissionCategory, x => x.PermissionCategoryId, y => y.Id);
            builder.Entity<PermissionCategoryPermissions>().Association(x => x.PermissionCategory, x => x.PermissionCategoryId, y => y.Id);
            builder.Entity<Server>().Association(x => x.ServerCredential, x => x.Id, y => y.ServerId);
            // One-to-many associations pair this entity's Id with the other entity's foreign key;
            // each pair is given as this side's key, then the other side's.
            builder.Entity<Invoice>()
                .Association(x => x.InvoiceItems, x => x.Id, y => y.InvoiceId)
                .Association(x => x.Payment, x => x.Id, y => y.InvoiceId);
            builder.Entity<Payment>().Association(x => x.PaymentInvoices, x => x.InvoiceId, y => y.Id);
            builder.Entity<ServerCredential>().Association(x => x.Binding, x => x.BindingId, y => y.Id, true);
            builder.Entity<ServerRole>().Association(x => x.Binding, x => x.BindingId, y => y.Id, true);
            builder.Entity<ServerRoleSetting>().Association(x => x.ServerRole, x => x.ServerRoleId, y => y.Id);
            builder.Entity<CResource>().Association(x => x.CResourceResources, x => x.Id, y => y.CResourceId);
            builder.Entity<CResourceResource>()
                .Association(x => x.CResource, x => x.CResourceId, y => y.Id)
                .Association(x => x.Resource, x => x.ResourceId, y => y.Id);
            builder.Entity<Resource>()
                .Association(x => x.Component, x => x.ComponentId, y => y.Id, true)
                .Association(x => x.CResourceResources, x => x.Id, y => y.ResourceId);
            builder.Entity<CResourceResourceComponent>().Association(x => x.CResource, x => x.CResourceId, y => y.Id);
            builder.Entity<QuotaReport>().Association(x => x.CResourceComponent, x => x.CResourceComponentId, y => y.Id, true);
            builder.Entity<Triggers>().Association(x => x.TriggerEntity, x => x.TriggerEntityId, y => y.Id, true);
            builder.Entity<Office365PublicFolder>()
                .Association(x => x.ExchangeMailDomain, x => x.ExchangeMailDomainId, y => y.Id, true)
                .Association(x => x.Organization, x => x.OrganizationId, y => y.Id, true);
            builder.Entity<VirtualMachine>().Association(x => x.ClusterNode, x => x.ClusterNodeId, y => y.ClusterNodeId, true);

            // Applies the fluent configuration to the schema; the associations above take effect
            // only through this call.
            builder.Build();
            return schema;
        }
    }
}
