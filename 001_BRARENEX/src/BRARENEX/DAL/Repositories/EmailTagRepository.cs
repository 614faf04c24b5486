/*
 * Meets the repository contract for email tags without touching the database. AddOrUpdate returns
 * the id already on the tag, Delete does nothing, Get returns null and List returns an empty
 * collection.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.DAL.Repositories
{
    public class EmailTagRepository : RepositoryBase, IRepository<EmailTag>
    {
        public int AddOrUpdate(EmailTag obj)
        {
            return obj.EmailTagId;
        }

        public void Delete(int id, int deletedBy)
        {
        }

        public EmailTag Get(int userId)
        {
            EmailTag emailtag = null;
            return emailtag;
        }

        public EntityCollection<EmailTag> List(EmailTag creteria)
        {
            var planMessageCollection = new EntityCollection<EmailTag>();
            return planMessageCollection;
        }

    }
}
