using AutoMapper;

namespace BRARENEX.Workflow.Apis.Models
{
    /// <summary>An object copied onto another type, member by member of the same name.</summary>
    public static class MappingExtensions
    {
        private static readonly IMapper Mapper = new MapperConfiguration(cfg =>
        {
            cfg.CreateMissingTypeMaps = true;
            cfg.ValidateInlineMaps = false;
        }).CreateMapper();

        public static T MapTo<T>(this object source) => (T)Mapper.Map(source, source.GetType(), typeof(T));
    }
}
