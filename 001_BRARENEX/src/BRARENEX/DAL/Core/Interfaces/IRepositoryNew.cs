using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Core.Interfaces
{
    /// <summary>
    /// A Generic Repository interface.
    /// </summary>
	/// <typeparam name="T">Business Entity</typeparam>
    public interface IRepositoryNew<T> : IRepository<T>
        where T : BusinessBaseObject, new()
    {
       /// <summary>
       /// Adds a delete that takes the whole entity, for entities whose key is not a single int id.
       /// The inherited Delete(int, int) is still available.
       /// </summary>
       void Delete(T input);
    }
}
