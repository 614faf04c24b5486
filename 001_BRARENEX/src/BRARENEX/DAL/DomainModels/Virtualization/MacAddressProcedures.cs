using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.DomainModels.Virtualization
{
    /// <summary>
    /// The MAC-address procedures (Provision_sp_*) the first commit's MacAddressTransaction runs,
    /// over the MacAddress rows: parameters and result columns are matched to the caller's object by
    /// name.
    /// </summary>
    public abstract class MacAddressProcedure
    {
        protected static Repository<MacAddress> Rows => new UnitOfWork().Repository<MacAddress>();

        protected static T Value<T>(object input, string name) =>
            input?.GetType().GetProperty(name)?.GetValue(input) is T value ? value : default(T);

        /// <summary>The columns of the row written into the object's members of the same name.</summary>
        protected static T Result<T>(MacAddress row, T into)
        {
            foreach (var column in typeof(MacAddress).GetProperties())
            {
                var member = into.GetType().GetProperty(column.Name);
                if (member != null && member.CanWrite && member.PropertyType == column.PropertyType)
                    member.SetValue(into, column.GetValue(row));
            }
            return into;
        }
    }

    /// <summary>Adds the address given (no Id), else reads the row of the Id given (null when it is deleted or missing).</summary>
    public class Provision_sp_MacAddressTransaction : MacAddressProcedure
    {
        public T Execute<T>(T input) where T : new()
        {
            var id = Value<int>(input, "Id");
            if (id == 0)
            {
                var row = Rows.Add(new MacAddress
                {
                    MACAddress = Value<string>(input, "MACAddress"), ServerRoleId = Value<int>(input, "ServerRoleId"), ServerId = Value<int>(input, "ServerId"),
                    VirtualMachineId = Value<int>(input, "VirtualMachineId"), OrganizationId = Value<int?>(input, "OrganizationId")
                });
                return Result(row, input);
            }
            var found = Rows.FirstOrDefault(x => x.Id == id && !x.IsDeleted);
            return found == null ? default(T) : Result(found, new T());
        }
    }

    /// <summary>Marks the address of the Id given deleted, by DeletedByUserId.</summary>
    public class Provision_sp_DeleteMacAddressTransaction : MacAddressProcedure
    {
        public TResult Execute<TResult>(object input) where TResult : new()
        {
            var rows = Rows;
            var id = Value<int>(input, "Id");
            var row = rows.FirstOrDefault(x => x.Id == id);
            if (row != null)
            {
                row.IsDeleted = true;
                row.DeletedBy = Value<int?>(input, "DeletedByUserId") ?? 0;
                rows.Update(row);
            }
            return new TResult();
        }
    }

    /// <summary>The addresses that are not deleted, filtered by the XML criteria (VirtualMachineId, ServerId, OrganizationId; Page and PageSize).</summary>
    public class Provision_sp_MacAddresssBySearchCriteriaTransaction : MacAddressProcedure
    {
        public TResult Execute<TCriteria, TResult>(TCriteria criteria) where TResult : System.Collections.IList, new()
        {
            var xml = XElement.Parse(criteria.ToString());
            int Number(string name) => int.TryParse((string)xml.Element(name), out var n) ? n : 0;
            int vm = Number("VirtualMachineId"), server = Number("ServerId"), organization = Number("OrganizationId"), page = Number("Page"), size = Number("PageSize");
            IEnumerable<MacAddress> rows = Rows.Where(x => !x.IsDeleted && (vm == 0 || x.VirtualMachineId == vm) && (server == 0 || x.ServerId == server)
                && (organization == 0 || x.OrganizationId == organization)).OrderBy(x => x.Id).ToList();
            if (size > 0)
                rows = rows.Skip(System.Math.Max(page - 1, 0) * size).Take(size);
            var result = new TResult();
            foreach (var row in rows)
                result.Add(Result(row, System.Activator.CreateInstance(typeof(TResult).GetGenericArguments()[0])));
            return result;
        }
    }
}
