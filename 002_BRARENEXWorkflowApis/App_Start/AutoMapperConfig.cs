using System.Linq;
using System.Reflection;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis
{
    public static class AutoMapperConfig
    {
        /// <summary>
        /// Maps are created on first use; a class marked [AutoMapperMapCreator] adds its own
        /// through the static method the attribute names.
        /// </summary>
        public static void Initialize()
        {
            Mapper.Initialize(cfg =>
            {
                cfg.CreateMissingTypeMaps = true;
                // UsersController's maps onto the user: only what the input holds
                cfg.CreateMap<Models.User.AddUserDto, Models.User.User>(MemberList.None);
                cfg.CreateMap<Models.User.UserUpdateDto, Models.User.User>(MemberList.None);
                cfg.CreateMap<Models.User.UserMicrosoftProfileDto, Models.User.User>(MemberList.None).ForMember(d => d.FullName, o => o.MapFrom(s => (s.FirstName + " " + s.LastName).Trim()));
                cfg.CreateMap<Models.User.UserProfileDto, Models.User.User>(MemberList.None).ForMember(d => d.Email, o => o.MapFrom(s => s.EmailPrimary));
            });
            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                foreach (var creator in type.GetCustomAttributes<AutoMapperMapCreatorAttribute>())
                {
                    creator.ExecuteFor(type);
                }
            }
        }

        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return Mapper.Map<TSource, TDestination>(source);
        }
    }
}
