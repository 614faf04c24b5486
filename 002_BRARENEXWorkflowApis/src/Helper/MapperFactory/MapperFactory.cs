using System;
using System.Collections.Concurrent;
using AutoMapper;

namespace BRARENEX.Workflow.Apis.Helper.MapperFactory
{
    /// <summary>
    /// Mappers of one source type onto one destination type, by the members' names (what the
    /// destination has and the source lacks stays unset); each pair's mapper is made once.
    /// </summary>
    public static class MapperFactory
    {
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, IMapper> Mappers = new ConcurrentDictionary<Tuple<Type, Type>, IMapper>();

        public static IMapper GetMapper<TSource, TDestination>()
        {
            return Mappers.GetOrAdd(Tuple.Create(typeof(TSource), typeof(TDestination)),
                _ => new MapperConfiguration(cfg => cfg.CreateMap<TSource, TDestination>(MemberList.None)).CreateMapper());
        }
    }
}
