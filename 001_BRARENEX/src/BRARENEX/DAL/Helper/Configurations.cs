/*
 * Reads SQL Server login settings from an XML file named Dal.setting into static properties and
 * builds a connection string from them. InitializeCredentials looks for the file in the
 * application base directory, then one directory up. It reads each addDal element, and the last
 * element's values remain in the properties. It must run before GetConnectionString, which only
 * combines whatever the four properties hold at the time of the call.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Data.SqlClient;

namespace BRARENEX.DAL.Helper
{
    public static class Configurations
    {
        public static String ServerName { get; set; }
        public static String DatabaseName { get; set; }
        public static String AdminName { get; set; }
        public static String AdminPassword { get; set; }

        /// <summary>
        /// Builds the string from the current static properties, so changing them between calls
        /// changes every string built afterwards.
        /// </summary>
        public static String GetConnectionString()
        {
            var builder = new SqlConnectionStringBuilder();
            builder["Server"] = ServerName;
            builder["Database"] = DatabaseName;
            builder["User ID"] = AdminName;
            builder["Password"] = AdminPassword;
            var conn = builder.ConnectionString;
            return conn;
        }

        /// <summary>
        /// Holds the last server name whose "#" characters were turned into backslashes, so the
        /// same value is not rewritten to disk again in this process.
        /// </summary>
        private static string ServerXmlParamvalue = "";

        public static void InitializeCredentials()
        {
            var pstrProjectPath = AppDomain.CurrentDomain.BaseDirectory;
            // If the file is not found here, the path one directory above the base directory is
            // used instead.
            var pstrXMLFileLoc = pstrProjectPath + "//Dal.setting";
            if (!File.Exists(pstrXMLFileLoc))
                pstrXMLFileLoc = Path.Combine(pstrProjectPath, @"..\") + "\\Dal.setting";
            
            // File.ReadAllText throws if neither location holds the file, and XDocument.Parse
            // throws if the text is not well-formed XML.
            var docc = XDocument.Parse(File.ReadAllText(pstrXMLFileLoc));
            var conf = from c in docc.Descendants("addDal")
                       select new
                       {
                           // Attribute returns null when the attribute is absent, so an addDal
                           // element without any one of these four attributes causes a
                           // NullReferenceException.
                           ServerName = c.Attribute("ServerName").Value,
                           DatabaseName = c.Attribute("DatabaseName").Value,
                           AdminName = c.Attribute("AdminName").Value,
                           AdminPassword = c.Attribute("AdminPassword").Value

                       };
            conf.ToList().ForEach(
               c =>
               {
                   var serverName = c.ServerName;
                   // A "#" stands in for a backslash, so "HOST#INST" becomes "HOST\INST".
                   if (serverName.Contains("#") && ServerXmlParamvalue != serverName)
                   {
                       ServerXmlParamvalue = serverName = serverName.Replace("#", "\\");
                       // ToList forces the lazy Select to run, so every addDal element receives
                       // this server name before the whole document is saved back.
                       docc.Descendants("addDal").Select(v => v.Attribute("ServerName").Value = serverName).ToList();
                       File.WriteAllText(pstrXMLFileLoc, docc.ToString());
                   }
                   ServerName = serverName;
                   DatabaseName = c.DatabaseName;
                   AdminName = c.AdminName;
                   AdminPassword = c.AdminPassword;
               }
            );
        }



    }
}
