using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Core.UnitOfWorks
{
    /// <summary>
    /// The unit of work the first commit's CResourceTransaction works through (this.UnitOfWork),
    /// over one UnitOfWork's Repository&lt;T&gt;(): its changes wait until SaveChanges commits them.
    /// </summary>
    public class ResourceUnitOfWork
    {
        private readonly UnitOfWork _unitOfWork = new UnitOfWork();

        private Repository<T> Rows<T>() where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => _unitOfWork.Repository<T>();

        public T AddAndReturn<T>(T entity) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() => Rows<T>().Add(entity);

        /// <summary>
        /// A composite's entry: its composite (CResource) first, then the entry, its components and
        /// the composite's resources, each a row of the composite under the entry (ParentId).
        /// </summary>
        public CResourceResource AddAndReturn(CResourceResource entry)
        {
            entry.CResourceId = Rows<CResource>().Add(entry.CResource).Id;
            Rows<CResourceResource>().Add(entry);
            entry.CResourceResourceComponents.ForEach(c => { c.CResourceId = entry.Id; Rows<CResourceResourceComponent>().Add(c); });
            AddResources(entry, entry.CResource.CResourceResources);
            return entry;
        }

        /// <summary>
        /// An entry as read is written as it is; an entry mapped from new details (with its composite)
        /// writes its payload schema and its composite, and its resources, when given, replace the
        /// entry's.
        /// </summary>
        public void Update(CResourceResource entry)
        {
            if (entry.CResource == null)
            {
                Rows<CResourceResource>().Update(entry);
                return;
            }
            var stored = Rows<CResourceResource>().Get(entry.Id);
            stored.PayloadSchema = entry.PayloadSchema;
            stored.PayloadSchemaChecksum = entry.PayloadSchemaChecksum;
            Rows<CResourceResource>().Update(stored);
            entry.CResource.Id = stored.CResourceId;
            Rows<CResource>().Update(entry.CResource);
            if (entry.CResource.CResourceResources != null)
            {
                Delete<CResourceResource>(r => r.ParentId == stored.Id);
                AddResources(stored, entry.CResource.CResourceResources);
            }
        }

        private void AddResources(CResourceResource entry, IEnumerable<CResourceResource> resources)
        {
            foreach (var resource in resources ?? Enumerable.Empty<CResourceResource>())
            {
                resource.CResourceId = entry.CResourceId;
                resource.ParentId = entry.Id;
                Rows<CResourceResource>().Add(resource);
            }
        }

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

        /// <summary>The catalogue resources with their composite, resource and components; a top-level entry's composite holds the resources under it.</summary>
        public List<CResourceResource> GetAllResource()
        {
            var resources = Rows<CResourceResource>().GetWithInclude(x => x.CResource).ToList();
            var components = Rows<CResourceResourceComponent>().ToList();
            var ids = resources.Select(r => r.ResourceId).Distinct().ToList();
            var named = Rows<Resource>().Where(x => ids.Contains(x.Id)).ToList();
            resources.ForEach(r => r.CResourceResourceComponents = components.Where(c => c.CResourceId == r.Id).ToList());
            resources.ForEach(r => r.Resource = named.FirstOrDefault(x => x.Id == r.ResourceId));
            resources.Where(r => r.ParentId == null).ToList().ForEach(r => r.CResource.CResourceResources = resources.Where(c => c.ParentId == r.Id).ToList());
            return resources;
        }

        public void SaveChanges() => _unitOfWork.SaveChanges();
    }
}
