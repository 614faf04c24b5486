using System.Collections.Generic;

namespace BRARENEX.DAL
{
    public static class EntityExtensions
    {
        /// <summary>
        /// The entity itself; a missing one (null) throws KeyNotFoundException with the given
        /// message.
        /// </summary>
        public static T CheckEntityExistence<T>(this T entity, string message) where T : class
        {
            if (entity == null)
                throw new KeyNotFoundException(message);
            return entity;
        }
    }
}
