/*
 * Stores custom field definitions as CustomField rows and serves them in two shapes. The VM
 * methods read and write the repository directly. The DTO methods convert their input, call the
 * matching VM method and then re-read the saved row by the id that method reports. Copy moves the
 * five editable values from a VM onto an entity for both insert and update, and ToVM does the
 * reverse for reads. Owner and creator are set only on insert, so an update never changes who owns
 * a field.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.CustomField;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>Custom fields, one CustomField row each; the DTO members hand on to the VM ones.</summary>
    public class CustomFieldTransaction : TransactionBase, ICustomFieldTransaction
    {
        public CustomFieldTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Filters by CustomFieldId, UserId (the owner), IsBilling and IsGeneral when set; a page of Page/PageSize.</summary>
        public CustomFieldsListResult ListAllCustomFields(Dictionary<string, object> searchParams, out int totalCount)
        {
            // The query stays deferred while filters are stacked, so the count and the page below
            // each run as one database query with every chosen filter applied.
            var query = new UnitOfWork().Repository<CustomField>().AsQueryable();
            var id = searchParams.GetInt("CustomFieldId");
            var ownerId = searchParams.GetInt("UserId");
            // GetInt results of zero or less leave a filter off, so an id of 0 lists every field;
            // for example UserId 7 with no CustomFieldId gives every field owned by 7.
            if (id > 0)
            {
                query = query.Where(x => x.Id == id);
            }
            if (ownerId > 0)
            {
                query = query.Where(x => x.OwnerId == ownerId);
            }
            // Only the presence of the key matters: any value under IsBilling, even false, narrows
            // the list to rows whose IsBilling is true, and IsGeneral below works the same way.
            if (searchParams.ContainsKey("IsBilling"))
            {
                query = query.Where(x => x.IsBilling);
            }
            if (searchParams.ContainsKey("IsGeneral"))
            {
                query = query.Where(x => x.IsGeneral);
            }
            // The total is taken before paging, so 23 matches with a PageSize of 10 give 23 here
            // and at most 10 rows in the list.
            totalCount = query.Count();
            // Ordering by Id before Page keeps page boundaries stable, and ToList ends the
            // database query so ToVM runs in memory on that page only.
            return new CustomFieldsListResult { CustomFields = query.OrderBy(x => x.Id).Page(searchParams).ToList().Select(ToVM).ToList() };
        }

        public ResultMessage AddCustomField(CustomFieldVM input, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Owner and creator both come from the API user, not from the input; Copy then
                // fills only the editable values.
                var field = new CustomField { OwnerId = apiUserId, CreatedBy = apiUserId };
                Copy(input, field);
                new UnitOfWork().Repository<CustomField>().Add(field);
                scope.Complete();
                return new ResultMessage { Type = ResultType.Successful, RefrenceId = field.Id };
            }
        }

        public CustomFieldResult GetCustomFieldById(int customFieldId)
        {
            var field = new UnitOfWork().Repository<CustomField>().Get(customFieldId);
            return new CustomFieldResult { CustomField = field == null ? null : ToVM(field) };
        }

        public ResultMessage UpdateCustomField(CustomFieldVM input, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<CustomField>();
                var field = repository.Get(input.CustomFieldId);
                // A missing row returns NotExist with the requested id and leaves the scope
                // without Complete.
                if (field == null)
                {
                    return new ResultMessage { Type = ResultType.NotExist, Message = "notFound", RefrenceId = input.CustomFieldId };
                }
                // Copy overwrites only the editable values, and Id and OwnerId stay as loaded, so
                // apiUserId plays no part in an update.
                Copy(input, field);
                repository.Update(field);
                scope.Complete();
                return new ResultMessage { Type = ResultType.Successful, RefrenceId = field.Id };
            }
        }

        public ResultMessage DeleteCustomField(int customFieldId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<CustomField>();
                // The existence check lets a missing id come back as NotExist before Delete is
                // called.
                if (repository.Get(customFieldId) == null)
                {
                    return new ResultMessage { Type = ResultType.NotExist, RefrenceId = customFieldId };
                }
                repository.Delete(customFieldId, apiUserId);
                scope.Complete();
                return new ResultMessage { Type = ResultType.Successful, RefrenceId = customFieldId };
            }
        }

        public CustomFieldsDto ListAllCustomFields(CustomFieldSearchDto searchDto)
        {
            int totalCount;
            // The DTO's search properties are turned into the dictionary form the other overload
            // reads, so both list entry points share one set of filter rules.
            var result = ListAllCustomFields(DtoToQueryStringHelpers.MapSearchProps(searchDto), out totalCount);
            return new CustomFieldsDto { CustomFields = CustomFieldMapHelpers.MapToListCustomFieldsVM(result), TotalRecords = totalCount, Success = true };
        }

        public CustomFieldDto AddCustomField(CustomFieldDto input)
        {
            // The id reported by the VM add is looked up again, so the caller gets the stored
            // values mapped back through the DTO helper.
            return GetCustomFieldDetails(AddCustomField(new CustomFieldVM(input), input.OwnerId).RefrenceId);
        }

        public CustomFieldDto GetCustomFieldDetails(int customFieldId)
        {
            var field = GetCustomFieldById(customFieldId).CustomField;
            return field == null ? null : CustomFieldMapHelpers.MapToCustomFieldVM(field);
        }

        public CustomFieldDto UpdateCustomField(CustomFieldDto input)
        {
            // When the field is missing, RefrenceId still holds the requested id, the re-read
            // finds nothing and the method returns null.
            return GetCustomFieldDetails(UpdateCustomField(new CustomFieldVM(input), input.OwnerId).RefrenceId);
        }

        private static void Copy(CustomFieldVM input, CustomField field)
        {
            field.FieldName = input.FieldName;
            field.Optional = input.Optional;
            field.Tag = input.Tag;
            field.IsBilling = input.IsBilling;
            field.IsGeneral = input.IsGeneral;
        }

        private static CustomFieldVM ToVM(CustomField field)
        {
            return new CustomFieldVM
            {
                CustomFieldId = field.Id,
                OwnerId = field.OwnerId,
                FieldName = field.FieldName,
                Optional = field.Optional,
                Tag = field.Tag,
                IsBilling = field.IsBilling,
                IsGeneral = field.IsGeneral
            };
        }
    }
}
