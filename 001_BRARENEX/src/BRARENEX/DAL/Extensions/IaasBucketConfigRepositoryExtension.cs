using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;


namespace BRARENEX.DAL.Extensions
{
    /// <summary>
    /// Repository extension class for bucket like managing bucket and objects in bucket .
    /// </summary>
    public static class IaasBucketConfigRepositoryExtension
    {
    }
}
