// Stands in for Amazon.AWSClientFactory of the earlier single-assembly AWS SDK, which the served
// AWSSDK packages no longer hold: it makes the service clients of the served AWSSDK.S3 package.
using Amazon.S3;

namespace Amazon
{
    public static class AWSClientFactory
    {
        /// <summary>An S3 client that signs with the given keys and sends to the endpoint of the region.</summary>
        public static IAmazonS3 CreateAmazonS3Client(string awsAccessKey, string awsSecretAccessKey, RegionEndpoint region)
        {
            return new AmazonS3Client(awsAccessKey, awsSecretAccessKey, region);
        }
    }
}
