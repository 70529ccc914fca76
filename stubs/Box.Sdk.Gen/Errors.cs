// Stand-in for Box.Sdk.Gen's errors (see BoxClient.cs).
using System;

namespace Box.Sdk.Gen
{
    public class BoxSdkException : Exception
    {
        public BoxSdkException(string message = "", Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public class BoxApiException : BoxSdkException
    {
        public BoxApiException(string message, int statusCode) : base(message)
        {
            ResponseInfo = new ResponseInfo(statusCode);
        }

        public ResponseInfo ResponseInfo { get; }
    }

    /// <summary>
    /// Only the status code is kept here; the SDK's ResponseInfo also carries headers and body.
    /// </summary>
    public class ResponseInfo
    {
        public ResponseInfo(int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }
}
