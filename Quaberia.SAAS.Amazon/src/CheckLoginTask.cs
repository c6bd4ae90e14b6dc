using System;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Amazon
{
    /// <summary>Checks the login credentials and if a bucket exists.</summary>
    [global::System.Serializable]
    public class CheckLoginTask
        : AmazonS3Task
    {
        /// <summary>Initializes a new instance of the <see cref="CheckLoginTask"/> class.</summary>
        public CheckLoginTask()
            : base()
        {
            Name = Consts.Tasks.CheckLogin;
        }

        #region Task Methods
        /// <summary>Checks the login credentials are valid.</summary>
        /// <param name="input">Not used.</param>
        /// <returns>Empty.</returns>
        protected override QuaberiaObject RunInternalAmazonS3(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var result = new QuaberiaObject();

            // The implicit string conversion reads the bucket value; the logged form uses the
            // object itself.
            string bucket = Bucket;
            log.Debug(string.Format("Checking bucket '{0}'", Bucket));

            // The response is unused; the call only has to succeed, as a missing bucket or bad
            // login throws and the base class records Failure.
            var response = _amazonS3Client.GetBucketLocation(bucket);

            LastResult = ResultCode.Success;
            progress.Complete();
            return result;
        }
        #endregion Task Methods
    }
}
