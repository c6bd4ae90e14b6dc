/*
 * Static helpers for the SDK connection code. They turn a failed SDKResult into a readable message
 * through a fixed lookup table. They run an optional value through a setter and rewrap any failure
 * with the field's name and value. They also trim account numbers to the length configured in the
 * open company. That length is read from the database once and kept in a static cache shared by
 * all callers; ClearCachedData drops it, so the next ParseAccountNumber call reads it again from
 * whichever company is then open.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Helpers
{
    using System;
    using System.Collections.Generic;
    
    using SimplySDK.Support;
    using SDKInstanceManager = SimplySDK.SDKInstanceManager;

    public static class GeneralHelper
    {
        /// <summary>
        /// Cached account number length; null means it has not been read yet, so ParseAccountNumber
        /// will query the database on its next call.
        /// </summary>
        private static short? _accountNumberLength = null;

        /// <summary>
        /// Looks the result up in errorMsgs; any result without an entry there gets the generic
        /// could-not-connect message instead.
        /// </summary>
        public static string GetErrorMessageFromSDKResult(SDKInstanceManager.SDKResult result)
        {
            if (errorMsgs.ContainsKey(result))
            {
                return errorMsgs[result];
            }
            else
            {
                return "Could not connect to the company with the details provided.";
            }
        }

	    /// <summary>
	    /// Calls the setter only when the value is not null, so a null leaves the target untouched.
	    /// Any exception from the setter is rethrown with the field name and value added, and the
	    /// original is kept as the inner exception. For example, a setter failing with "Too long"
	    /// for fieldName "Name" and value "ABC" gives "Unable to set Name to 'ABC': Too long".
	    /// </summary>
	    public static void SetField<TValue>(Action<TValue> fieldSetter, TValue value, string fieldName)
	    {
		    if (value != null)
		    {
			    try
			    {
				    fieldSetter(value);
			    }
			    catch (Exception ex)
			    {
				    throw new Exception($"Unable to set {fieldName} to '{value}': {ex.Message}", ex);
			    }
		    }
	    }

		/// <summary>
		/// On the first call after start-up or after ClearCachedData, reads nActNumLen from
		/// tCompOth and caches it. The value's text is then cut to that many characters: with a
		/// length of 4, 10600000 becomes "1060", and text no longer than the length comes back
		/// unchanged.
		/// </summary>
		public static string ParseAccountNumber(object dbValue)
		{
			if (!_accountNumberLength.HasValue)
			{
				var helper = new SDKDatabaseUtility();
				_accountNumberLength = (short)helper.RunScalerQuery("SELECT nActNumLen FROM tCompOth");
			}

			string s = dbValue.ToString();

			if (s != null && s.Length > _accountNumberLength.Value)
			{
				return s.Substring(0, _accountNumberLength.Value);
			}

			return s;
		}

		/// <summary>
		/// Maps SDK open-database results to the texts shown to the user; a result given an entry
		/// here gets its own message instead of the generic one.
		/// </summary>
		private static Dictionary<SDKInstanceManager.SDKResult, string> errorMsgs =
            new Dictionary<SDKInstanceManager.SDKResult, string>
            {
                {SDKInstanceManager.SDKResult.Failed, "Failed."},
                {SDKInstanceManager.SDKResult.DifferentDatabaseIsOpenError, "A different database is already open."},
                {SDKInstanceManager.SDKResult.InvalidConnectionManagerAuthentication, "Invalid connection manager authentication."},
                {SDKInstanceManager.SDKResult.ErrorCommunicatingWithConnectionManager, "Error communicating with connection manager."},
                {SDKInstanceManager.SDKResult.FailedNoConnectionManagerExists, "No Connection Manager exists."},
                {SDKInstanceManager.SDKResult.FailedNotEnoughPortsAvailable, "All the ports have been used."},
                {SDKInstanceManager.SDKResult.FailedNotEnoughSimultaneousConnections, "The number of simultaneous connections is over limit."},
                {SDKInstanceManager.SDKResult.FailedWrongConnectionManagerVersion, "Connection manager version is incorrect."},
                {SDKInstanceManager.SDKResult.CompanyFailedToOpenWithoutValidMappedPath, "There is an error connecting to the database."},
                {SDKInstanceManager.SDKResult.NetworkShareNotFound, "The network share is not found."},
                {SDKInstanceManager.SDKResult.FailedReadOnlyOrAccessViolation, "One or more files or folders are read-only or do not sufficient access rights."},
                {SDKInstanceManager.SDKResult.FailedConnectingToRemoteDataAccessDatabase, "A Remote Data Access connection could not be established while connecting to the database."},
                {SDKInstanceManager.SDKResult.CompanyFailedToOpenWithSuppliedSecuritySettings, "There is an error opening the database with the supplied security settings."},
                {SDKInstanceManager.SDKResult.ErrorClosingMySQLServer, "Error closing MySQL server."},
                {SDKInstanceManager.SDKResult.ErrorInitializingMySQLServer, "Error initializing MySQL server."},
                {SDKInstanceManager.SDKResult.FailedInitializingMySQLServer, "Not enough memory to initialize MySQL server."},
                {SDKInstanceManager.SDKResult.FailedMySQLServerClosedAfterInitialization, "MySQL server has closed after initialization."},
                {SDKInstanceManager.SDKResult.FailedMySQLServerConnectionTimeout, "Timeout on establishing a connection to MySQL server."},
                {SDKInstanceManager.SDKResult.FailedNotRemoteDataAccessDatabase, "File is not a Remote Data Access Database."},
                {SDKInstanceManager.SDKResult.FailedPathOrFileNameNotFound, "File and/or file path does not exist."},
                {SDKInstanceManager.SDKResult.FailedRequestDisallowedInRdaMode, "Your request is not allowed while Remote Data Access database is opened in read only-mode."},
                {SDKInstanceManager.SDKResult.UserFailedToLogOn, "User failed to log on."},
                {SDKInstanceManager.SDKResult.FailedSageIdAuthenticationRequired, "Sage Id authentication is required."}

            };

        /// <summary>
        /// Resets all cached values from the database.
        /// </summary>
        public static void ClearCachedData()
        {
            // The next ParseAccountNumber call will query the currently open company again instead
            // of reusing the old length.
            _accountNumberLength = null;
        }
    }
}
