/*
 * Holds the Amazon S3 credentials and optional region a user enters for a connection, turns the
 * region choice into an SDK endpoint, and verifies the credentials with a live call.
 * TestConnection checks the same two key fields that IsValid checks, but it reports which one is
 * missing and then builds a client against the endpoint from GetRegionEndpoint. Equals compares
 * all three entered properties and ignores Title. GetHashCode agrees with Equals because
 * connections that are equal share every field it might read.
 */
using System.ComponentModel;
using Amazon;
using Amazon.S3;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Amazon.Objects;

namespace Quaberia.SAAS.Amazon
{
    /// <summary>AmazonS3 connection type.</summary>
    [ConnectionTypeName("Amazon S3")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your Access Key ID and your Secret Access Key. You can optionally explicitly select a particular Region.", typeof(Properties.Resources), "AmazonLogo")]
    [HelpLink(Consts.HelpLink.Connection)]
    public class AmazonS3Connection : Connection
    {
        #region Exposed Properties
        /// <summary>Gets or sets the Access Key ID.</summary>
        /// <value>The Access Key ID.</value>
        [DisplayName("Access Key ID")]
        public string AccessKeyID { get; set; }

        /// <summary>Gets or sets the Secret Access Key.</summary>
        /// <value>The Secret Access Key.</value>
        [DisplayName("Secret Access Key")]
        public string SecretAccessKey { get; set; }

        /// <summary>Gets or sets the AWS EndPoint.</summary>
        /// <value>The AWS EndPoint.</value>
        [DisplayName("Region Endpoint (Optional)")]
        public RegionEndpointEnum? Region { get; set; }

        /// <summary>Gets RegionEndpoint based on the user input.</summary>
        /// <returns>The <see cref="RegionEndpoint"/>.</returns>
        public RegionEndpoint GetRegionEndpoint()
        {
            // US East 1 is the result both when no region is selected and when the enum holds a
            // value that no case below handles.
            RegionEndpoint result = RegionEndpoint.USEast1;

            if (Region.HasValue)
            {
                // Each enum member maps to the SDK endpoint of the same name, so EUWest1 gives
                // RegionEndpoint.EUWest1. A member added to RegionEndpointEnum without a matching
                // case falls to default and silently keeps USEast1.
                switch (Region)
                {
                    case RegionEndpointEnum.APNortheast1:
                        result = RegionEndpoint.APNortheast1;
                        break;
                    case RegionEndpointEnum.APSoutheast1:
                        result = RegionEndpoint.APSoutheast1;
                        break;
                    case RegionEndpointEnum.APSoutheast2:
                        result = RegionEndpoint.APSoutheast2;
                        break;
                    case RegionEndpointEnum.CNNorth1:
                        result = RegionEndpoint.CNNorth1;
                        break;
                    case RegionEndpointEnum.EUCentral1:
                        result = RegionEndpoint.EUCentral1;
                        break;
                    case RegionEndpointEnum.EUWest1:
                        result = RegionEndpoint.EUWest1;
                        break;
                    case RegionEndpointEnum.SAEast1:
                        result = RegionEndpoint.SAEast1;
                        break;
                    case RegionEndpointEnum.USEast1:
                        result = RegionEndpoint.USEast1;
                        break;
                    case RegionEndpointEnum.USGovCloudWest1:
                        result = RegionEndpoint.USGovCloudWest1;
                        break;
                    case RegionEndpointEnum.USWest1:
                        result = RegionEndpoint.USWest1;
                        break;
                    case RegionEndpointEnum.USWest2:
                        result = RegionEndpoint.USWest2;
                        break;
                    default:
                        break;
                }
            }

            return result;
        }
        #endregion Exposed Properties

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="AmazonS3Connection"/> class.</summary>
        public AmazonS3Connection()
            : base()
        {
        }
        #endregion Constructors

        #region ConnectionType Methods
        /// <summary>Determines whether this instance is valid.</summary>
        /// <returns>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValid()
        {
            // Both keys must be non-null and non-empty, so an access key of "" makes the
            // connection invalid. Region is optional and is not checked.
            return !string.IsNullOrEmpty(AccessKeyID) && !string.IsNullOrEmpty(SecretAccessKey);
        }

        /// <summary>Tests the connection based on the current input.</summary>
        /// <param name="errorMsg">The error message.</param>
        /// <returns>True if connected; otherwise false.</returns>
        public override bool TestConnection(out string errorMsg)
        {
            var result = false;
            errorMsg = string.Empty;

            // The checks run in order, so only the first missing key is reported, and no network
            // call is made unless both keys are present.
            if (string.IsNullOrEmpty(AccessKeyID))
            {
                errorMsg = "You must specify the Access Key ID to log into Amazon S3.";
            }
            else if (string.IsNullOrEmpty(SecretAccessKey))
            {
                errorMsg = "You must specify the Secret Access Key to log into Amazon S3.";
            }
            else
            {
                // The using block disposes the client after the call, whether the call succeeds or
                // throws.
                using (AmazonS3Client amazonS3Client = (AmazonS3Client)global::Amazon.AWSClientFactory.CreateAmazonS3Client(AccessKeyID, SecretAccessKey, GetRegionEndpoint()))
                {
                    try
                    {
                        // The call acts only as a probe: returning without an exception counts as
                        // connected, and the response is never inspected.
                        var response = amazonS3Client.ListBuckets();
                        result = true;
                    }
                    catch (AmazonS3Exception amazonS3Exception)
                    {
                        // The two credential error codes become one generic message, while other
                        // S3 errors pass their own message through. Exceptions that are not
                        // AmazonS3Exception are not caught here and reach the caller.
                        if (amazonS3Exception.ErrorCode != null && (amazonS3Exception.ErrorCode.Equals("InvalidAccessKeyId") || amazonS3Exception.ErrorCode.Equals("InvalidSecurity")))
                        {
                            errorMsg = "Please check the provided AWS Credentials.";
                        }
                        else
                        {
                            errorMsg = amazonS3Exception.Message;
                        }
                    }
                }
            }

            return result;
        }
        #endregion ConnectionType Methods

        #region Equality Methods
        /// <summary>Determines whether the specified <see cref="object"/> is equal to this instance.</summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>True if the objects are equal on properties other than Title; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // The is check already returns false for null, and it also accepts subclasses of
            // AmazonS3Connection.
            if (obj == null || !(obj is AmazonS3Connection))
            {
                return false;
            }

            AmazonS3Connection conn = (AmazonS3Connection)obj;

            // Check all properties that can uniquely identify the connection
            if (conn.AccessKeyID == AccessKeyID && conn.SecretAccessKey == SecretAccessKey && conn.Region == Region)
            {
                return true;
            }

            return false;
        }


        /// <summary>Gets the hash code.</summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            // The hash comes from the first non-null field in the order Region, AccessKeyID,
            // SecretAccessKey. For example, a null Region with AccessKeyID "A" hashes "A". Because
            // Equals requires all three fields to match, equal connections take the same branch
            // and get the same hash.
            if (Region != null)
            {
                return Region.GetHashCode();
            }
            else if (AccessKeyID != null)
            {
                return AccessKeyID.GetHashCode();
            }
            else if (SecretAccessKey != null)
            {
                return SecretAccessKey.GetHashCode();
            }
            else
            {
                // Reached only when all three fields are null.
                return 0;
            }
        }
        #endregion Equality Methods
    }
}
