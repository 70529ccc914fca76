/*
 * Wraps a single S3 client for the US East 1 region behind a lazily created shared instance.
 * GetObjectS3 reads an object's body as text. PutObjectS3 uploads a string as UTF-8 with a JSON
 * content type and reports the outcome as a bool.
 */
using System.Net;
using System.Text;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using GarbeRa.Services.Core;

namespace GarbeRa.Services.Impl;

public class AWSServices : IAWSServices, IBaseService
{
    public static AWSServices _awsServices;

    private AmazonS3Client _amazonS3Client;
    private readonly string accessKeyID = "YOUR_AWS_ACCESS_KEY_ID";
    private readonly string secretAccessKeyID = "YOUR_AWS_SECRET_ACCESS_KEY";

    private AWSServices()
    {
        var awsCredentials = new BasicAWSCredentials(accessKeyID, secretAccessKeyID);
        var amazonS3Config = new AmazonS3Config
        {
            RegionEndpoint = Amazon.RegionEndpoint.USEast1
        };
        _amazonS3Client = new AmazonS3Client(awsCredentials, amazonS3Config);
    }

    public static AWSServices Instance
    {
        get
        {
            // The first access to Instance builds the client, and every later call reuses that
            // same S3 client.
            if (_awsServices == null)
            {
                _awsServices = new AWSServices();
            }
            return _awsServices;
        }
    }

    public async Task<string> GetObjectS3(string bucketName, string key)
    {
        var getRequest = new GetObjectRequest()
        {
            BucketName = bucketName,
            Key = key
        };

        using (GetObjectResponse response = await _amazonS3Client.GetObjectAsync(getRequest))
        {
            using (StreamReader streamReader = new StreamReader(response.ResponseStream))
            {
                // ReadToEnd loads the whole body into one string, and the response is disposed
                // only after the read finishes.
                return streamReader.ReadToEnd();
            }
        }
    }

    public async Task<bool> PutObjectS3(string bucketName, string contentLog, string fileKey)
    {
        try
        {
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(contentLog));
            var putRequest = new PutObjectRequest()
            {
                BucketName = bucketName,
                Key = fileKey,
                InputStream = stream,
                ContentType = "application/json"
            };

            var response = await _amazonS3Client.PutObjectAsync(putRequest);

            // Only a 200 status counts as success. Any other status, and any exception caught
            // below, gives false, so callers cannot tell the failure causes apart.
            if (response.HttpStatusCode == HttpStatusCode.OK)
                return true;

            return false;
        }
        catch
        {
            return false;
        }

    }

}
