/*
 * Keeps access, instance and refresh tokens in one shared instance, which the static constructor
 * creates and Instance exposes. The public constructor still allows separate instances, and these
 * do not share state with the shared one.
 */
using System;

namespace Quaberia.SAAS.SalesForce.Objects
{
    [Serializable]
    public sealed class TokenDetails
    {
        #region Private Members
        static readonly TokenDetails _instance;
        #endregion

        #region Public Members
        public string AccessToken { get; set; }
        public string InstanceToken { get; set; }
        public string RefreshToken { get; set; }
        #endregion

        #region Constructor
        static TokenDetails()
        {
            _instance = new TokenDetails();
        }

        public TokenDetails()
        {
        }
        #endregion

        #region Singleton Instance
        public static TokenDetails Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion
    }
}
