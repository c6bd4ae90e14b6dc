// Stands in for Amazon S3 (its REST API, in XML) at https://s3.amazonaws.com and
// https://<bucket>.s3.amazonaws.com, for the calls the Amazon S3 connector makes: listing the
// account's buckets, creating a bucket (in the region its request names), a bucket's location,
// listing a bucket's objects (prefix, marker, max-keys), putting objects (plain or aws-chunked
// bodies) and getting them. It keeps the buckets and objects it is sent, with their owners, MD5
// ETags and times. It checks each request's SigV4 Authorization (the access key, and the
// signature with that key's secret) and refuses an unknown key, a missing Authorization, a wrong
// signature and a bucket of another account, with S3's XML errors; it refuses
// invalid or taken bucket names, unknown buckets and keys, and a body that does not match its
// x-amz-content-sha256.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ApiStandIn;

namespace S3Api
{
    public class S3StandIn : StandInServer
    {
        public const string Host = "s3.amazonaws.com";
        private static readonly XNamespace S3 = "http://s3.amazonaws.com/doc/2006-03-01/";

        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();

        /// <summary>The buckets kept, by name.</summary>
        public Dictionary<string, Bucket> Buckets { get; } = new Dictionary<string, Bucket>();

        /// <summary>Serves S3 and, in the virtual-hosted style, the buckets named (each needs its /etc/hosts line).</summary>
        public S3StandIn(params string[] bucketHosts)
        {
            // A key may hold slashes: every depth of path goes to the one handler, which reads the path itself.
            foreach (var method in new[] { "GET", "PUT" })
            {
                for (var depth = 0; depth <= 12; depth++)
                {
                    var pattern = "/" + string.Join("/", Enumerable.Range(0, depth).Select(i => "{p" + i + "}"));
                    Route(method, pattern, Handle);
                    Route(method, pattern + "/", Handle);
                }
            }
            Start(new[] { Host }.Concat(bucketHosts.Select(b => b + "." + Host)).ToArray());
        }

        /// <summary>Adds an account that signs with this access key.</summary>
        public void AddAccount(string accessKey, string secretKey, string displayName)
        {
            var id = BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(displayName))).Replace("-", "").ToLowerInvariant();
            _accounts[accessKey] = new Account { AccessKey = accessKey, SecretKey = secretKey, Id = id, DisplayName = displayName };
        }

        /// <summary>Adds a bucket of the account with this access key, as if it had made it.</summary>
        public Bucket AddBucket(string accessKey, string name, string region = "")
        {
            var bucket = new Bucket { Name = name, Owner = _accounts[accessKey], Region = region, Created = DateTime.UtcNow };
            lock (Buckets) Buckets[name] = bucket;
            return bucket;
        }

        /// <summary>Puts an object into a bucket, as if an upload had sent it.</summary>
        public S3Object AddObject(string bucket, string key, byte[] data, string contentType = "binary/octet-stream")
        {
            var entry = new S3Object { Key = key, Data = data, ContentType = contentType, LastModified = DateTime.UtcNow, ETag = "\"" + Hex(MD5.Create().ComputeHash(data)) + "\"" };
            lock (Buckets) Buckets[bucket].Objects[key] = entry;
            return entry;
        }

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var authorization = request.Headers["Authorization"] ?? "";
            var credential = Regex.Match(authorization, @"^AWS4-HMAC-SHA256 Credential=([^/]+)/");
            if (!credential.Success)
            {
                return Error(403, "AccessDenied", "Access Denied");
            }
            if (!_accounts.TryGetValue(credential.Groups[1].Value, out var account))
            {
                return Error(403, "InvalidAccessKeyId", "The AWS Access Key Id you provided does not exist in our records.", new XElement("AWSAccessKeyId", credential.Groups[1].Value));
            }
            if (Signature(request, account.SecretKey) != Regex.Match(authorization, "Signature=([0-9a-f]+)").Groups[1].Value)
            {
                return Error(403, "SignatureDoesNotMatch", "The request signature we calculated does not match the signature you provided. Check your key and signing method.", new XElement("AWSAccessKeyId", account.AccessKey));
            }
            return null;
        }

        /// <summary>The SigV4 signature of the request (its headers; the body by its x-amz-content-sha256) with the secret key.</summary>
        private static string Signature(StandInRequest request, string secretKey)
        {
            var authorization = request.Headers["Authorization"];
            var scope = Regex.Match(authorization, "Credential=[^/]+/([^,]+)").Groups[1].Value;
            var signedHeaders = Regex.Match(authorization, "SignedHeaders=([^,]+)").Groups[1].Value;
            var query = request.Query.AllKeys.SelectMany(k => k == null
                    ? request.Query.GetValues(k).Select(v => Uri.EscapeDataString(v) + "=")
                    : request.Query.GetValues(k).Select(v => Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(v)))
                .OrderBy(p => p, StringComparer.Ordinal);
            var headers = signedHeaders.Split(';').Select(h => h + ":" + Regex.Replace((request.Headers[h] ?? "").Trim(), " +", " ") + "\n");
            var canonical = string.Join("\n", request.Method, request.Path, string.Join("&", query), string.Concat(headers), signedHeaders, request.Headers["x-amz-content-sha256"]);
            var toSign = string.Join("\n", "AWS4-HMAC-SHA256", request.Headers["x-amz-date"], scope, Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(canonical))));
            var key = Encoding.UTF8.GetBytes("AWS4" + secretKey);
            foreach (var part in scope.Split('/'))
            {
                key = new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(part));
            }
            return Hex(new HMACSHA256(key).ComputeHash(Encoding.UTF8.GetBytes(toSign)));
        }

        private StandInResponse Handle(StandInRequest request)
        {
            var account = _accounts[Regex.Match(request.Headers["Authorization"], @"Credential=([^/]+)/").Groups[1].Value];
            // Virtual-hosted style names the bucket in the host; path style in the first segment.
            var path = request.Path.Substring(1);
            string bucketName;
            if (request.Host.EndsWith("." + Host, StringComparison.OrdinalIgnoreCase))
            {
                bucketName = request.Host.Substring(0, request.Host.Length - Host.Length - 1);
            }
            else
            {
                var slash = path.IndexOf('/');
                bucketName = slash < 0 ? path : path.Substring(0, slash);
                path = slash < 0 ? "" : path.Substring(slash + 1);
            }
            var key = Uri.UnescapeDataString(path);
            bucketName = Uri.UnescapeDataString(bucketName);

            if (bucketName == "")
            {
                return request.Method == "GET" ? ListBuckets(account) : Error(405, "MethodNotAllowed", "The specified method is not allowed against this resource.");
            }
            if (request.Method == "PUT" && key == "")
            {
                return CreateBucket(account, bucketName, request);
            }

            Bucket bucket;
            lock (Buckets) Buckets.TryGetValue(bucketName, out bucket);
            if (bucket == null)
            {
                return Error(404, "NoSuchBucket", "The specified bucket does not exist", new XElement("BucketName", bucketName));
            }
            if (bucket.Owner != account)
            {
                return Error(403, "AccessDenied", "Access Denied");
            }
            if (key == "")
            {
                return request.Query.AllKeys.Contains("location") || (request.Query.Get(null) ?? "").Split(',').Contains("location")
                    ? Xml(new XElement(S3 + "LocationConstraint", bucket.Region))
                    : ListObjects(bucket, request);
            }
            return request.Method == "PUT" ? PutObject(bucket, key, request) : GetObject(bucket, key);
        }

        private StandInResponse ListBuckets(Account account)
        {
            List<Bucket> buckets;
            lock (Buckets) buckets = Buckets.Values.Where(b => b.Owner == account).OrderBy(b => b.Name, StringComparer.Ordinal).ToList();
            return Xml(new XElement(S3 + "ListAllMyBucketsResult",
                OwnerElement(account),
                new XElement(S3 + "Buckets", buckets.Select(b => new XElement(S3 + "Bucket",
                    new XElement(S3 + "Name", b.Name),
                    new XElement(S3 + "CreationDate", Time(b.Created)))))));
        }

        private StandInResponse CreateBucket(Account account, string name, StandInRequest request)
        {
            // S3's naming rules: 3 to 63 lower-case letters, digits, dots and hyphens, starting and ending with a letter or digit.
            if (!Regex.IsMatch(name, @"^[a-z0-9][a-z0-9.-]{1,61}[a-z0-9]$") || name.Contains("..") || Regex.IsMatch(name, @"^\d+\.\d+\.\d+\.\d+$"))
            {
                return Error(400, "InvalidBucketName", "The specified bucket is not valid.", new XElement("BucketName", name));
            }
            var region = "";
            if (request.Body.Length > 0)
            {
                region = XDocument.Parse(request.Text).Descendants().FirstOrDefault(e => e.Name.LocalName == "LocationConstraint")?.Value ?? "";
            }
            lock (Buckets)
            {
                if (Buckets.TryGetValue(name, out var existing))
                {
                    if (existing.Owner != account)
                    {
                        return Error(409, "BucketAlreadyExists", "The requested bucket name is not available. The bucket namespace is shared by all users of the system. Please select a different name and try again.", new XElement("BucketName", name));
                    }
                    // US East (N. Virginia) answers a repeated create by the owner with success and changes nothing.
                    if (existing.Region != "" || region != "")
                    {
                        return Error(409, "BucketAlreadyOwnedByYou", "Your previous request to create the named bucket succeeded and you already own it.", new XElement("BucketName", name));
                    }
                }
                else
                {
                    Buckets[name] = new Bucket { Name = name, Owner = account, Region = region, Created = DateTime.UtcNow };
                }
            }
            var response = new StandInResponse { Content = new byte[0], ContentType = "application/xml" };
            response.Headers["Location"] = "/" + name;
            return response;
        }

        private StandInResponse ListObjects(Bucket bucket, StandInRequest request)
        {
            var prefix = request.Query["prefix"] ?? "";
            var marker = request.Query["marker"] ?? "";
            var maxKeys = int.TryParse(request.Query["max-keys"], out var max) ? Math.Min(max, 1000) : 1000;
            List<S3Object> matching;
            lock (Buckets) matching = bucket.Objects.Values.Where(o => o.Key.StartsWith(prefix, StringComparison.Ordinal) && string.CompareOrdinal(o.Key, marker) > 0).ToList();
            var page = matching.Take(maxKeys).ToList();
            return Xml(new XElement(S3 + "ListBucketResult",
                new XElement(S3 + "Name", bucket.Name),
                new XElement(S3 + "Prefix", prefix),
                new XElement(S3 + "Marker", marker),
                new XElement(S3 + "MaxKeys", maxKeys),
                new XElement(S3 + "IsTruncated", matching.Count > page.Count ? "true" : "false"),
                page.Select(o => new XElement(S3 + "Contents",
                    new XElement(S3 + "Key", o.Key),
                    new XElement(S3 + "LastModified", Time(o.LastModified)),
                    new XElement(S3 + "ETag", o.ETag),
                    new XElement(S3 + "Size", o.Data.Length),
                    OwnerElement(bucket.Owner),
                    new XElement(S3 + "StorageClass", "STANDARD")))));
        }

        private StandInResponse PutObject(Bucket bucket, string key, StandInRequest request)
        {
            var payloadHash = request.Headers["x-amz-content-sha256"] ?? "";
            var data = payloadHash.StartsWith("STREAMING-", StringComparison.Ordinal) ? DecodeChunks(request.Body) : request.Body;
            if (payloadHash.StartsWith("STREAMING-", StringComparison.Ordinal) && request.Headers["x-amz-decoded-content-length"] != data.Length.ToString(CultureInfo.InvariantCulture))
            {
                return Error(400, "IncompleteBody", "You did not provide the number of bytes specified by the Content-Length HTTP header");
            }
            if (Regex.IsMatch(payloadHash, "^[0-9a-f]{64}$") && payloadHash != Hex(SHA256.Create().ComputeHash(data)))
            {
                return Error(400, "XAmzContentSHA256Mismatch", "The provided 'x-amz-content-sha256' header does not match what was computed.");
            }
            var entry = AddObject(bucket.Name, key, data, request.ContentType ?? "binary/octet-stream");
            var response = new StandInResponse { Content = new byte[0], ContentType = "application/xml" };
            response.Headers["ETag"] = entry.ETag;
            return response;
        }

        private StandInResponse GetObject(Bucket bucket, string key)
        {
            S3Object entry;
            lock (Buckets) bucket.Objects.TryGetValue(key, out entry);
            if (entry == null)
            {
                return Error(404, "NoSuchKey", "The specified key does not exist.", new XElement("Key", key));
            }
            var response = new StandInResponse { Content = entry.Data, ContentType = entry.ContentType };
            response.Headers["ETag"] = entry.ETag;
            response.Headers["Last-Modified"] = entry.LastModified.ToString("r", CultureInfo.InvariantCulture);
            return response;
        }

        /// <summary>The data of an aws-chunked body: chunks of "size-in-hex;chunk-signature=...\r\n data \r\n", ending with size 0.</summary>
        private static byte[] DecodeChunks(byte[] body)
        {
            var data = new MemoryStream();
            var position = 0;
            while (position < body.Length)
            {
                var lineEnd = IndexOf(body, position);
                var header = Encoding.ASCII.GetString(body, position, lineEnd - position);
                var size = Convert.ToInt32(header.Split(';')[0], 16);
                if (size == 0) break;
                data.Write(body, lineEnd + 2, size);
                position = lineEnd + 2 + size + 2;
            }
            return data.ToArray();
        }

        private static int IndexOf(byte[] body, int start)
        {
            for (var i = start; i < body.Length - 1; i++)
            {
                if (body[i] == '\r' && body[i + 1] == '\n') return i;
            }
            throw new InvalidDataException("An aws-chunked body ends inside a chunk header.");
        }

        private static XElement OwnerElement(Account account) => new XElement(S3 + "Owner", new XElement(S3 + "ID", account.Id), new XElement(S3 + "DisplayName", account.DisplayName));

        private static string Time(DateTime time) => time.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);

        private static string Hex(byte[] bytes) => BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();

        private static StandInResponse Xml(XElement body, int status = 200)
        {
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "UTF-8", null) + body.ToString(SaveOptions.DisableFormatting)), ContentType = "application/xml" };
        }

        private static StandInResponse Error(int status, string code, string message, params XElement[] details)
        {
            var requestId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
            return Xml(new XElement("Error", new XElement("Code", code), new XElement("Message", message), details, new XElement("RequestId", requestId), new XElement("HostId", Convert.ToBase64String(Guid.NewGuid().ToByteArray()))), status);
        }

        public class Account
        {
            public string AccessKey { get; set; }
            public string SecretKey { get; set; }
            public string Id { get; set; }
            public string DisplayName { get; set; }
        }

        public class Bucket
        {
            public string Name { get; set; }
            public Account Owner { get; set; }
            /// <summary>The location constraint it was made with; empty for US East (N. Virginia).</summary>
            public string Region { get; set; }
            public DateTime Created { get; set; }
            public SortedDictionary<string, S3Object> Objects { get; } = new SortedDictionary<string, S3Object>(StringComparer.Ordinal);
        }

        public class S3Object
        {
            public string Key { get; set; }
            public byte[] Data { get; set; }
            public string ETag { get; set; }
            public string ContentType { get; set; }
            public DateTime LastModified { get; set; }
        }
    }
}
