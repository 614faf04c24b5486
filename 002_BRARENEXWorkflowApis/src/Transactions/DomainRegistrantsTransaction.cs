/*
 * Manages registrar accounts ("registrants"), their per-variable settings, per-user privacy prices
 * and the contacts created at their registrars. Database access goes through the static Read and
 * Write helpers, which each run one delegate in its own UnitOfWorkScope and complete it, so a
 * method that calls several of them commits in separate steps. Contact operations go through
 * WithRegistrar, which picks an active registrant by name and builds its registrar with
 * RegistrarOf: appSettings values are overridden by the registrant's configuration rows, and the
 * factory chooses the class by the registrant's name. For contact changes the registrar is called
 * first, and the local RegDomainContacts table is written only after it reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.DomainRegistrants;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Helper.DomainRegistration;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using AddDomainRegistrationsDto = BRARENEX.Workflow.Apis.Models.DomainRegistrations.AddDomainRegistrationsDto;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Registrar accounts (registrants) over the DomainRegistrants table, their settings
    /// (DomainRegistrantConfiguration: one row a VariableName, named as DomainRegistrationSettingsDto's
    /// properties), privacy prices, and the contacts made at their registrar (kept in RegDomainContacts).
    /// A registrant's name names its registrar (DomainRegistrationFactory).
    /// </summary>
    public class DomainRegistrantsTransaction : TransactionBase, IDomainRegistrantsTransaction
    {
        /// <summary>
        /// The permission name that IsCallerAuthorized checks through CheckUserPermissions.
        /// </summary>
        public const string PermissionName = "DomainRegistrants";

        public DomainRegistrantsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Registrants

        public DomainRegistrantsDto GetAllDomainRegistrants(DomainRegistrantSearchDto searchDto)
        {
            searchDto = searchDto ?? new DomainRegistrantSearchDto();
            return Read(uow =>
            {
                // Inactive registrants are left out unless IncludeInactive is set. The DomainName
                // filter matches the registrant's Name exactly.
                var query = uow.Repository<DomainRegistrants>().Where(x => searchDto.IncludeInactive || x.IsActive);
                if (!string.IsNullOrEmpty(searchDto.DomainName))
                {
                    query = query.Where(x => x.Name == searchDto.DomainName);
                }
                // Paging runs in Id order. TotalRecords counts the whole filtered query, not just
                // the page, and Page and PageSize are echoed back as received.
                var page = Page(query.OrderBy(x => x.Id), searchDto).ToList();
                var result = new DomainRegistrantsDto { TotalRecords = query.Count(), Page = searchDto.Page, PageSize = searchDto.PageSize };
                // The list is built without registrations or contacts; only the single-registrant
                // lookup loads those.
                result.Results.AddRange(page.Select(x => ToDto(uow, x, false)));
                return result;
            });
        }

        public DomainRegistrantsDto GetDomainRegistrants(DomainRegistrantSearchDto searchDto)
        {
            return GetAllDomainRegistrants(searchDto);
        }

        public DomainRegistrantDto GetDomainRegistrant(int registrantId)
        {
            return Read(uow =>
            {
                // Loads the full view with registered domains and contacts; returns null when no
                // row has the id.
                var registrant = uow.Repository<DomainRegistrants>().Get(registrantId);
                return registrant == null ? null : ToDto(uow, registrant, true);
            });
        }

        public DomainRegistrantDto GetDomainRegistrant(string registrantName, string domainName, int registrantId, int apiUserId)
        {
            // A positive id takes precedence over the names.
            if (registrantId > 0)
            {
                return GetDomainRegistrant(registrantId);
            }
            // registrantName is used when it is not null, otherwise domainName; an empty string is
            // not replaced. No match yields id 0 and a null result.
            var id = Read(uow => uow.Repository<DomainRegistrants>().Where(x => x.Name == (registrantName ?? domainName)).Select(x => x.Id).FirstOrDefault());
            return id > 0 ? GetDomainRegistrant(id) : null;
        }

        public DomainRegistrantDto GetDomainRegistrantById(int registrantId)
        {
            return GetDomainRegistrant(registrantId);
        }

        /// <summary>The user's own active registrant, else the first active one.</summary>
        public DomainRegistrantDto GetDomainRegistrantByName(ApiUserContext user)
        {
            var id = Read(uow =>
            {
                var active = uow.Repository<DomainRegistrants>().Where(x => x.IsActive).OrderBy(x => x.Id);
                // FirstOrDefault yields 0 when the user owns no active registrant, which fails the
                // own > 0 test and falls back to the lowest active id. Example: if the user owns 7
                // and the lowest active id is 3, the result is 7; if the user owns none, it is 3;
                // with no active rows it is 0 and the method returns null.
                return active.Where(x => x.UserId == user.UserId).Select(x => x.Id).FirstOrDefault() is int own && own > 0 ? own : active.Select(x => x.Id).FirstOrDefault();
            });
            return id > 0 ? GetDomainRegistrant(id) : null;
        }

        public Tuple<Enums.AddDomainRegistrantResultStatus, string, List<DomainRegistrantDto>> AddDomainRegistrant(AddDomainRegistrationsDto input, ApiUserContext user)
        {
            // Only the first entry of Domains is used as the registrant name.
            var name = input.Domains?.FirstOrDefault();
            if (string.IsNullOrEmpty(name))
            {
                return Tuple.Create(Enums.AddDomainRegistrantResultStatus.BadRequest, "No domain given.", new List<DomainRegistrantDto>());
            }
            var id = Write(uow =>
            {
                // Returning 0 from the write marks a duplicate name, which becomes the Conflict
                // result below; nothing is added in that case.
                if (uow.Repository<DomainRegistrants>().Any(x => x.Name == name))
                {
                    return 0;
                }
                // The registrant is inactive only when StatusId equals the Frozen status. The user
                // becomes both owner and creator, and the creation date is in UTC.
                return uow.Repository<DomainRegistrants>().Add(new DomainRegistrants
                {
                    Name = name,
                    IsActive = input.StatusId != (int)Enums.DomainRegistrationStatuses.Frozen,
                    UserId = user.UserId,
                    CreatedBy = user.UserId,
                    CreatedDate = DateTime.UtcNow
                }).Id;
            });
            // The new registrant is read back in a separate scope after the write has completed,
            // so the result holds the full view.
            return id == 0
                ? Tuple.Create(Enums.AddDomainRegistrantResultStatus.Conflict, name + " already exists.", new List<DomainRegistrantDto>())
                : Tuple.Create(Enums.AddDomainRegistrantResultStatus.Success, "", new List<DomainRegistrantDto> { GetDomainRegistrant(id) });
        }

        public StatusDto ActivateDeActivateRegistrant(DomainRegistrantEnableDisableDto inputDto)
        {
            // Activated chooses the state, and the registrant id comes from DomainRegId.
            return SetActive(inputDto.DomainRegId, inputDto.Activated);
        }

        public StatusDto DisableDomainRegistrant(int registrantId)
        {
            return SetActive(registrantId, false);
        }

        public DomainRegistrantDependenciesDto CheckDependencies(int registrantId)
        {
            // Success is always true. The lists hold the names of the TLDs and registered domains
            // that point at the registrant, which HasNoDependencies inspects.
            return Read(uow => new DomainRegistrantDependenciesDto
            {
                RegistrantId = registrantId,
                Success = true,
                Tlds = uow.Repository<DomainTLDs>().Where(x => x.DomainRegistrantId == registrantId).Select(x => x.TLDName).ToList(),
                RegisteredDomains = uow.Repository<RegisteredDomains>().Where(x => x.DomainRegistrantId == registrantId).Select(x => x.DomainName).ToList()
            });
        }

        public bool HasNoDependencies(DomainRegistrantDependenciesDto dependencies)
        {
            // Both lists must be empty; CheckDependencies always fills them.
            return dependencies.Tlds.Count == 0 && dependencies.RegisteredDomains.Count == 0;
        }

        public StatusDto DeleteRegistrant(int registrantId, int apiUserId)
        {
            return DeleteDomainRegistrant(registrantId);
        }

        /// <summary>Refused (409) while TLDs or registered domains use the registrant.</summary>
        public StatusDto DeleteDomainRegistrant(int registrantId)
        {
            // The dependency check and the delete run in separate scopes.
            var dependencies = CheckDependencies(registrantId);
            if (!HasNoDependencies(dependencies))
            {
                return Status(HttpStatusCode.Conflict, "The registrant still has TLDs or registered domains.");
            }
            return Write(uow =>
            {
                var registrant = uow.Repository<DomainRegistrants>().Get(registrantId);
                if (registrant == null)
                {
                    return Status(HttpStatusCode.NotFound, "registrant not found");
                }
                // The registrant's settings and privacy rows are removed before the registrant row
                // itself, all in one scope. ToList materializes each query before its rows are
                // deleted.
                foreach (var row in uow.Repository<DomainRegistrantConfiguration>().Where(x => x.DomainRegistrantId == registrantId).ToList())
                    uow.Repository<DomainRegistrantConfiguration>().Delete(row);
                foreach (var row in uow.Repository<DomainRegistrantPrivacy>().Where(x => x.DomainRegistrantId == registrantId).ToList())
                    uow.Repository<DomainRegistrantPrivacy>().Delete(row);
                uow.Repository<DomainRegistrants>().Delete(registrant);
                return Status(HttpStatusCode.OK, null);
            });
        }

        public bool IsUseHostSettings(int userId, int domainRegId)
        {
            // A missing registrant gives null, which is not true, so the result is false.
            return Read(uow => uow.Repository<DomainRegistrants>().Get(domainRegId)?.UseHostSettings == true);
        }

        public bool IsCallerAuthorized(HttpRequestMessage request, IUserPermissionsTransaction userPermissionsTransaction, int apiUserId)
        {
            // Both conditions must hold; the permission lookup runs only when the request
            // validator did not answer Forbidden.
            return RequestValidator.ValidateRequest(request) != HttpStatusCode.Forbidden
                && userPermissionsTransaction.CheckUserPermissions(apiUserId, PermissionName).HasPermission;
        }

        #endregion

        #region Configuration and privacy

        public DomainRegistrantConfigurationsDto GetDomainRegistrantConfiguration(DomainRegistrantSearchDto searchDto, bool ishost)
        {
            // Looks up the registrant by exact name. When none matches, the id is 0 and is passed
            // on as is.
            var id = Read(uow => uow.Repository<DomainRegistrants>().Where(x => x.Name == searchDto.DomainName).Select(x => x.Id).FirstOrDefault());
            return GetDomainRegistrantConfiguration(id, searchDto);
        }

        /// <summary>The settings of a registrant; the values of passwords are not shown.</summary>
        public DomainRegistrantConfigurationsDto GetDomainRegistrantConfiguration(int registrantId, DomainRegistrantSearchDto searchDto)
        {
            return Read(uow =>
            {
                var registrant = uow.Repository<DomainRegistrants>().Get(registrantId);
                if (registrant == null)
                {
                    // The not-found result leaves Success unset and reports Code "404" as text.
                    return new DomainRegistrantConfigurationsDto { RegistrantId = registrantId, Code = "404", Message = "registrant not found" };
                }
                // Rows are listed in Id order and materialized before mapping, so masking runs in
                // memory. Any VariableName containing "Password" in any letter case, such as
                // "ApiPassword" or "password", shows "********" instead of its value.
                return new DomainRegistrantConfigurationsDto
                {
                    RegistrantId = registrantId,
                    RegistrantName = registrant.Name,
                    Success = true,
                    Configurations = uow.Repository<DomainRegistrantConfiguration>().Where(x => x.DomainRegistrantId == registrantId).OrderBy(x => x.Id).ToList()
                        .Select(x => new DomainRegistrantConfigurationDto
                        {
                            Id = x.Id,
                            RegistrantId = registrantId,
                            RegistrantName = registrant.Name,
                            UserId = x.UserId,
                            VariableName = x.VariableName,
                            Value = x.VariableName.IndexOf("Password", StringComparison.OrdinalIgnoreCase) >= 0 ? "********" : x.Value
                        }).ToList()
                };
            });
        }

        public DomainRegistrantConfigurationDto AddDomainRegistrantConfiguration(DomainRegistrantConfigurationDto inputDto)
        {
            return AddConfiguration(inputDto);
        }

        /// <summary>
        /// Sets one setting of a registrant; with RegistrantId 0 the registrant named RegistrantName
        /// is taken, or added when there is none.
        /// </summary>
        public DomainRegistrantConfigurationDto AddConfiguration(DomainRegistrantConfigurationDto input)
        {
            return Write(uow =>
            {
                var registrants = uow.Repository<DomainRegistrants>();
                // A positive RegistrantId selects by id; otherwise the registrant is looked up by
                // exact RegistrantName.
                var registrant = input.RegistrantId > 0 ? registrants.Get(input.RegistrantId) : registrants.FirstOrDefault(x => x.Name == input.RegistrantName);
                // A registrant is created only when no id was given and the name is not blank, and
                // the stored name is trimmed. An id that does not exist creates nothing and leads
                // to 404.
                if (registrant == null && input.RegistrantId == 0 && !string.IsNullOrWhiteSpace(input.RegistrantName))
                {
                    registrant = registrants.Add(new DomainRegistrants
                    {
                        Name = input.RegistrantName.Trim(),
                        IsActive = true,
                        UserId = input.UserId > 0 ? input.UserId : input.ApiUserId,
                        CreatedBy = input.ApiUserId,
                        CreatedDate = DateTime.UtcNow
                    });
                }
                if (registrant == null)
                {
                    input.Code = "404";
                    input.Message = "registrant not found";
                    return input;
                }
                var rows = uow.Repository<DomainRegistrantConfiguration>();
                // There is one row per registrant and VariableName: an existing row only has its
                // Value replaced, and a new row records ApiUserId as its user.
                var row = rows.FirstOrDefault(x => x.DomainRegistrantId == registrant.Id && x.VariableName == input.VariableName);
                if (row == null)
                {
                    row = rows.Add(new DomainRegistrantConfiguration { DomainRegistrantId = registrant.Id, UserId = input.ApiUserId, VariableName = input.VariableName, Value = input.Value });
                }
                else
                {
                    row.Value = input.Value;
                    rows.Update(row);
                }
                // The input object itself is returned with the resolved ids and name filled in; no
                // new DTO is made.
                input.Id = row.Id;
                input.RegistrantId = registrant.Id;
                input.RegistrantName = registrant.Name;
                input.Success = true;
                input.Code = "200";
                return input;
            });
        }

        public DomainRegistrantPrivacyDto SetDomainPrivacy(DomainRegistrantPrivacyDto privacyDto)
        {
            return SetPrivacy(privacyDto);
        }

        public DomainRegistrantPrivacyDto SetPrivacy(DomainRegistrantPrivacyDto input)
        {
            return Write(uow =>
            {
                // The registrant must exist; otherwise no privacy row is written.
                if (uow.Repository<DomainRegistrants>().Get(input.DomainRegId) == null)
                {
                    input.Code = "404";
                    input.Message = "registrant not found";
                    return input;
                }
                var rows = uow.Repository<DomainRegistrantPrivacy>();
                // There is one row per registrant and user. An existing row is reused, otherwise a
                // new one is added; in both cases the prices are then set and Update is called on
                // it.
                var row = rows.FirstOrDefault(x => x.DomainRegistrantId == input.DomainRegId && x.UserId == input.UserId)
                    ?? rows.Add(new DomainRegistrantPrivacy { DomainRegistrantId = input.DomainRegId, UserId = input.UserId });
                row.RegistrationPrice = input.RegistrationPrice;
                row.RenewalPrice = input.RenewalPrice;
                rows.Update(row);
                input.RegistrantPrivacyId = row.Id;
                input.Success = true;
                input.Code = "200";
                return input;
            });
        }

        public DomainRegistrantPrivacyDto GetDomainPrivacySettings(DomainRegistrantPrivacySearchDto searchDto)
        {
            return GetDomainRegistrantPrivacy(searchDto.DomainRegId, searchDto);
        }

        public DomainRegistrantPrivacyDto GetDomainRegistrantPrivacy(int registrantId, DomainRegistrantPrivacySearchDto searchDto)
        {
            return Read(uow =>
            {
                // Matched by registrant and by the search's UserId. When no row matches, the
                // result has Code "404" with the ids echoed back.
                var row = uow.Repository<DomainRegistrantPrivacy>().FirstOrDefault(x => x.DomainRegistrantId == registrantId && x.UserId == searchDto.UserId);
                return row == null
                    ? new DomainRegistrantPrivacyDto { DomainRegId = registrantId, UserId = searchDto.UserId, Code = "404", Message = "no privacy settings" }
                    : new DomainRegistrantPrivacyDto
                    {
                        RegistrantPrivacyId = row.Id, DomainRegId = registrantId, UserId = row.UserId,
                        RegistrationPrice = row.RegistrationPrice, RenewalPrice = row.RenewalPrice, Success = true, Code = "200"
                    };
            });
        }

        #endregion

        #region Contacts

        public ProcessResultDto CreateContact(string registrantName, DomainContactDto input)
        {
            return WithRegistrar(registrantName, (registrant, registrar) =>
            {
                // The handle is Handle, else ContactId, else "C" followed by the first 12 hex
                // digits of a new GUID, 13 characters in all.
                var handle = input.Handle ?? input.ContactId ?? "C" + Guid.NewGuid().ToString("N").Substring(0, 12);
                // The registrar receives the handle by reference and may replace it; the handle
                // stored locally and returned is the value after the call. A null status counts as
                // failure.
                var status = registrar.CreateContact(input, ref handle);
                if (status?.Success != true)
                {
                    return Failed(status?.Message ?? "The registrar cannot create contacts.");
                }
                // The local row is written only after the registrar has succeeded. It belongs to
                // the registrant and is attributed to ApisContext.UserId.
                Write(uow => uow.Repository<RegDomainContacts>().Add(Copy(input, new RegDomainContacts { DomainRegistrantId = registrant.Id, Handle = handle, UserId = ApisContext.UserId, CreatedBy = ApisContext.UserId })));
                return new ProcessResultDto { IsSucceed = true, Result = handle };
            });
        }

        public ProcessResultDto UpdateContact(string registrantName, DomainContactDto input)
        {
            return WithRegistrar(registrantName, (registrant, registrar) =>
            {
                // No handle is generated here; when both Handle and ContactId are null, the
                // registrar is called with null.
                var handle = input.Handle ?? input.ContactId;
                var status = registrar.UpdateContact(input, ref handle);
                if (status?.Success != true)
                {
                    return Failed(status?.Message ?? "The registrar cannot change contacts.");
                }
                Write(uow =>
                {
                    // The local row is found by registrant and by the handle as it stands after
                    // the registrar call. When no row exists, the change is made only at the
                    // registrar and the method still succeeds.
                    var row = uow.Repository<RegDomainContacts>().FirstOrDefault(x => x.DomainRegistrantId == registrant.Id && x.Handle == handle);
                    if (row != null)
                    {
                        uow.Repository<RegDomainContacts>().Update(Copy(input, row));
                    }
                    return row;
                });
                return new ProcessResultDto { IsSucceed = true, Result = handle };
            });
        }

        /// <summary>The handles of the contacts made at the registrant (EPP has no contact list of its own).</summary>
        public ProcessResultDto GetAllContacts(string registrantName, DomainContactSearchDto input)
        {
            // Passing no registrar makes Contacts skip the detail lookups, so only the stored
            // handles are returned.
            return WithRegistrar(registrantName, (registrant, registrar) => new ProcessResultDto { IsSucceed = true, Result = Contacts(registrant, input, null) });
        }

        public ProcessResultDto GetAllContactsWithDetails(string registrantName, DomainContactSearchDto input)
        {
            // Passing the registrar makes Contacts fetch details for every handle on the page, one
            // registrar call per handle.
            return WithRegistrar(registrantName, (registrant, registrar) => new ProcessResultDto { IsSucceed = true, Result = Contacts(registrant, input, registrar) });
        }

        public ProcessResultDto GetContactsDetails(string registrantName, string handle)
        {
            return WithRegistrar(registrantName, (registrant, registrar) =>
            {
                // The details come from the registrar, not from the local table.
                var contact = registrar.GetContactDetails(handle);
                return contact == null ? Failed("contact not found: " + handle) : new ProcessResultDto { IsSucceed = true, Result = contact };
            });
        }

        public ProcessResultDto DeleteContact(string registrantName, string handle)
        {
            return WithRegistrar(registrantName, (registrant, registrar) =>
            {
                // The registrar delete must succeed first; after that, every local row with this
                // handle under the registrant is removed.
                var status = registrar.DeleteContact(handle);
                if (status?.Success != true)
                {
                    return Failed(status?.Message ?? "The registrar cannot delete contacts.");
                }
                Write(uow =>
                {
                    foreach (var row in uow.Repository<RegDomainContacts>().Where(x => x.DomainRegistrantId == registrant.Id && x.Handle == handle).ToList())
                        uow.Repository<RegDomainContacts>().Delete(row);
                    return 0;
                });
                return new ProcessResultDto { IsSucceed = true, Result = handle };
            });
        }

        public ProcessResultDto CopyContact(string registrantName, CopyContactDto input)
        {
            // The source contact is read from the registrar; a failure is returned unchanged.
            var details = GetContactsDetails(registrantName, input.Handle);
            if (!details.IsSucceed)
            {
                return details;
            }
            // The fetched contact object is reused with both Handle and ContactId set to
            // NewHandle, so CreateContact takes that handle instead of generating one.
            var contact = (DomainContactDto)details.Result;
            contact.Handle = contact.ContactId = input.NewHandle;
            return CreateContact(registrantName, contact);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The registrar of a registrant: the factory's class for its name, built from its settings
        /// (the appSettings of the same names, then its own).
        /// </summary>
        public static DomainRegistrationBase RegistrarOf(DomainRegistrants registrant, IErrorLogTransaction logger)
        {
            var settings = new DomainRegistrationSettingsDto();
            // Every public property of DomainRegistrationSettingsDto gets an entry, first filled
            // from the appSettings key of the same name and null when that key is absent.
            var values = typeof(DomainRegistrationSettingsDto).GetProperties().ToDictionary(p => p.Name, p => System.Configuration.ConfigurationManager.AppSettings[p.Name]);
            using (var scope = new UnitOfWorkScope())
            {
                foreach (var row in new UnitOfWork().Repository<DomainRegistrantConfiguration>().Where(x => x.DomainRegistrantId == registrant.Id).ToList())
                {
                    // A configuration row overrides an entry only when its VariableName matches a
                    // property name and its value is non-empty; other rows are ignored.
                    if (values.ContainsKey(row.VariableName ?? "") && !string.IsNullOrEmpty(row.Value))
                    {
                        values[row.VariableName] = row.Value;
                    }
                }
                scope.Complete();
            }
            // Only non-empty values are set, converted to the property's type; properties without
            // a value keep their defaults. "443" becomes 443 for an int property and "true"
            // becomes true for a bool. Text that cannot be converted, such as "abc" for an int,
            // makes Convert.ChangeType throw.
            foreach (var value in values.Where(x => !string.IsNullOrEmpty(x.Value)))
            {
                var property = typeof(DomainRegistrationSettingsDto).GetProperty(value.Key);
                property.SetValue(settings, Convert.ChangeType(value.Value, property.PropertyType));
            }
            // The registrant's name picks the registrar class; WithRegistrar treats a null result
            // as unsupported.
            return DomainRegistrationFactory.Create(registrant.Name, settings, logger);
        }

        private ProcessResultDto WithRegistrar(string registrantName, Func<DomainRegistrants, DomainRegistrationBase, ProcessResultDto> work)
        {
            // Only an active registrant with exactly this name is used. The lookup runs in its own
            // scope before the registrar is built.
            var registrant = Read(uow => uow.Repository<DomainRegistrants>().FirstOrDefault(x => x.Name == registrantName && x.IsActive));
            if (registrant == null)
            {
                return Failed("No active registrant named " + registrantName + ".");
            }
            var registrar = RegistrarOf(registrant, _logger);
            // work runs outside any scope opened here and writes through Write on its own.
            return registrar == null ? Failed("The registrar of " + registrantName + " is not supported here.") : work(registrant, registrar);
        }

        private ContactsDto Contacts(DomainRegistrants registrant, DomainContactSearchDto input, DomainRegistrationBase registrar)
        {
            // Handles come from the local table in Id order and are paged with the given search,
            // or with a default search when none is given.
            var handles = Read(uow => Page(uow.Repository<RegDomainContacts>().Where(x => x.DomainRegistrantId == registrant.Id).OrderBy(x => x.Id), input ?? new DomainContactSearchDto())
                .Select(x => x.Handle).ToList());
            // Contacts whose details the registrar does not return are dropped, so
            // ContactsWithDetails can be shorter than Contacts. TotalRecords counts all stored
            // contacts of the registrant in a separate read.
            return new ContactsDto
            {
                Success = true,
                Contacts = handles,
                ContactsWithDetails = registrar == null ? null : handles.Select(registrar.GetContactDetails).Where(x => x != null).ToList(),
                TotalRecords = Read(uow => uow.Repository<RegDomainContacts>().Count(x => x.DomainRegistrantId == registrant.Id))
            };
        }

        private static RegDomainContacts Copy(DomainContactDto input, RegDomainContacts row)
        {
            // Each field takes its first non-null source; for example FName, then Given, then
            // FullName. An empty string counts as a value and stops the fallback. The handle,
            // registrant id and user id are not touched.
            row.FirstName = input.FName ?? input.Given ?? input.FullName;
            row.LastName = input.LName ?? input.Family;
            row.Organization = input.Organization;
            row.Email = input.EmailAddress;
            row.Phone = input.Phone ?? input.Telephone;
            row.Address = input.Address1;
            row.City = input.City;
            row.PostCode = input.PostalCode ?? input.Zip;
            row.State = input.StateProvince ?? input.State;
            row.CountryCode = input.CountryAbbrevation ?? input.Country;
            return row;
        }

        private static DomainRegistrantDto ToDto(UnitOfWork uow, DomainRegistrants registrant, bool withRegistrations)
        {
            var dto = new DomainRegistrantDto
            {
                Id = registrant.Id,
                Name = registrant.Name,
                IsActive = registrant.IsActive,
                UseHostSettings = registrant.UseHostSettings,
                UserId = registrant.UserId,
                Success = true
            };
            if (withRegistrations)
            {
                // Registered domains are loaded in Id order and all of them are listed, without
                // paging.
                var domains = uow.Repository<RegisteredDomains>().Where(x => x.DomainRegistrantId == registrant.Id).OrderBy(x => x.Id).ToList();
                dto.TotalDomainRegistrations = domains.Count;
                dto.DomainRegistrations = new PagedResultDto<RegisteredDomainRowDto> { TotalRecords = domains.Count };
                dto.DomainRegistrations.Results.AddRange(domains.Select(x => new RegisteredDomainRowDto
                {
                    Id = x.Id, Domain = x.DomainName, RenewalDate = x.ExpirationDate, RegistrarLockedYN = x.IsLocked ? "Y" : "N"
                }));
                var first = domains.FirstOrDefault();
                var contacts = uow.Repository<RegDomainContacts>().Where(x => x.DomainRegistrantId == registrant.Id).ToList();
                // Builds the contact view from the stored row whose handle matches; returns null
                // when no row matches, which includes a null handle.
                RegistrantContactDto Contact(string handle) => contacts.Where(x => x.Handle == handle).Select(x => new RegistrantContactDto
                {
                    Id = x.Handle, Organization = x.Organization, FirstName = x.FirstName, LastName = x.LastName, Email = x.Email, Phone = x.Phone,
                    Address = x.Address, City = x.City, PostCode = x.PostCode, State = x.State, Country = new CountryDto { Code = x.CountryCode }
                }).FirstOrDefault();
                // The three contacts come from the first registered domain's contact ids, so a
                // registrant without domains gets none.
                dto.DomainRegistlrantPrimaryContact = Contact(first?.RegistrantContactId);
                dto.TechnicalContact = Contact(first?.TechContactId);
                dto.AdministratorContact = Contact(first?.AdminContactId);
            }
            return dto;
        }

        private StatusDto SetActive(int registrantId, bool active)
        {
            // Used by both activation paths; the lookup and the update share one scope.
            return Write(uow =>
            {
                var registrant = uow.Repository<DomainRegistrants>().Get(registrantId);
                if (registrant == null)
                {
                    return Status(HttpStatusCode.NotFound, "registrant not found");
                }
                registrant.IsActive = active;
                uow.Repository<DomainRegistrants>().Update(registrant);
                return Status(HttpStatusCode.OK, null);
            });
        }

        internal static ProcessResultDto Failed(string message)
        {
            // The message is carried in Exception, with IsSucceed false.
            return new ProcessResultDto { IsSucceed = false, Exception = message };
        }

        internal static StatusDto Status(HttpStatusCode code, string message)
        {
            // The numeric code is stored as text, and any code below 400 counts as success: 201
            // gives "201" and true, while 409 gives "409" and false.
            return new StatusDto { Code = ((int)code).ToString(), Success = (int)code < 400, Message = message };
        }

        internal static T Read<T>(Func<UnitOfWork, T> work)
        {
            // Reads go through Write, so each read also runs in its own scope that is then
            // completed.
            return Write(work);
        }

        internal static T Write<T>(Func<UnitOfWork, T> work)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The scope is completed only after work returns; an exception from work leaves it
                // uncompleted and propagates.
                var result = work(new UnitOfWork());
                scope.Complete();
                return result;
            }
        }

        internal static IQueryable<T> Page<T>(IQueryable<T> query, PaginationDto paging)
        {
            // Page is 1-based, and values below 1 act as 1; a PageSize of 0 or less returns the
            // whole query. Example: Page 3 with PageSize 20 skips 40 rows and takes 20.
            return paging.PageSize > 0 ? query.Skip(Math.Max(paging.Page - 1, 0) * paging.PageSize).Take(paging.PageSize) : query;
        }

        #endregion
    }
}
