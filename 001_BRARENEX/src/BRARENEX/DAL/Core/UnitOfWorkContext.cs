using System;
using System.Linq;
using System.Reflection;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Core
{
    /// <summary>
    /// UnitOfWork.CurrentContext: the form of a unit of work that the first commit's transactions
    /// call. Writes go to the database as they are made (the scope commits or rolls them back), so
    /// Commit has nothing left to send; Entry(x).Reload() reads the entity's row again.
    /// </summary>
    public class UnitOfWorkContext
    {
        private readonly UnitOfWork _unitOfWork;

        public UnitOfWorkContext(UnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public void Commit()
        {
        }

        public EntityEntry Entry(BusinessBaseObject entity)
        {
            return new EntityEntry(_unitOfWork, entity);
        }

        public class EntityEntry
        {
            private readonly UnitOfWork _unitOfWork;
            private readonly BusinessBaseObject _entity;

            public EntityEntry(UnitOfWork unitOfWork, BusinessBaseObject entity)
            {
                _unitOfWork = unitOfWork;
                _entity = entity;
            }

            /// <summary>Sets the entity's columns to the values its row holds now.</summary>
            public void Reload()
            {
                var type = _entity.GetType();
                var key = DatabaseSchema.KeyOf(type);
                var repository = typeof(UnitOfWork).GetMethod(nameof(UnitOfWork.Repository)).MakeGenericMethod(type).Invoke(_unitOfWork, null);
                var row = repository.GetType().GetMethod("Get").Invoke(repository, new object[] { Convert.ToInt32(key.GetValue(_entity)) });
                if (row == null)
                {
                    return;
                }
                foreach (var column in DatabaseSchema.ColumnsOf(type))
                {
                    column.SetValue(_entity, column.GetValue(row));
                }
            }
        }
    }
}
