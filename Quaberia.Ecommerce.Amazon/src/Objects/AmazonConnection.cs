/*
 * Holds the seller credentials for two regions, NA (used only by CA and US) and EU (used by every
 * other channel), and maps each channel to its endpoint, marketplace id, keys and region
 * credentials. ChannelSettings keeps one on/off flag per country and turns the enabled ones, in a
 * fixed order, into ChannelConnectionDetails snapshots that read every per-channel value from the
 * connection when they are built. TestConnection checks that at least one region is filled in and
 * that neither region has only half of its pair, while IsValidForChannel checks the pair for one
 * channel. For data saved in the older single-pair form, the region getters return empty or null
 * values until Upgrade has copied MerchantId and AuthToken into the region chosen by Country.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Ecommerce.Amazon.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quaberia.Ecommerce.Amazon.Objects
{
    /// <summary>
    /// Serializable, so these public properties form the saved state. Within this class MerchantId,
    /// AuthToken and Country are read only by Upgrade, while the four region fields are what the
    /// getters, TestConnection, IsValidForChannel, Equals and GetHashCode use.
    /// </summary>
    [Serializable]
    [ConnectionHidden(true)]
    [ConnectionTypeName("Amazon Seller Central (MWS)")]
    [ConnectionEditor(typeof(AmazonConnectionEditor))]
    [HelpLink("amazon-marketplace/connection.html")]
    public class AmazonConnection : Connection
    {
        #region Public Properties

        public string MerchantId { get; set; }

        public string AuthToken { get; set; }

        /// <summary>
        /// Read only by Upgrade to pick a region: CA or US send the old pair to NA, and any other
        /// value sends it to EU.
        /// </summary>
        public ServiceUrl Country { get; set; }

        /// <summary>
        /// The EU pair serves every channel other than CA and US, including AE and IN, even though
        /// those two have their own endpoints in GetUrl.
        /// </summary>
        public string EUAuthToken { get; set; }

        public string EUSellerId { get; set; }

        /// <summary>
        /// The NA pair serves only CA and US, matching the split in GetAuthToken, GetSellerId,
        /// GetAccessKey and GetSecretKey.
        /// </summary>
        public string NAAuthToken { get; set; }

        public string NASellerId { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// EUSellerId, NASellerId and AuthToken are left null here. The string.IsNullOrEmpty checks
        /// elsewhere treat null and empty alike, but Equals does not.
        /// </summary>
        public AmazonConnection()
        {
            MerchantId = string.Empty;
            // The UK default matches ChannelSettings, where only UK is on by default, and in
            // Upgrade it sends old credentials to the EU pair.
            Country = ServiceUrl.UK;
            EUAuthToken = string.Empty;
            NAAuthToken = string.Empty;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The four per-field messages below are returned with false, as is the "at least one
        /// region" case.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            // A template with two slots, region then field. For example, "EU" and the seller id
            // label give "Please specify your EU seller id."
            errorMsg = "Please specify your {0} {1}.";
            string sellerId = "seller id";
            string authToken = "auth token";

            // The all-empty case is checked first, so a blank connection gets this message rather
            // than a per-field one.
            if (string.IsNullOrEmpty(EUAuthToken) &&
                string.IsNullOrEmpty(EUSellerId) &&
                string.IsNullOrEmpty(NAAuthToken) &&
                string.IsNullOrEmpty(NASellerId))
            {
                errorMsg = "You must enter details for at least one region.";
                return false;
            }

            // The first matching rule sets errorMsg and gives false.
            if (!string.IsNullOrEmpty(EUAuthToken) && string.IsNullOrEmpty(EUSellerId))
            {
                // Example: an EU token set with no EU seller id gives "Please specify your EU
                // seller id."
                errorMsg = string.Format(errorMsg, "EU", sellerId);
                return false;
            }

            if (!string.IsNullOrEmpty(EUSellerId) && string.IsNullOrEmpty(EUAuthToken))
            {
                errorMsg = "Please specify your EU auth token";
                return false;
            }

            // The NA rules run only after both EU rules pass, so when both regions are half
            // filled, only the EU message is reported.
            if (!string.IsNullOrEmpty(NAAuthToken) && string.IsNullOrEmpty(NASellerId))
            {
                errorMsg = string.Format(errorMsg, "NA", sellerId);
                return false;
            }

            if (!string.IsNullOrEmpty(NASellerId) && string.IsNullOrEmpty(NAAuthToken))
            {
                errorMsg = string.Format(errorMsg, "NA", authToken);
                return false;
            }

            // At this point each region is either fully filled or fully empty, and at least one
            // region is filled.
            return true;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Any channel not listed, including UK and all other EU-side channels, goes to the shared
        /// EU endpoint.
        /// </summary>
        public string GetUrl(ServiceUrl channel)
        {
            // The host depends on the channel alone. AE and IN get their own hosts here, but they
            // still take their credentials from the EU pair.
            switch (channel)
            {
                case ServiceUrl.CA:
                    return "https://mws.amazonservices.ca";
                case ServiceUrl.US:
                    return "https://mws.amazonservices.com";
                case ServiceUrl.AE:
                    return "https://mws.amazonservices.ae";
                case ServiceUrl.IN:
                    return "https://mws.amazonservices.in";
                default:
                    return "https://mws-eu.amazonservices.com";
            }
        }

        /// <summary>
        /// Only CA and US use the NA credentials. Every other channel, including AE and IN, uses
        /// the EU ones.
        /// </summary>
        public string GetAuthToken(ServiceUrl channel)
        {
            return channel == ServiceUrl.CA || channel == ServiceUrl.US ? NAAuthToken : EUAuthToken;
        }

        public string GetSellerId(ServiceUrl channel)
        {
            // This uses the same CA/US test as GetAuthToken, so a channel's seller id and token
            // always come from the same region.
            return channel == ServiceUrl.CA || channel == ServiceUrl.US ? NASellerId : EUSellerId;
        }

        /// <summary>
        /// Returns an empty string for a channel that has no case here.
        /// </summary>
        public string GetMarketplaceId(ServiceUrl channel)
        {
            string retVal = String.Empty;
            // Each of the fourteen channels that ChannelSettings can enable has a case here, so an
            // enabled channel never gets the empty default.
            switch (channel)
            {
                case ServiceUrl.AE:
                    retVal = "A2VIGQ35RCS4UG"; break;
                case ServiceUrl.CA:
                    retVal = "A2EUQ1WTGCTBG2"; break;
                case ServiceUrl.DE:
                    retVal = "A1PA6795UKMFR9"; break;
                case ServiceUrl.EG:
                    retVal = "ARBP9OOSHTCHU"; break;
                case ServiceUrl.ES:
                    retVal = "A1RKKUPIHCS9HS"; break;
                case ServiceUrl.FR:
                    retVal = "A13V1IB3VIYZZH"; break;
                case ServiceUrl.IN:
                    retVal = "A21TJRUUN4KGV"; break;
                case ServiceUrl.IT:
                    retVal = "APJ6JRA9NG5V4"; break;
                case ServiceUrl.NL:
                    retVal = "A1805IZSGTT6HS"; break;
                case ServiceUrl.SA:
                    retVal = "A17E79C6D8DWNP"; break;
                case ServiceUrl.SE:
                    retVal = "A2NODRKZP88ZB9"; break;
                case ServiceUrl.TR:
                    retVal = "A33AVAJ2PDY3EV"; break;
                case ServiceUrl.UK:
                    retVal = "A1F83G8C2ARO7P"; break;
                case ServiceUrl.US:
                    retVal = "ATVPDKIKX0DER"; break;
            }

            return retVal;
        }

        /// <summary>
        /// Keys follow the same CA/US versus rest split as the credentials. They are fixed strings
        /// and are not stored on the connection or serialized with it.
        /// </summary>
        public string GetAccessKey(ServiceUrl channel) => channel == ServiceUrl.CA || channel == ServiceUrl.US ? "YOUR_NA_ACCESS_KEY" : "YOUR_EU_ACCESS_KEY";
        public string GetSecretKey(ServiceUrl channel) => channel == ServiceUrl.CA || channel == ServiceUrl.US ? "YOUR_NA_SECRET_KEY" : "YOUR_EU_SECRET_KEY";

        /// <summary>
        /// A channel is usable only when both the seller id and the auth token for its region are
        /// non-empty.
        /// </summary>
        public bool IsValidForChannel(ServiceUrl channel)
        {
            // Both values come from one region. For example, a DE channel is valid when EUSellerId
            // and EUAuthToken are both set, whatever the NA pair holds.
            string sellerId = GetSellerId(channel);
            string authToken = GetAuthToken(channel);
            return !string.IsNullOrEmpty(sellerId) && !string.IsNullOrEmpty(authToken);
        }

        /// <summary>
        ///
        /// Compare the objects based on EUSellerId, EUAuthToken, NASellerId and NAAuthToken.
        /// 
        /// </summary>
        public override bool Equals(object obj)
        {
            // The is-check also rejects null, and subclasses count as equal when their four fields
            // match.
            if (obj == null || !(obj is AmazonConnection))
            {
                return false;
            }
            AmazonConnection anotherConnection = (AmazonConnection)obj;
            // Uses string equality, so a null field and an empty field do not match. MerchantId,
            // AuthToken and Country are not compared.
            return (anotherConnection.EUSellerId == this.EUSellerId && anotherConnection.EUAuthToken == this.EUAuthToken && anotherConnection.NASellerId == this.NASellerId && anotherConnection.NAAuthToken == this.NAAuthToken);
        }

        /// <summary>
        ///
        /// GetHashCode method overloads based on EUSellerId, NASellerId properties.
        /// 
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes only the seller ids, a subset of what Equals compares, so equal connections
            // always hash alike. With EUSellerId empty and NASellerId set, the result is
            // NASellerId's hash. When both are empty the result is 0.
            if (string.IsNullOrEmpty(EUSellerId))
            {
                return string.IsNullOrEmpty(NASellerId) ? 0 : NASellerId.GetHashCode();
            }
            else
            {
                return EUSellerId.GetHashCode();
            }
        }

        /// <summary>
        /// For data saved before 2.6.0, copies the single MerchantId and AuthToken into the NA or
        /// EU pair, chosen by Country. Returns true only when that migration ran.
        /// </summary>
        public override bool Upgrade(Version serializedVersion)
        {
            // Version compares component by component, so 2.5.9 triggers the copy and 2.6.0 does
            // not. A bare 2.6, whose build part is undefined, compares lower than 2.6.0 and also
            // triggers it.
            if (serializedVersion < new Version("2.6.0"))
            {
                switch (Country)
                {
                    case ServiceUrl.CA:
                    case ServiceUrl.US:
                        // Overwrites any region values already present with the old single pair
                        // and leaves the other region untouched.
                        NASellerId = MerchantId;
                        NAAuthToken = AuthToken;
                        break;
                    default:
                        EUSellerId = MerchantId;
                        EUAuthToken = AuthToken;
                        break;
                }
                return true;
            }
            return false;
        }
        #endregion
    }


    /// <summary>
    /// A snapshot of one channel's endpoint, keys and ids, taken from the connection when it is
    /// built. Later changes to the connection are not reflected.
    /// </summary>
    public class ChannelConnectionDetails
    {
        public ServiceUrl ServiceUrl { get; private set; }
        public string Url { get; private set; }
        public string AccessKey { get; private set; }
        public string SecretKey { get; private set; }
        public string MarketplaceId { get; private set; }
        public string AuthToken { get; private set; }
        public string FriendlyChannelName { get; private set; }

        /// <summary>
        /// The seller id is not part of the snapshot. The feed upload reads it, along with the
        /// token and marketplace id, from the connection again by channel.
        /// </summary>
        public ChannelConnectionDetails(AmazonConnection connection, ServiceUrl serviceUrl)
        {
            ServiceUrl = serviceUrl;
            Url = connection.GetUrl(serviceUrl);
            AccessKey = connection.GetAccessKey(serviceUrl);
            SecretKey = connection.GetSecretKey(serviceUrl);
            MarketplaceId = connection.GetMarketplaceId(serviceUrl);
            AuthToken = connection.GetAuthToken(serviceUrl);
            FriendlyChannelName = serviceUrl.GetChannelName();
        }
    }

    /// <summary>
    /// Per-country on/off switches. Only UK is on by default.
    /// </summary>
    [Serializable]
    public class ChannelSettings
    {
        [DisplayName("United Arab Emirates")]
        [Description("Set to true to download orders from Amazon United Arab Emirates.")]
        public bool AE { get; set; }

        [DisplayName("Canada")]
        [Description("Set to true to download orders from Amazon Canada.")]
        public bool CA { get; set; }

        [DisplayName("Germany")]
        [Description("Set to true to download orders from Amazon Germany.")]
        public bool DE { get; set; }

        [DisplayName("Egypt")]
        [Description("Set to true to download orders from Amazon Egypt.")]
        public bool EG { get; set; }

        [DisplayName("Spain")]
        [Description("Set to true to download orders from Amazon Spain.")]
        public bool ES { get; set; }

        [DisplayName("France")]
        [Description("Set to true to download orders from Amazon France.")]
        public bool FR { get; set; }

        [DisplayName("India")]
        [Description("Set to true to download orders from Amazon India.")]
        public bool IN { get; set; }

        [DisplayName("Italy")]
        [Description("Set to true to download orders from Amazon Italy.")]
        public bool IT { get; set; }

        [DisplayName("Netherlands")]
        [Description("Set to true to download orders from Amazon Netherlands.")]
        public bool NL { get; set; }

        [DisplayName("Saudi Arabia")]
        [Description("Set to true to download orders from Amazon Saudi Arabia.")]
        public bool SA { get; set; }

        [DisplayName("Sweden")]
        [Description("Set to true to download orders from Amazon Sweden.")]
        public bool SE { get; set; }

        [DisplayName("Turkey")]
        [Description("Set to true to download orders from Amazon Turkey.")]
        public bool TR { get; set; }

        [DisplayName("UK")]
        [Description("Set to true to download orders from Amazon UK.")]
        public bool UK { get; set; }

        [DisplayName("US")]
        [Description("Set to true to download orders from Amazon US.")]
        public bool US { get; set; }

        /// <summary>
        /// Hidden from the property grid, so only the per-country switches are shown there. The
        /// value is recomputed from the flags on every read.
        /// </summary>
        [Browsable(false)]
        public bool IsAnyChannelEnabled => AE || CA || DE || EG || ES || FR || IN || IT || NL || SA || SE || TR || UK || US;

        /// <summary>
        /// Counts every channel except CA and US as EU, matching the credential split in the
        /// connection.
        /// </summary>
        [Browsable(false)]
        public bool IsAnyEuChannelEnabled => AE || DE || EG || ES || FR || IN || IT || NL || SA || SE || TR || UK;

        /// <summary>
        /// Together with IsAnyEuChannelEnabled, this covers every flag exactly once, so
        /// IsAnyChannelEnabled is true exactly when one of the two is.
        /// </summary>
        [Browsable(false)]
        public bool IsAnyNaChannelEnabled => CA || US;

        /// <summary>
        /// Sets every flag explicitly. With UK on, a new settings object already counts as enabled,
        /// and ToString gives "Connected to UK".
        /// </summary>
        public ChannelSettings()
        {
            AE = false;
            CA = false;
            DE = false;
            EG = false;
            ES = false;
            FR = false;
            IN = false;
            IT = false;
            NL = false;
            SA = false;
            SE = false;
            TR = false;
            UK = true;
            US = false;
        }

        public override string ToString()
        {
            // Joins the enum names in GetEnabledChannels order. For example, with CA and UK on the
            // result is "Connected to CA, UK".
            if (IsAnyChannelEnabled)
            {
                var enabledChannels = GetEnabledChannels();
                var strEnabledChannels = string.Join(", ", enabledChannels);
                return string.Format("Connected to {0}", strEnabledChannels);
            }
            else
            {
                // string.Format with no arguments returns the text unchanged.
                return string.Format("No channels enabled");
            }
        }

        /// <summary>
        /// The order is fixed (alphabetical by code), and that sets both the upload order and the
        /// order of saved responses.
        /// </summary>
        public List<ServiceUrl> GetEnabledChannels()
        {
            // A new list on each call, so callers may change it without affecting the flags or
            // later calls.
            List<ServiceUrl> enabledChannels = new List<ServiceUrl>();
            if (AE) enabledChannels.Add(ServiceUrl.AE);
            if (CA) enabledChannels.Add(ServiceUrl.CA);
            if (DE) enabledChannels.Add(ServiceUrl.DE);
            if (EG) enabledChannels.Add(ServiceUrl.EG);
            if (ES) enabledChannels.Add(ServiceUrl.ES);
            if (FR) enabledChannels.Add(ServiceUrl.FR);
            if (IN) enabledChannels.Add(ServiceUrl.IN);
            if (IT) enabledChannels.Add(ServiceUrl.IT);
            if (NL) enabledChannels.Add(ServiceUrl.NL);
            if (SA) enabledChannels.Add(ServiceUrl.SA);
            if (SE) enabledChannels.Add(ServiceUrl.SE);
            if (TR) enabledChannels.Add(ServiceUrl.TR);
            if (UK) enabledChannels.Add(ServiceUrl.UK);
            if (US) enabledChannels.Add(ServiceUrl.US);

            return enabledChannels;
        }

        /// <summary>
        /// One snapshot per enabled channel, in the order of GetEnabledChannels. The result is an
        /// empty list when no flag is on.
        /// </summary>
        public List<ChannelConnectionDetails> GetEnabledChannelConnectionDetails(AmazonConnection connection)
        {
            var enabledChannels = GetEnabledChannels();

            List<ChannelConnectionDetails> boo = new List<ChannelConnectionDetails>();

            foreach (var channel in enabledChannels)
            {
                boo.Add(new ChannelConnectionDetails(connection, channel));
            }

            return boo;
        }

        /// <summary>
        /// Keeps the channel order. A channel with no marketplace id adds an empty string to the
        /// list.
        /// </summary>
        public List<string> GetEnabledMarketplaceIdList(AmazonConnection connection)
        {
            // Builds full snapshots only to read the marketplace id, so each call also fetches the
            // url, keys and token for every enabled channel.
            return GetEnabledChannelConnectionDetails(connection).Select(c => c.MarketplaceId).ToList();
        }
    }
}
