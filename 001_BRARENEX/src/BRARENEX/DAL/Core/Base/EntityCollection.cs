using System.Collections.Generic;

namespace BRARENEX.DAL.Core.Base
{
    /// <summary>
    /// A list of entities with the paging figures of the listing that produced it.
    /// </summary>
    public class EntityCollection<T> : List<T> where T : BusinessBaseObject
    {
        public EntityCollection() { }

        public EntityCollection(IEnumerable<T> items) : base(items)
        {
            TotalItems = Count;
        }

        public int TotalItems { get; set; }
        public int PageNo { get; set; }
        public int TotalPages { get; set; }
        public string SearchDescription { get; set; }

        public void AddEntity(T entity)
        {
            Add(entity);
            TotalItems = Count;
        }
    }
}
