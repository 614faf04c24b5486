using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The distribution lists (static and dynamic) of the Exchange organizations: their
    /// ExchangeDistributionList rows, and the list of a row on its organization's Exchange server.
    /// </summary>
    public static class ExchangeLists
    {
        /// <summary>The addresses of a text list (separated by ';', '|' or ','), each once.</summary>
        public static List<string> Split(string addresses) =>
            (addresses ?? "").Split(new[] { ';', '|', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0)
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();

        /// <summary>The addresses of recipients given as text (SenderList) or one by one.</summary>
        public static List<string> Addresses(ExchangeRecipientListDto recipients) =>
            Split(recipients?.SenderList).Union((recipients?.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress).Where(x => !string.IsNullOrEmpty(x)), StringComparer.OrdinalIgnoreCase).ToList();

        public static ExchangeRecipientListPDto ToPDto(ExchangeRecipientListDto recipients) => new ExchangeRecipientListPDto { EmailAddresses = Addresses(recipients) };

        public static ExchangeRecipientListDto Recipients(int listId, List<string> addresses) => addresses == null ? null : Ok(new ExchangeRecipientListDto
        {
            RecipientId = listId, SenderList = string.Join(";", addresses), ExchangeRecipients = addresses.Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList()
        });

        /// <summary>The list's row; 404 when there is none.</summary>
        public static ExchangeDistributionList Row(int listId) =>
            new UnitOfWork().Repository<ExchangeDistributionList>().FirstOrDefault(x => x.Id == listId)
            ?? throw new HttpResponseException(HttpStatusCode.NotFound);

        public static ExchangeDistributionList Save(ExchangeDistributionList row)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ExchangeDistributionList>();
                if (row.Id == 0) rows.Add(row); else rows.Update(row);
                scope.Complete();
            }
            return row;
        }

        public static void Delete(int listId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ExchangeDistributionList>();
                rows.Delete(rows.FirstOrDefault(x => x.Id == listId));
                scope.Complete();
            }
        }

        public static ExchangeGroupSettingPDto Group(ExchangeDistributionList row, Organization org, string address = null) =>
            new ExchangeGroupSettingPDto { OrganizationName = org?.SystemName, GroupName = row.Email, DisplayName = row.DisplayName, EmailAddress = address };

        /// <summary>Reads from the list's Exchange server; null when it cannot be read.</summary>
        public static T Read<T>(IEndpointsTransaction endpoints, ExchangeDistributionList row, Func<IExchangeServerEndpoint, ExchangeGroupSettingPDto, T> read) where T : class
        {
            var org = Find(row.OrganizationId);
            return OrganizationExchange.Read(endpoints, org, exchange => read(exchange, Group(row, org)));
        }

        /// <summary>Runs the change on the list's Exchange server.</summary>
        public static StatusDto Run(IEndpointsTransaction endpoints, int listId, Func<IExchangeServerEndpoint, ExchangeGroupSettingPDto, StatusPDto> change)
        {
            var row = Row(listId);
            return OrganizationExchange.Run(endpoints, row.OrganizationId, new StatusDto(), (exchange, org) => change(exchange, Group(row, org)));
        }

        /// <summary>Runs the change with the address set on the list's settings.</summary>
        public static StatusDto RunOn(IEndpointsTransaction endpoints, int listId, string address, Func<IExchangeServerEndpoint, ExchangeGroupSettingPDto, StatusPDto> change) =>
            Run(endpoints, listId, (exchange, group) => { group.EmailAddress = address; return change(exchange, group); });

        public static RecipientEmailAddressesDto EmailAddresses(EmailAddressListPDto addresses) =>
            addresses == null ? null : Ok(new RecipientEmailAddressesDto { PrimaryEmailAddress = addresses.PrimaryEmailAddress, EmailAddresses = addresses.EmailAddresses });

        /// <summary>The values of the properties a type declares, as text by name (an unset one empty).</summary>
        public static Dictionary<string, string> Values(object dto, Type declaring) =>
            declaring.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && (p.PropertyType == typeof(string) || p.PropertyType.IsPrimitive))
                .ToDictionary(p => p.Name, p => Convert.ToString(p.GetValue(dto), System.Globalization.CultureInfo.InvariantCulture) ?? "");

        /// <summary>Sets the properties named in the values on the dto (an empty value leaves a property as it is).</summary>
        public static T Apply<T>(Dictionary<string, string> values, T dto)
        {
            foreach (var value in values ?? new Dictionary<string, string>())
            {
                var property = typeof(T).GetProperty(value.Key);
                if (property != null && property.CanWrite && !string.IsNullOrEmpty(value.Value))
                {
                    property.SetValue(dto, Convert.ChangeType(value.Value, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return dto;
        }
    }
}
