using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Exceptions;
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.UI;
using Interop.PeachwServer;

namespace Quaberia.ERP.Sage50US
{
  /// <summary>
  /// The connection to Sage's 50 US application
  /// </summary>
  [Serializable]
  [ConnectionTypeName("Sage 50 US v2018.0")]
  [ConnectionEditor(typeof(Sage50USConnectionEditor))]
  [HelpLink("sage-50-us/connection.html")]
  public class Sage50USConnection : SinglePersistentConnection, IDatabaseConnection
  {
    /// <summary>
    /// The name of the server running Sage 50 US
    /// </summary>
    public string ServerName { get; set; }

    /// <summary>
    /// The name of the company
    /// </summary>
    public string CompanyName { get; set; }

    /// <summary>
    /// The full path to the company
    /// </summary>
    public string CompanyPath { get; set; }

    /// <summary>
    /// The Sage 50 US company username (when logging in via the COM interface)
    /// </summary>
    public string CompanyUsername { get; set; }

    /// <summary>
    /// The Sage 50 US company password (when logging in via the COM interface)
    /// </summary>
    public string CompanyPassword { get; set; }

    /// <summary>
    /// The ODBC database driver password
    /// </summary>
    public string OdbcPassword { get; set; }

    /// <summary>
    /// Held as object and cast to PeachtreeSession at every use; null means no session has been
    /// started or Close has ended it.
    /// </summary>
    private object _session = null;

    private OdbcConnection _dbConnection;

    private IApplication _comApp;

    /// <summary>
    /// The underlying Sage 50 US API company object
    /// </summary>
    /// <remarks>
    /// You should avoid using this field, preferring Quaberia Entities or the Sage 50 US API instead. This is provided so that you may extend
    /// Quaberia behaviour when working with Sage 50 US breaking changes, are not confident with the Sage 50 US API, or simply want a to hack around with
    /// the Sage 50 US data.
    /// </remarks>
    [XmlIgnore]
    public Company Company { get; private set; }

    /// <summary>
    /// True if the connection is open
    /// </summary>
    public override bool IsOpen
    {
      get
      {
        // Open if any of the three channels is live: an active API session, a non-closed ODBC
        // connection, or a COM app with a company open.
        return (_session != null && ((PeachtreeSession)_session).SessionActive)
               || (_dbConnection != null && _dbConnection.State != System.Data.ConnectionState.Closed)
               || _comApp != null && _comApp.CompanyIsOpen;
      }
    }

    /// <summary>
    /// The ODBC connection string
    /// </summary>
    public string ConnectionString
    {
      get
      {
        if (!string.IsNullOrEmpty(OdbcPassword))
        {
          // DBQ comes from GetDatabaseName, which may start and then close an API session just to
          // read the company's database name.
          return $"Driver={{Pervasive ODBC Engine Interface}};DBQ={GetDatabaseName()};ServerName={ServerName};UID=Peachtree;PWD={OdbcPassword};";
        }

        throw new Exception("You must specify the ODBC password to connect to Sage 50 US via ODBC. Please edit the connection and specify the password.");
      }
    }

    /// <summary>
    /// The database connection object that enables Quaberia Server to connect to the company database via ODBC drivers
    /// </summary>
    public DbConnection DbConnection
    {
      get
      {
        if (_dbConnection == null)
        {
          // Created once, then cached; a closed instance is reopened on the next call.
          _dbConnection = new OdbcConnection();
        }

        if (_dbConnection.State == System.Data.ConnectionState.Closed)
        {
          _dbConnection.ConnectionString = ConnectionString;
          _dbConnection.Open();
        }

        return _dbConnection;
      }
    }

    public DatabaseTypeEnum DbType => DatabaseTypeEnum.Odbc;

    /// <summary>
    /// The COM object
    /// </summary>
    public IApplication ComApp
    {
      get
      {
        if (_comApp == null)
        {
          if (RunTime.CanLog)
            RunTime.ActiveWorkflow.Log.Debug($"Connecting to the Sage 50 US company '{CompanyName}' via the COM interface");

          var appLogin = new LoginSelectorClass();

          //See https://developer.sage.com/sage-50-us/accounting/docs/guides/getting-started/authorize-visual-basic/
          //Sage recommend waiting for three seconds before attempting to open the application
          //20 Jan 2021 - If we don't its flakey, sometimes it works sometimes not
          Thread.Sleep(3000);

          // If the current login object is not a Login, the cast yields null and the next line
          // throws.
          var login = (appLogin.GetCurrentLoginObject()) as Login;
          // _comApp is assigned before the login loop and cleared again if all attempts fail.
          _comApp = login.GetApplication("Quaberia Software Limited", "YOUR-SAGE-APPLICATION-KEY");

          //Sometimes we get a login failure so we will retry 10 times before giving up (there's nothing we can do about it, but it seems to work after a few attempts)
          for (var i = 0; i < 10; i++)
          {
            // Up to 10 attempts with a 3-second wait after each failure, so a full failure takes
            // about 3 s initial wait plus 9 × 3 s, roughly 30 s.
            var (loginSuccess, message) = ComLogin();
            if (loginSuccess)
            {
              if (RunTime.CanLog)
                RunTime.ActiveWorkflow.Log.Debug($"Successfully connected to the Sage 50 US company '{CompanyName}' via the COM interface");

              break;
            }

            if (RunTime.CanLog)
              RunTime.ActiveWorkflow.Log.Debug($"Login attempt {i+1} via the COM interface failed: {message}");

            //Fail after 10 attempts
            if (i == 9)
            {
              _comApp = null;
              throw new Exception($"The login to {"Sage 50 US"} via the COM interface failed after {10} attempts, due to the following error: {message}");
            }

            //Wait before attempting to login
            Thread.Sleep(3000);
          }
        }

        return _comApp;
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public Sage50USConnection()
    {
      //Initialize our fields
      ServerName = string.Empty;
      CompanyName = string.Empty;
      CompanyPath = string.Empty;
      OdbcPassword = string.Empty;
    }

    /// <summary>
    /// Open the connection to Sage 50 US
    /// </summary>
    /// <param name="message">Returned if the method fails to open and return explains the problem</param>
    /// <returns></returns>
    protected override bool Open(out string message)
    {
      // Stays false on every path except an explicit Granted result, so exceptions and pending or
      // denied access all return false with a message.
      bool success = false;

      //Validate that we have enough information to start
      if (IsValid())
      {
        try
        {
          //Begin a session which allows us to connect to the Sage 50 US API
          StartSession();

          //Get the company identifier object, these are the details that identify the company to use
          var id = GetCompanyIdentifier();

          //Validate that we have permission to access the company
          var result = ((PeachtreeSession)_session).VerifyAccess(id);
          // Undefined means no decision has been recorded for this application yet, so an explicit
          // request is made; any other result is used as returned.
          if (result == AuthorizationResult.Undefined)
          {
            //We had to show the user that its connecting on their behalf, request explicit authorization
            result = ((PeachtreeSession)_session).RequestAccess(id);
          }

          //Check the result of the access
          switch (result)
          {
            case AuthorizationResult.Granted:

              //Now open the company requiring a reload of everything we need
              Company = ((PeachtreeSession)_session).Open(id);
              success = true;
              message = $"Successfully connected to Sage 50 US company '{CompanyName}'";
              break;

            case AuthorizationResult.Pending:

              message = $"You must authorise Quaberia to connect to the company '{CompanyName}'. Please open the company in the Sage 50 US application, and allow access when prompted.";
              break;

            default:
              message = $"Unable to connect to the company '{CompanyName}'. Your current authorization status is '{result.ToString()}'.";
              break;
          }
        }
        catch (ApplicationIdentifierExpiredException)
        {
          message = "The Quaberia application identifier has expired, please contact Quaberia support.";
        }
        catch (ApplicationIdentifierRejectedException)
        {
          message = "The Quaberia application identifier has been rejected by Sage, please contact Quaberia support.";
        }
        catch (PeachtreeException ex)
        {
          message = $"There was a problem connecting to Sage 50 US. {ex.Message}";
        }
      }
      else
      {
        message = "The connection to Sage 50 US is not valid. Please check that all the required information has been provided.";
      }

      return success;
    }

    /// <summary>
    /// Close the connection
    /// 
    /// Warning: Quaberia Server will only call this method on shutdown. If you use this method you must ensure a connection is
    /// marked as open and close it when you're done with it.
    /// </summary>
    public override void Close()
    {
      //Close the company if we opened it
      if (_session != null && ((PeachtreeSession)_session).SessionActive)
      {
        // The company is closed before the session ends, since Close on the session needs the
        // session still active.
        if (Company != null)
        {
          ((PeachtreeSession)_session).Close((Company)Company);
          Company = null;
        }

        //End our session
        ((PeachtreeSession)_session).End();
        _session = null;
      }

      if (_dbConnection != null)
      {
        // The ODBC connection is closed but kept in _dbConnection; DbConnection reopens it.
        _dbConnection.Close();
      }

      if (_comApp != null && _comApp.CompanyIsOpen)
      {
        _comApp.CloseCompany();
      }
    }

    /// <summary>
    /// Reuses the existing session object and only calls Begin when it is not active, so repeated
    /// calls are harmless.
    /// </summary>
    private void StartSession()
    {
      if (_session == null)
      {
        _session = new PeachtreeSession();
      }

      //This hopefully shouldn't happen, unless we add a way to close the session without closing the company
      if (!((PeachtreeSession)_session).SessionActive)
      {
        //You must always use an application identifier from Sage, this identifies the running application internally
        ((PeachtreeSession)_session).Begin("YOUR-SAGE-APPLICATION-IDENTIFIER");
      }
    }

    /// <summary>
    /// Get the company identifier, which identifies the company to use when connecting to the account
    /// </summary>
    /// <returns></returns>
    private CompanyIdentifier GetCompanyIdentifier()
    {
      //Get list of companies available on the server
      var companies = ((PeachtreeSession)_session).CompanyList(ServerName);

      //Find the company we want to work with
      var company = companies.Cast<CompanyIdentifier>().FirstOrDefault(c => c.Path == CompanyPath);
      if (company != null)
        return company;

      throw new Exception($"No company found with name '{CompanyName}'.");
    }

    private string GetDatabaseName()
    {
      //We use the ODBC connection rather than the API raw because I want the test to run and to execute
      //quickly without the need for the company to be already open. The ODBC connection can just connect directly
      //to the company database instead, I can also get the database name this way :)

      //Get the dll / pervasive database ODBC name
      string databasePath = string.Empty;

      // The flag is true when this method started the session itself, not when one was already
      // open.
      var wasSessionOpen = false;
      if (_session == null || !((PeachtreeSession)_session).SessionActive)
      {
        StartSession();
        wasSessionOpen = true;
      }

      var id = GetCompanyIdentifier();
      databasePath = id.DatabaseName;

      //Close the session again if it was started here
      if (wasSessionOpen)
      {
        // Only the session started here is ended; the ODBC connection and COM company are left as they are.
        ((PeachtreeSession)_session).End();
        _session = null;
      }
      return databasePath;
    }

    private (bool LoginSuccess, string ErrorMessage) ComLogin()
    {
      string errorMessage = null;

      //The error code says:
      //Flags for PeachwAppl.OpenCompanySecure().
      //PEACHW_USE_LICENSED_USERS = 0x00000004
      //Force the application to use Peachtree security and limit the number of company logins based on the number of "Exclusive" modules stored in the application 
      //by the Accounting Connect/Payroll Connect setup program. This flag cannot be used for Premium Win, Standard Win or Quickbooks Win connections.

      //Open the company
      try
      {
        // Secure login is used only when both username and password are set; if either is missing,
        // the company is opened without credentials.
        if (!string.IsNullOrEmpty(CompanyUsername) && !string.IsNullOrEmpty(CompanyPassword))
        {
          _comApp.OpenCompanySecure(CompanyPath, CompanyUsername, CompanyPassword);
        }
        else
        {
          _comApp.OpenCompany(CompanyPath);
        }

        return (true, errorMessage);
      }
      catch (COMException ex)
      {
        // Only COM errors whose message starts with "Unable to" are treated as retryable login
        // failures; any other COM error propagates unchanged.
        if (ex.Message.StartsWith("Unable to"))
        {
          errorMessage = ex.Message;
        }
        else
        {
          throw;
        }
      }
      catch (Exception ex)
      {
        // Non-COM exceptions are wrapped, which also ends the retry loop in ComApp on the first
        // attempt.
        throw new Exception("An error occurred while attempting to login to Sage 50 US via the COM interface", ex);
      }

      return (false, errorMessage);
    }

        /// <summary>
        /// Is this connection considered valid for attempting to test
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
    {
      // CompanyName is required even though company lookup goes by CompanyPath.
      return (!string.IsNullOrEmpty(ServerName)
                && !string.IsNullOrEmpty(CompanyName)
                && !string.IsNullOrEmpty(CompanyPath));
    }

    /// <summary>
    /// Test the connection is valid and can be accessed outside the editor
    /// </summary>
    /// <param name="errorMsg">The error message (if any) encountered while testing</param>
    public override bool TestConnection(out string errorMsg)
    {
      errorMsg = string.Empty;
      var success = false;

      try
      {
        //Test /getting the connection interface
        success = Open(out errorMsg);

        // check to make sure that the ODBC connection is open
        if (success && !string.IsNullOrEmpty(OdbcPassword))
        {
          try
          {
            // A separate short-lived connection is used so the test leaves the cached
            // _dbConnection untouched.
            using (var conn = new System.Data.Odbc.OdbcConnection(ConnectionString))
            {
              conn.Open();
              success = true;
            }
          }
          catch (Exception ex)
          {
            errorMsg = $"There was a problem connecting to Sage 50 US via ODBC. {ex.Message}";
            success = false;
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions thrown by Open itself, such as no matching company, land here with success
        // still false.
        errorMsg = ex.Message;
        if (ex.InnerException != null)
          errorMsg += $" - {ex.InnerException.Message}";
      }
      finally
      {
        // The connection is always closed after a test, even on success, so a test never leaves a
        // session or company open.
        Close();
      }

      return success;
    }

    /// <summary>
    /// Check for equality of connections
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      if (obj == null || !(obj is Sage50USConnection))
        return false;

      var rc = (Sage50USConnection)obj;
      // Equality covers server, name and path, while the hash covers only the name, so equal
      // connections always share a hash code.
      return (rc.ServerName == ServerName && rc.CompanyName == CompanyName && rc.CompanyPath == CompanyPath);
    }

    /// <summary>
    /// Only check on company when comparing connections
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      return CompanyName != null ? CompanyName.GetHashCode() : 0;
    }

    string IDatabaseConnection.Type => base.Type;
  }
}
