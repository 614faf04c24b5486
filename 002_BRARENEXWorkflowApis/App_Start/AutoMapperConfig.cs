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
            Mapper.Initialize(cfg => cfg.CreateMissingTypeMaps = true);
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
