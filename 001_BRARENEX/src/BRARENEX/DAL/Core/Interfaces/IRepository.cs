using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Core.Interfaces
{
    /// <summary>
    /// A Generic Repository interface.
    /// </summary>
	/// <typeparam name="T">Business Entity</typeparam>
    public interface IRepository<T>
        where T : BusinessBaseObject, new()
    {
        /// <summary>
        /// Returns an int from the store. For a single add-or-update call this is usually the
        /// affected or new key, depending on the procedure.
        /// </summary>
        int AddOrUpdate(T messageUser);
        /// <summary>
        /// Deletion takes the id of the acting user as well, so the store can record who removed
        /// the row.
        /// </summary>
        void Delete(int id, int deletedBy);
        /// <summary>
        /// Looks an entity up by its integer key.
        /// </summary>
        T Get(System.Int32 id);
        /// <summary>
        /// The criteria object is an instance of the entity itself. Its populated fields act as
        /// filters for the listing.
        /// </summary>
        EntityCollection<T> List(T creteria);
    }
}
