using System;
using Quaberia.Core.Attributes;
using System.ComponentModel;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;

namespace Quaberia.Payments.PayPal.Objects
{
    /// <summary>
    /// Used to store the connection details to connect to and download data from PayPal.
    /// </summary>
    [Serializable()]
    [ConnectionTypeName("PayPal")]
    [ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your PayPal details", typeof(Properties.Resources), "pay_pal")]
    [HelpLink("paypal/index.html")]
    public class PayPalConnection : Connection
    {

        #region Properties

        /// <summary>
        /// The username for the PayPal account.
        /// </summary>
        [Category("PayPal Settings")]
        [DisplayName("API Username")]
        [Description("Username to use when connecting to PayPal.")]
        public QuaberiaObject ApiUsername { get; set; }

        /// <summary>
        /// The password for the PayPal account.
        /// </summary>
        [PasswordPropertyText(true)]
        [Category("PayPal Settings")]
        [DisplayName("API Password")]
        [Description("Password to use when connecting to PayPal.")]
        public QuaberiaObject ApiPassword { get; set; }

        /// <summary>
        /// The signature for the PayPal account.
        /// </summary>
        [Category("PayPal Settings")]
        [DisplayName("API Signature")]
        [Description("Signature to use when connecting to PayPal.")]
        public QuaberiaObject ApiSignature { get; set; }

        /// <summary>
        /// The environment on PayPal to operate on.
        /// </summary>
        [Category("PayPal Settings")]
        [DisplayName("API Environment")]
        [Description("Specify the environment to use.")]
        public EnvironmentEnum ApiEnvironment { get; set; }
        #endregion

        #region Constructor

        public PayPalConnection()
            : base()
        {
            ApiUsername = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ApiPassword = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ApiSignature = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // New connections default to the live environment, matching the task's own default.
            ApiEnvironment = EnvironmentEnum.live;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Checks only that all three credentials are filled in. PayPal is never contacted, so
        /// wrong credentials still pass.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            if (ApiUsername.HasValue && ApiPassword.HasValue && ApiSignature.HasValue)
            {
                errorMsg = string.Empty;
                return true;
            }
            else
            {
                errorMsg = "You have not provided all of the required information.";
                return false;
            }

          }

        /// <summary>
        /// Two connections are equal when their credential values and environment match; Title is
        /// ignored. Duplicate detection during upgrade relies on this.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is PayPalConnection))
                return false;

            PayPalConnection other = (PayPalConnection)obj;
            // This assumes every credential object is non-null with a non-null Value. Otherwise
            // the comparison throws instead of returning false.
            return other.ApiUsername.Value.Equals(this.ApiUsername.Value)
                && other.ApiPassword.Value.Equals(this.ApiPassword.Value)
                && other.ApiSignature.Value.Equals(this.ApiSignature.Value)
                && other.ApiEnvironment == this.ApiEnvironment;
        }

        /// <summary>
        /// Hashes only the username. Equal connections share a username, so this stays consistent
        /// with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.ApiUsername == null)
                return 0;

            // This throws if ApiUsername exists but its Value is null.
            return this.ApiUsername.Value.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// Enum used to specify the environment on PayPal to use.
    /// </summary>
    public enum EnvironmentEnum
    {
        /// <summary>
        /// Access the live site
        /// </summary>
        live,

        /// <summary>
        /// Access the sandbox
        /// </summary>
        sandbox,
    }
}
