using System;
using System.IO;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Tests.Shared;
using S3Api;

namespace Quaberia.SAAS.Amazon.Tests
{
    /// <summary>
    /// The S3 stand-in as https://s3.amazonaws.com and the buckets' own host names (/etc/hosts names
    /// for 127.0.0.1), the working directory as the program's startup makes it, and the connections a
    /// user would have saved: one with the account's keys, one with an access key S3 does not know.
    /// </summary>
    public static class S3Account
    {
        public const string AccessKey = "AKIAQUABERIATEST0001", Bucket = "quaberia-test";

        static S3StandIn _s3;

        public static AmazonS3Connection Connected, UnknownKey;

        public static S3StandIn Start()
        {
            if (_s3 == null)
            {
                WorkflowHost.InitDatabases();
                _s3 = new S3StandIn(Bucket, "quaberia-reports", "quaberia-invoices", "quaberia-taken");
                _s3.AddAccount(AccessKey, "wJalrXUtnFEMI/K7MDENG/bPxRfiCYQUABERIA01", "quaberia");
                _s3.AddAccount("AKIAOTHERACCOUNT0002", "otherSecretKey/0002", "someone-else");
                Connected = Save(new AmazonS3Connection { AccessKeyID = AccessKey, SecretAccessKey = "wJalrXUtnFEMI/K7MDENG/bPxRfiCYQUABERIA01" });
                UnknownKey = Save(new AmazonS3Connection { AccessKeyID = "AKIAUNKNOWN000000000", SecretAccessKey = "wJalrXUtnFEMI/K7MDENG/bPxRfiCYQUABERIA01" });
            }
            lock (_s3.Buckets) _s3.Buckets.Clear();
            lock (_s3.Requests) _s3.Requests.Clear();
            _s3.AddBucket(AccessKey, Bucket);
            _s3.AddBucket("AKIAOTHERACCOUNT0002", "quaberia-taken");
            return _s3;
        }

        static AmazonS3Connection Save(AmazonS3Connection connection)
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "Amazon S3 " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        public static ConnectionPointer<AmazonS3Connection> Pointer(AmazonS3Connection connection) => new ConnectionPointer<AmazonS3Connection>(connection);

        public static QuaberiaObject Text(string value) => new QuaberiaObject(QuaberiaObjectType.StaticValue, value);

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }
    }
}
