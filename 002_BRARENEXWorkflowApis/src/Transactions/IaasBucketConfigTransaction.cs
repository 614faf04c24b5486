/*
 * Stores and reads the bucket configurations whose usage reports feed billing, and tracks the
 * report files taken from those buckets. A configuration is written only after Keep has made the
 * cloud agent read that bucket's usage with the stored keys (BucketUsage), so keys the agent
 * refuses leave no row behind. Each write method calls scope.Complete() only after every step
 * before it has succeeded. Report files go through three calls in order: UnzipBucketFile unpacks
 * an archive, AddUpdateIaasBucketFile records the file, and UpdateIaasBillingData parses the
 * unpacked data into billing lines through FileParser and flags the file as merged.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The buckets that cloud (Amazon) accounts deliver their usage reports to, one IaasBucketConfig
    /// row each, and the report files taken from them (IaasBucketFile rows).
    /// </summary>
    public class IaasBucketConfigTransaction : TransactionBase, IIaasBucketConfigTransaction
    {
        /// <summary>
        /// Message that goes with a NotFound status when no configuration or file matches.
        /// IaasTransaction tells results apart by the status code, not by this text.
        /// </summary>
        private const string NotFound = "notFound";

        /// <summary>
        /// Must be set before any save or update, because Keep passes it to BucketUsage to reach
        /// the cloud agent.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>
        /// Only UpdateIaasBillingData uses this, to read an unpacked report, so it must be set
        /// before that call.
        /// </summary>
        public IFileParserTransaction FileParser { get; set; }

        public IaasBucketConfigTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The account's usage report in the bucket, through the cloud agent; a refusal throws with its message.</summary>
        internal static List<CloudUsageRecordPDto> BucketUsage(IEndpointsTransaction endpoints, IaasBucketConfig config)
        {
            // Every check opens its own endpoint, and the endpoint is disposed whether the agent
            // call returns or throws.
            using (var cloud = endpoints.GetCloudVirtualizationEndpoint())
            {
                try
                {
                    return cloud.GetBucketUsage(new MicrosoftAzurePDto { ClientId = config.AccessKeyId, ClientSecret = config.SecretAccessKey, Region = config.Region }, config.BucketName);
                }
                catch (FaultException e)
                {
                    // Only the fault's message is kept. Changing the FaultException into an
                    // InvalidOperationException lets Keep catch the agent's refusal alone, while
                    // every other exception goes on to the caller.
                    throw new System.InvalidOperationException(e.Message);
                }
            }
        }

        /// <summary>
        /// SecretAccessKey is never copied into the outgoing DTO, so no read returns it. Success
        /// and Code are fixed here because a row was found.
        /// </summary>
        private static IaasBucketConfigDto ToDto(IaasBucketConfig row) => new IaasBucketConfigDto
        {
            BacketId = row.Id, OwnerId = row.OwnerId, BucketName = row.BucketName, AccessKeyId = row.AccessKeyId, Region = row.Region, Success = true, Code = "200"
        };

        /// <summary>Keeps the configuration once its account reads the bucket's report; the secret stays when none is sent.</summary>
        private StatusDto Keep(IaasBucketConfig row, IaasBucketConfigDto input)
        {
            // The row gets the new values before the check so that BucketUsage tests them. If the
            // check fails, nothing is written here and the caller does not complete its scope.
            row.BucketName = input.BucketName;
            row.AccessKeyId = input.AccessKeyId;
            row.Region = input.Region;
            // A null or empty secret keeps the stored one, so an update can leave it out. On a new
            // row it leaves SecretAccessKey unset, and the check then runs without a secret.
            if (!string.IsNullOrEmpty(input.SecretAccessKey))
                row.SecretAccessKey = input.SecretAccessKey;
            try
            {
                // The usage returned is thrown away; the call matters only for whether it
                // succeeds.
                BucketUsage(Endpoints, row);
            }
            catch (System.InvalidOperationException e)
            {
                // For example, a refusal becomes Code "400" with the agent's message, which
                // SaveIaasBucketConfig parses back into BadRequest.
                return Status(HttpStatusCode.BadRequest, e.Message);
            }
            var repository = new UnitOfWork().Repository<IaasBucketConfig>();
            // Id 0 marks a row that is not stored yet, which is always the case for
            // SaveIaasBucketConfig. AddUpdateIaasBucketConfig passes either a new row or a fetched
            // row that already has its id.
            if (row.Id == 0)
                repository.Add(row);
            else
                repository.Update(row);
            return Status(HttpStatusCode.OK, row.Id.ToString());
        }

        public IaasBucketConfigDto SaveIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A new row is always built, so any BacketId in the input is ignored and this
                // method only ever adds.
                var row = new IaasBucketConfig { OwnerId = iaasBucketConfig.OwnerId };
                var status = Keep(row, iaasBucketConfig);
                if (!status.Success)
                    return OrganizationDirectory.Fail(new IaasBucketConfigDto(), (HttpStatusCode)int.Parse(status.Code), status.Message);
                scope.Complete();
                // ToDto reads the row after Keep, so the DTO carries whatever id the add left on
                // the row.
                return ToDto(row);
            }
        }

        public IaasBucketConfigsDto GetAllIaasBucketConfigs(IaasBucketConfigSearchDto iaasBucketConfig)
        {
            var query = new UnitOfWork().Repository<IaasBucketConfig>().AsQueryable();
            // Both filters are optional and are combined with AND. A null search object, an id of
            // 0 or less, and an empty name each skip their filter, so with none of them set every
            // configuration is returned.
            if (iaasBucketConfig?.BacketId > 0)
                query = query.Where(x => x.Id == iaasBucketConfig.BacketId);
            if (!string.IsNullOrEmpty(iaasBucketConfig?.BucketName))
                query = query.Where(x => x.BucketName == iaasBucketConfig.BucketName);
            // TotalRecords counts the filtered rows before paging, so a page of 10 can report 37.
            // ToList runs the paged, id-ordered query before ToDto maps the rows in memory.
            return new IaasBucketConfigsDto
            {
                TotalRecords = query.Count(),
                IaasBucketConfigs = Page(query.OrderBy(x => x.Id), iaasBucketConfig).ToList().Select(ToDto).ToList(),
                Success = true
            };
        }

        public IaasBucketConfigDto GetIaasBucketConfigDetails(int bucketId)
        {
            var row = new UnitOfWork().Repository<IaasBucketConfig>().Get(bucketId);
            // Returns null instead of throwing when no row has that id.
            return row == null ? null : ToDto(row);
        }

        /// <summary>Removes the configuration with its usage lines and report files.</summary>
        public StatusDto DeleteIaasBucketConfig(int bucketId, int apiUserId)
        {
            // The billing lines, the files and the configuration are all removed in one scope,
            // with the rows that depend on the configuration going first.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // When the id is unknown the method answers NotFound before anything is deleted.
                if (uow.Repository<IaasBucketConfig>().Get(bucketId) == null)
                    return Status(HttpStatusCode.NotFound, NotFound);
                // Each of these is a set-based delete of every row for the bucket, run through
                // LinqToDB on the filtered query.
                uow.Repository<IaasBucketBilling>().Where(x => x.BacketId == bucketId).Delete();
                uow.Repository<IaasBucketFile>().Where(x => x.BacketId == bucketId).Delete();
                uow.Repository<IaasBucketConfig>().Delete(bucketId, apiUserId);
                scope.Complete();
                return Status(HttpStatusCode.OK, bucketId.ToString());
            }
        }

        /// <summary>Adds the configuration when it has no id, else changes it.</summary>
        public StatusDto AddUpdateIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // BacketId 0 means a new row owned by OwnerId. Any other id loads the stored row,
                // and the input's OwnerId is then never applied, so an update keeps the owner.
                var row = iaasBucketConfig.BacketId == 0 ? new IaasBucketConfig { OwnerId = iaasBucketConfig.OwnerId } : new UnitOfWork().Repository<IaasBucketConfig>().Get(iaasBucketConfig.BacketId);
                if (row == null)
                    return Status(HttpStatusCode.NotFound, NotFound);
                var status = Keep(row, iaasBucketConfig);
                // A refused check leaves the scope uncompleted, so the stored row stays as it was.
                if (status.Success)
                    scope.Complete();
                return status;
            }
        }

        public StatusDto UnzipBucketFile(IaasBucketFileConfigDto iaasBucket)
        {
            // A missing archive gives NotFound with the path in the message instead of throwing.
            if (!CheckFileExists(iaasBucket.FilePath))
                return Status(HttpStatusCode.NotFound, iaasBucket.FilePath + " does not exist");
            using (var archive = ZipFile.OpenRead(iaasBucket.FilePath))
            {
                // Entries with an empty Name are directories and are skipped. Each file is written
                // straight into DestinationPath under its bare name, so the archive's folders are
                // lost, files with the same name overwrite one another and existing files are
                // replaced because of the true flag. DestinationPath must already exist.
                foreach (var entry in archive.Entries.Where(x => x.Name.Length > 0))
                    entry.ExtractToFile(Path.Combine(iaasBucket.DestinationPath, entry.Name), true);
            }
            // On success the message is the destination folder.
            return Status(HttpStatusCode.OK, iaasBucket.DestinationPath);
        }

        /// <summary>
        /// File.Exists gives false for a null, empty or inaccessible path rather than throwing.
        /// </summary>
        public bool CheckFileExists(string filePath) => File.Exists(filePath);

        private static IaasBucketFileDto ToDto(IaasBucketFile row) =>
            new IaasBucketFileDto { IaasBucketFileId = row.Id, BacketId = row.BacketId, FileName = row.FileName, IsMerged = row.IsMerged, Success = true };

        public IaasBucketFilesDto GetAllIaasBucketFiles(IaasBucketFileSearchDto iaasBucketFile2SearchDto)
        {
            // Only files of the given bucket are returned, and there is no name filter; the count
            // is taken before paging.
            var query = new UnitOfWork().Repository<IaasBucketFile>().Where(x => x.BacketId == iaasBucketFile2SearchDto.BacketId);
            return new IaasBucketFilesDto { TotalRecords = query.Count(), IaasBucketFiles = Page(query.OrderBy(x => x.Id), iaasBucketFile2SearchDto).ToList().Select(ToDto).ToList(), Success = true };
        }

        public IaasBucketFileDto GetIaasBucketFileDetails(string fileName, int iaasbacketconfigId = 0)
        {
            // An iaasbacketconfigId of 0, the default, matches the file name in any bucket.
            var row = new UnitOfWork().Repository<IaasBucketFile>().FirstOrDefault(x => x.FileName == fileName && (iaasbacketconfigId == 0 || x.BacketId == iaasbacketconfigId));
            return row == null ? null : ToDto(row);
        }

        public IaasBucketFileDto AddUpdateIaasBucketFile(IaasBucketFileDto iaaSBucketFile2Dto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The whole row, id included, is built from the DTO and handed to AddOrUpdate, so
                // every field comes from the input and none is kept from a stored row.
                var row = new IaasBucketFile { Id = iaaSBucketFile2Dto.IaasBucketFileId, BacketId = iaaSBucketFile2Dto.BacketId, FileName = iaaSBucketFile2Dto.FileName, IsMerged = iaaSBucketFile2Dto.IsMerged };
                new UnitOfWork().Repository<IaasBucketFile>().AddOrUpdate(row);
                scope.Complete();
                return ToDto(row);
            }
        }

        /// <summary>Puts the lines of the unpacked report file into the bucket's billing and marks the file merged.</summary>
        public StatusDto UpdateIaasBillingData(IaasBucketFileMergeDto mergeDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The file must already be recorded under this bucket and name; otherwise nothing
                // is parsed.
                var file = new UnitOfWork().Repository<IaasBucketFile>().FirstOrDefault(x => x.BacketId == mergeDto.BacketId && x.FileName == mergeDto.FileName);
                if (file == null)
                    return Status(HttpStatusCode.NotFound, NotFound);
                // The billing lines are read from SourceDirectory, the unpacked report, not from
                // FileName. Record gets the bucket id and the full parsed list.
                IaasBucketBillingTransaction.Record(mergeDto.BacketId, FileParser.GetFileData(mergeDto.SourceDirectory).ToList());
                // The file is flagged as merged only after Record returns. An exception from
                // parsing or recording skips Complete, so the flag and the billing lines go
                // together.
                file.IsMerged = true;
                new UnitOfWork().Repository<IaasBucketFile>().Update(file);
                scope.Complete();
                return Status(HttpStatusCode.OK, mergeDto.FileName);
            }
        }
    }
}
