/*
 * Contract for reading an object's text by bucket and key, and for storing text under a key.
 */
using System.Threading.Tasks;
using GarbeRa.Services.Core;

namespace GarbeRa.Services
{
    public interface IAWSServices : IBaseService
    {
        Task<string> GetObjectS3(string bucketName, string key);
        Task<bool> PutObjectS3(string bucketName, string contentLog, string fileKey);
    }
}
