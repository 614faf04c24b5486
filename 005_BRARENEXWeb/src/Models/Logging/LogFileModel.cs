/*
 * Carries a log file's server address, name, path and text as plain settable strings on top of
 * TemplateModel; the empty constructor leaves all four null.
 */
using System.Web;
using System.Web.Mvc;

using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models;
using BRARENEX.Common.FileTransfer;
using BRARENEX.Web.Models.Logging;
using BRARENEX.Common.Extensions;
using Newtonsoft.Json.Linq;
using BRARENEX.Web.Models.Shared;
#pragma warning disable 1591

namespace BRARENEX.Web.Models.Logging {
    public class LogFileModel : TemplateModel {
		public string ServerIp { get; set; }

		public string LogFileName { get; set; }

		public string LogFilePath { get; set; }

		public string LogFileContent { get; set; }

	    public LogFileModel() {
		
		}
	}
}
