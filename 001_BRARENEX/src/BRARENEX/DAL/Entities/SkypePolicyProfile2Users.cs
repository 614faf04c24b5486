using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The assignment of a Skype policy profile to a user object (SkypePolicyProfile2UsersRepositry).
    /// </summary>
    public class SkypePolicyProfile2Users : BusinessBaseObject
    {
        public int ID { get; set; }
        public int ObjId { get; set; }
        public int Object_id { get; set; }
        public int ServiceId { get; set; }
        public int CreatedBy { get; set; }
    }
}
