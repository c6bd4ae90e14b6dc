/*
 * Stores the settings for one Brightpearl account and turns them into an API client. Connect
 * checks IsValid, which needs a non-empty account code and token, then builds a
 * BrightpearlApiClient from this object. TestConnection goes through Connect and makes one
 * tax-code request, reporting success or the failure message. BaseUrl joins the data centre and
 * account code into the service root. Equality compares data centre, account code and token, while
 * the hash uses only the account code.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Properties;

namespace Quaberia.SAAS.Brightpearl.Objects;

[ConnectionTypeName("Brightpearl")]
[ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your Brightpearl private app details", typeof(Resources), nameof(Resources.brightpearl_logo))]
[HelpLink("brightpearl/connection.html")]
[Serializable]
public class BrightPearlConnection : Connection
{
    [DisplayName("Data Centre")]
    public DataCentreEnum DataCentre { get; set; }

    [DisplayName("Account ID")]
    public string AccountCode { get; set; }

    [DisplayName("Private App Reference")]
    public string AppReference { get; set; }

    [DisplayName("Private App Token")]
    public string AccountToken { get; set; }

    public string BaseUrl
    {
        get
        {
            return $"https://ws-{DataCentre.ToString()}.brightpearl.com/2.0.0/{AccountCode}";
        }
    }

    /// <summary>
    /// Starts on the eu1 data centre with empty code and token, so IsValid is false until both are
    /// filled; AppReference stays null.
    /// </summary>
    public BrightPearlConnection()
    {
        DataCentre = DataCentreEnum.eu1;
        AccountCode = string.Empty;
        AccountToken = string.Empty;
    }

    public BrightpearlApiClient Connect(ILog log)
    {
        if (IsValid())
        {
            return new BrightpearlApiClient(this, log);
        }

        throw new ConnectionException("The connection to Brightpearl is invalid. Please check that all the required information has been provided.", this);
    }

    /// <summary>
    /// Only the account code and token are checked; AppReference and DataCentre are not.
    /// </summary>
    public bool IsValid()
    {
        return !string.IsNullOrEmpty(AccountCode) && !string.IsNullOrEmpty(AccountToken);
    }
    
    public override bool TestConnection(out string errorMsg)
    {
        errorMsg = string.Empty;

        bool result = false;
        try
        {
            // NullLog keeps the test out of the log. Any exception from connecting or from the
            // request becomes errorMsg and a false result.
            BrightpearlApiClient api = Connect(new NullLog());
            api.Get<TaxCode>(ServiceEnum.accounting, "tax-code");
            result = true;
        }
        catch (Exception exc)
        {
            errorMsg = exc.Message;
        }

        return result;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || !(obj is BrightPearlConnection))
        {
            return false;
        }

        BrightPearlConnection connection = (BrightPearlConnection)obj;

        return connection.DataCentre == this.DataCentre &&
                connection.AccountCode == this.AccountCode &&
                connection.AccountToken == this.AccountToken;
    }

    /// <summary>
    /// Hashing only AccountCode stays consistent with Equals, because connections that are equal
    /// always share the account code.
    /// </summary>
    public override int GetHashCode()
    {
        return AccountCode != null ? AccountCode.GetHashCode() : 0;
    }
}
