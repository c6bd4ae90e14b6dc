/*
 * Task that asks Sugar CRM how many records in a module match the given criteria, and returns that
 * number as its output value. It opens the connection through SugarBase.Connect, then makes a
 * single get_entries_count call using the connection's session id.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SaaS.SugarCRM.Sugar;

namespace Quaberia.SaaS.SugarCRM
{
	[Serializable]
	[AllowedLicensedComponent("Quaberia.Dashboards.SugarCrm.dll")]
	public class SugarCRMCount : SugarBase
	{
		#region Properties

		public QuaberiaObject ModuleName { get; set; }
		public QuaberiaObject Criteria { get; set; }
		public bool IncludeDeleted { get; set; }

		#endregion

		#region Constructor

		public SugarCRMCount()
		{
			base.Name = "Sugar CRM Count";

			ModuleName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			Criteria = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			IncludeDeleted = false;
		}

		#endregion

		#region Methods

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject output = new QuaberiaObject();

			try
			{
				if (Connect())
				{
					//Retrieve count of records
					sugarsoapPortTypeClient soapClient = _connection.GetSugarSoapPortTypeClient();
					// IncludeDeleted is sent as 1 or 0.
					get_entries_count_result result = soapClient.get_entries_count(_connection.SessionId, ModuleName, Criteria, IncludeDeleted ? 1 : 0);
					output.Value = result.result_count;
					base.LastResult = ResultCode.Success;
				}
				else
				{
					base.LastResult = ResultCode.Fail;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				base.LastResult = ResultCode.Fail;
			}
			progress.Complete();
			return output;
		}

		#endregion
	}
}
