using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Core.UnitOfWorks
{
    /// <summary>
    /// The unit of work the first commit's CResourceTransaction works through (this.UnitOfWork),
    /// over Repository&lt;T&gt;(): each change is written as it is made, so SaveChanges has
    /// nothing left to write.
    /// </summary>
    public class ResourceUnitOfWork
    {
        private static Repository<T> Rows<T>() where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => new UnitOfWork().Repository<T>();

        public T AddAndReturn<T>(T entity) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => Rows<T>().Add(entity);

        public void Add<T>(T entity) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => Rows<T>().Add(entity);

        public void Update<T>(T entity) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => Rows<T>().Update(entity);

        public void Delete<T>(Expression<Func<T, bool>> predicate) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new()
        {
            var rows = Rows<T>();
            foreach (var row in rows.Where(predicate).ToList())
                rows.Delete(row);
        }

        public IQueryable<T> Find<T>(Expression<Func<T, bool>> predicate) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => Rows<T>().Where(predicate);

        public T FindSingle<T>(Expression<Func<T, bool>> predicate) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => Rows<T>().FirstOrDefault(predicate);

        /// <summary>All the rows (times are kept in UTC, so the caller's time-zone offset changes nothing here).</summary>
        public IQueryable<T> All<T>(int timezoneMinutesOffset) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => Rows<T>().AsQueryable();

        /// <summary>The catalogue resources with their composite and components.</summary>
        public List<CResourceResource> GetAllResource()
        {
            var resources = Rows<CResourceResource>().GetWithInclude(x => x.CResource).ToList();
            var components = Rows<CResourceResourceComponent>().ToList();
            resources.ForEach(r => r.CResourceResourceComponents = components.Where(c => c.CResourceId == r.CResourceId).ToList());
            return resources;
        }

        public void SaveChanges()
        {
        }
    }
}
