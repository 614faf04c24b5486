using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using LinqToDB;

namespace BRARENEX.DAL.Core
{
    /// <summary>
    /// The repository of one entity over a UnitOfWork's context: a LINQ source (Where,
    /// FirstOrDefault, Any...), GetWithInclude for navigation, Add/Update/Delete, and the
    /// IRepository calls.
    /// </summary>
    public class Repository<T> : IRepository<T>, IQueryable<T> where T : BusinessBaseObject, new()
    {
        protected readonly DatabaseContext Context;
        private IDataContext _tableDb;
        private IQueryable<T> _table;

        public Repository(IDatabaseContext context)
        {
            Context = (DatabaseContext)context;
        }

        /// <summary>The table on the context's current connection.</summary>
        protected IQueryable<T> Table
        {
            get
            {
                var db = Context.Db;
                if (!ReferenceEquals(db, _tableDb))
                {
                    _table = db.GetTable<T>();
                    _tableDb = db;
                }
                return _table;
            }
        }

        /// <summary>
        /// The entities with the given navigation properties loaded (x => x.A, x => x.A.B).
        /// </summary>
        public IQueryable<T> GetWithInclude(params Expression<Func<T, object>>[] includes)
        {
            var query = Table;
            foreach (var include in includes)
                query = query.LoadWith(include);
            return query;
        }

        /// <summary>Inserts the entity; an identity key is set on it.</summary>
        public T Add(T entity)
        {
            var key = DatabaseSchema.KeyOf(typeof(T));
            if (key != null && DatabaseSchema.IsIdentity(key))
            {
                var id = Context.WriteDb.InsertWithIdentity(entity);
                key.SetValue(entity, Convert.ChangeType(id, key.PropertyType));
            }
            else
            {
                Context.WriteDb.Insert(entity);
            }
            return entity;
        }

        /// <summary>The entities as a query (the failover cluster's form of the repository).</summary>
        public IQueryable<T> GetQuery()
        {
            return Table;
        }

        public IQueryable<T> GetAll()
        {
            return Table;
        }

        /// <summary>Tracks the entity: its changes are written by the unit of work's SaveChanges.</summary>
        public void AttachOnly(T entity)
        {
            Context.Attach(() => Context.WriteDb.Update(entity));
        }

        public T Insert(T entity)
        {
            return Add(entity);
        }

        public List<T> GetAll(Expression<Func<T, bool>> predicate)
        {
            return Table.Where(predicate).ToList();
        }

        public T GetSingle(Expression<Func<T, bool>> predicate)
        {
            return Table.FirstOrDefault(predicate);
        }

        public void Update(T entity)
        {
            Context.WriteDb.Update(entity);
        }

        public void Delete(T entity)
        {
            Context.WriteDb.Delete(entity);
        }

        public int AddOrUpdate(T messageUser)
        {
            var key = Key;
            var id = Convert.ToInt32(key.GetValue(messageUser));
            if (id == 0)
            {
                Add(messageUser);
                return Convert.ToInt32(key.GetValue(messageUser));
            }
            Update(messageUser);
            return id;
        }

        public void Delete(int id, int deletedBy)
        {
            Context.WriteDb.GetTable<T>().Where(KeyEquals(id)).Delete();
        }

        public T Get(int id)
        {
            return Table.FirstOrDefault(KeyEquals(id));
        }

        public T SingleById(int id)
        {
            return Get(id);
        }

        public T Create(T entity)
        {
            return Add(entity);
        }

        /// <summary>
        /// One page (1-based pageIndex; a pageSize of 0 means every row) of the rows that match, and
        /// their count. The sort, "ASC Field" or "DESC Field", orders by that field, else orderBy does.
        /// </summary>
        public List<T> GetAllByPage<TKey>(Expression<Func<T, bool>> predicate, out int recordsCount, int pageSize, int pageIndex, Expression<Func<T, TKey>> orderBy, string sort)
        {
            var query = Table.Where(predicate);
            recordsCount = query.Count();
            var parts = (sort ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var field = parts.Length == 2 ? typeof(T).GetProperty(parts[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) : null;
            if (field != null)
            {
                var x = Expression.Parameter(typeof(T), "x");
                var byField = Expression.Lambda(Expression.Property(x, field), x);
                var order = string.Equals(parts[0], "DESC", StringComparison.OrdinalIgnoreCase) ? "OrderByDescending" : "OrderBy";
                query = query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), order, new[] { typeof(T), field.PropertyType }, query.Expression, Expression.Quote(byField)));
            }
            else
            {
                query = query.OrderBy(orderBy);
            }
            if (pageSize > 0)
            {
                query = query.Skip(pageSize * (pageIndex > 0 ? pageIndex - 1 : 0)).Take(pageSize);
            }
            return query.ToList();
        }

        /// <summary>
        /// Every mapped field of the criteria that holds a value other than its type's default is
        /// an equality filter.
        /// </summary>
        public EntityCollection<T> List(T creteria)
        {
            var query = Table;
            if (creteria != null)
            {
                foreach (var property in DatabaseSchema.ColumnsOf(typeof(T)))
                {
                    var value = property.GetValue(creteria);
                    var type = property.PropertyType;
                    if (value == null || (type.IsValueType && Nullable.GetUnderlyingType(type) == null && value.Equals(Activator.CreateInstance(type))))
                        continue;
                    var x = Expression.Parameter(typeof(T), "x");
                    var equals = Expression.Equal(Expression.Property(x, property), Expression.Constant(value, type));
                    query = query.Where(Expression.Lambda<Func<T, bool>>(equals, x));
                }
            }
            return new EntityCollection<T>(query.ToList());
        }

        private static PropertyInfo Key =>
            DatabaseSchema.KeyOf(typeof(T)) ?? throw new InvalidOperationException(typeof(T).Name + " has no key.");

        private static Expression<Func<T, bool>> KeyEquals(int id)
        {
            var key = Key;
            var x = Expression.Parameter(typeof(T), "x");
            var equals = Expression.Equal(Expression.Property(x, key), Expression.Constant(Convert.ChangeType(id, key.PropertyType), key.PropertyType));
            return Expression.Lambda<Func<T, bool>>(equals, x);
        }

        public Type ElementType => typeof(T);
        public Expression Expression => Table.Expression;
        public IQueryProvider Provider => Table.Provider;
        public IEnumerator<T> GetEnumerator() => Table.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A repository whose entities can also be deleted as a whole.
    /// </summary>
    public class RepositoryNew<T> : Repository<T>, IRepositoryNew<T> where T : BusinessBaseObject, new()
    {
        public RepositoryNew(IDatabaseContext context) : base(context)
        {
        }
    }
}
