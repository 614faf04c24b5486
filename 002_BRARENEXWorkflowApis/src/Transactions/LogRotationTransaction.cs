/*
 * Keeps one log-rotation setting per platform name in the LogRotation table and applies those
 * settings to the API's own log files. Add, update and delete each run inside a UnitOfWorkScope
 * and call Complete only once the change is made, while every early return skips it. Copy moves
 * the editable fields from a request into a row, and ToDto maps a row back. Result stamps each
 * reply with its HTTP status, so the caller reads Code and Success rather than catching an
 * exception.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.LogRotation;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;
using LogRotation = BRARENEX.DAL.LogRotation;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Log-rotation settings, one LogRotation row per platform name. Results carry the HTTP status
    /// they answer with in Code (404 for a platform with no setting, 409 for a second one).
    /// </summary>
    public class LogRotationTransaction : TransactionBase, ILogRotationTransaction
    {
        public LogRotationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public LogRotationDto GetLogRotationSettings(string platForm)
        {
            // The setting is looked up by platform name only. The not-found reply still echoes the
            // requested name, so the caller can tell which platform had no setting.
            var setting = new UnitOfWork().Repository<LogRotation>().FirstOrDefault(x => x.PlatformName == platForm);
            return setting == null ? Result(new LogRotationDto { PlatformName = platForm }, HttpStatusCode.NotFound, "log rotation not found") : ToDto(setting);
        }

        public LogRotationDto AddLogRotation(LogRotationDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<LogRotation>();
                // The name check and the insert share one scope. A second setting for a platform
                // that is already present is refused with 409, and nothing is added.
                if (repository.Any(x => x.PlatformName == input.PlatformName))
                {
                    return Result(input, HttpStatusCode.Conflict, "log rotation already exists");
                }
                // Owner and creator come from the calling API user and are set before Copy, which
                // does not touch them.
                var setting = new LogRotation { OwnerId = input.ApiUserId, AddedBy = input.ApiUserId };
                Copy(input, setting);
                repository.Add(setting);
                scope.Complete();
                return ToDto(setting);
            }
        }

        public LogRotationDto UpdateLogRotation(LogRotationDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<LogRotation>();
                // The setting is found by the PlatformName in the request, so a platform name
                // cannot be changed here; Copy writes the same name back.
                var setting = repository.FirstOrDefault(x => x.PlatformName == input.PlatformName);
                if (setting == null)
                {
                    return Result(input, HttpStatusCode.NotFound, "log rotation not found");
                }
                Copy(input, setting);
                // Set after Copy so the editor is recorded, while OwnerId and AddedBy keep their
                // first values.
                setting.ModifiedBy = input.ApiUserId;
                repository.Update(setting);
                scope.Complete();
                return ToDto(setting);
            }
        }

        public StatusDto DeleteLogRotation(int apiUserId, string platForm)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A set-based LinqToDB delete that returns the affected row count. Any row removed
                // counts as success, and 0 rows means there was no setting, answered with 404.
                var deleted = new UnitOfWork().Repository<LogRotation>().Where(x => x.PlatformName == platForm).Delete() > 0;
                scope.Complete();
                return deleted ? Result(new StatusDto(), HttpStatusCode.OK, null) : Result(new StatusDto(), HttpStatusCode.NotFound, "log rotation not found");
            }
        }

        /// <summary>The rotation itself runs on the managed servers; none is reached from here.</summary>
        public StatusDto RotateAllLogs()
        {
            return Result(new StatusDto(), HttpStatusCode.NotImplemented, "log rotation runs on the managed servers");
        }

        /// <summary>
        /// Rotates the log files of the folder LogRotationFolder (the API's logs folder when unset) as each
        /// rotation setting says: its condition picks the files (Size: larger than SizeLimit MB; Count: all
        /// but the FileCountLimit newest; else Days: older than DaysLimit days), its action deletes them
        /// (Delete) or else compresses each to a .gz beside it.
        /// </summary>
        public StatusDto RotateBackupLogs()
        {
            // With no LogRotationFolder app setting, the folder is 'logs' under the API's base
            // directory. An absolute setting wins, because Path.Combine returns the second path
            // when it is rooted.
            var folder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["LogRotationFolder"] ?? "logs");
            var settings = new UnitOfWork().Repository<LogRotation>().ToList();
            // Having no settings or no folder is not an error: the reply is 200 and no file is
            // touched.
            if (settings.Count == 0 || !System.IO.Directory.Exists(folder))
            {
                return Result(new StatusDto(), HttpStatusCode.OK, "nothing to rotate");
            }
            var rotated = 0;
            foreach (var setting in settings)
            {
                // The folder is re-listed for each setting, newest first, so files already deleted
                // or compressed by an earlier setting are not seen again. The .gz files end in .gz
                // and so never match *.log.
                var files = new System.IO.DirectoryInfo(folder).GetFiles("*.log").OrderByDescending(f => f.LastWriteTime).ToList();
                var condition = (setting.ConditionType ?? "").ToLowerInvariant();
                // The condition is matched by substring after lowercasing, and 'size' is tested
                // before 'count'; any other value, null included, falls to the age rule. Size:
                // SizeLimit 10 gives 10*1024*1024 = 10,485,760 bytes, computed as a long. Count:
                // with 5 files and FileCountLimit 2, Skip(2) picks the 3 oldest, and a negative
                // limit is clamped to 0, which picks every file. Days: DaysLimit 7 picks files
                // last written more than 7 days before now.
                var picked = condition.Contains("size") ? files.Where(f => f.Length > setting.SizeLimit * 1024L * 1024L)
                    : condition.Contains("count") ? files.Skip(Math.Max(setting.FileCountLimit, 0))
                    : files.Where(f => f.LastWriteTime < DateTime.Now.AddDays(-setting.DaysLimit));
                foreach (var file in picked.ToList())
                {
                    // Any action other than Delete, null included, compresses. The copy goes to
                    // name.log.yyyyMMddHHmmss.gz beside the source, and both streams are closed
                    // before the source is deleted below.
                    if (!(setting.ActionType ?? "").Equals("Delete", StringComparison.OrdinalIgnoreCase))
                    {
                        using (var source = file.OpenRead())
                        using (var target = new System.IO.Compression.GZipStream(System.IO.File.Create(file.FullName + "." + DateTime.Now.ToString("yyyyMMddHHmmss") + ".gz"), System.IO.Compression.CompressionMode.Compress))
                        {
                            source.CopyTo(target);
                        }
                    }
                    // The original is removed under either action, and each file counts once
                    // toward the number in the reply.
                    file.Delete();
                    rotated++;
                }
            }
            return Result(new StatusDto(), HttpStatusCode.OK, rotated + " log file(s) rotated");
        }

        private static void Copy(LogRotationDto input, LogRotation setting)
        {
            setting.ConditionType = input.ConditionType;
            setting.ActionType = input.ActionType;
            setting.SizeLimit = input.SizeLimit;
            setting.DaysLimit = input.DaysLimit;
            setting.FileCountLimit = input.FileCountLimit;
            setting.Platform = input.Platform;
            setting.PlatformName = input.PlatformName;
        }

        private static LogRotationDto ToDto(LogRotation setting)
        {
            return Result(new LogRotationDto
            {
                LogRotationId = setting.LogRotationId,
                ConditionType = setting.ConditionType,
                ActionType = setting.ActionType,
                SizeLimit = setting.SizeLimit,
                DaysLimit = setting.DaysLimit,
                FileCountLimit = setting.FileCountLimit,
                Platform = setting.Platform,
                PlatformName = setting.PlatformName
            }, HttpStatusCode.OK, null);
        }

        private static T Result<T>(T dto, HttpStatusCode code, string message) where T : StatusDto
        {
            // Code is the numeric status as text; for example, NotFound gives "404". Success is
            // true only for 200, so the 404, 409 and 501 replies all report failure.
            dto.Code = ((int)code).ToString();
            dto.Success = code == HttpStatusCode.OK;
            dto.Message = message;
            return dto;
        }
    }
}
