using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL
{
    using BRARENEX.DAL.Core;

    /// <summary>Resources of one kind, as the resource-store readers of the Exchange lists query them.</summary>
    public interface IResourceRepository<T>
    {
        IQueryable<T> GetAll();
    }

    /// <summary>
    /// The resources read from the rows that hold them: a distribution list is its
    /// ExchangeDistributionList row; no schedule resources are kept.
    /// </summary>
    public class ResourceRepository<T> : IResourceRepository<T>
    {
        public IQueryable<T> GetAll()
        {
            if (typeof(T) == typeof(CExchangeDistributionListsResource))
            {
                return (IQueryable<T>)new UnitOfWork().Repository<ExchangeDistributionList>().ToList().Select(CExchangeDistributionListsResource.From).AsQueryable();
            }
            return new List<T>().AsQueryable();
        }
    }
}

namespace BRARENEX.DAL
{
    using BRARENEX.DAL.Core;

    public static class UnitOfWorkScopeResolver
    {
        /// <summary>The resource repository the type names, within the scope.</summary>
        public static T Resolve<T>(this UnitOfWorkScope scope) where T : class =>
            typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(IResourceRepository<>)
                ? (T)Activator.CreateInstance(typeof(ResourceRepository<>).MakeGenericType(typeof(T).GetGenericArguments()))
                : throw new InvalidOperationException(typeof(T).Name + " is not a resource repository");
    }

    /// <summary>What the data layer holds of a list's addresses and senders: its address (its Exchange server keeps the rest).</summary>
    public static class StaticResourceHelper
    {
        public static List<string> GetListAddresses(int resourceId) =>
            new UnitOfWork().Repository<ExchangeDistributionList>().Where(x => x.Id == resourceId).Select(x => x.Email).ToList();

        public static List<string> GetListAcceptedSenders(int resourceId) => new List<string>();
        public static List<string> GetListRejectedSenders(int resourceId) => new List<string>();
        public static List<string> GetListSendOnBehalf(int resourceId) => new List<string>();
        public static List<string> GetListGrantSendAs(int resourceId) => new List<string>();
    }
}
