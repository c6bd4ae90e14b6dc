/*
 * Handles lines that belong to a journal. Every path is nested under journals(parentId), so
 * callers always need the journal id as well as any line id. Reads use Get, creation uses Post and
 * changes use Patch on the shared client.
 */
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient
{
    /// <summary>
    /// Provides functionality of the <see cref="JournalLine">JournalLine</see> object.
    /// </summary>
    public class JournalLineApi : BaseApi, IGettableChildApi<JournalLine>, ICreateableChildApi<JournalLine>, IUpdateableChildApi<JournalLine>
    {
        public JournalLineApi(Dynamics365BusinessCentralClient apiClient) : base(apiClient)
        {
        }

        public JournalLine Get(string parentId, string id, ODataParameters parameters = null)
        {
            // Journal j and line l give journals(j)/journalLines(l). Unlike default dimensions,
            // the line key here is the line id alone.
            return ApiClient.Get<JournalLine>($"journals({parentId})/journalLines({id})", parameters);
        }

        public ListResponse<JournalLine> List(string parentId, ODataParameters parameters = null)
        {
            return ApiClient.Get<ListResponse<JournalLine>>($"journals({parentId})/journalLines", parameters);
        }

        public JournalLine Create(string parentId, JournalLine record)
        {
            return ApiClient.Post<JournalLine>($"journals({parentId})/journalLines", record);
        }

        public JournalLine Update(string parentId, JournalLine record)
        {
            // The journal comes from parentId and the line key comes from record.Id. The record
            // itself is sent as the body.
            return ApiClient.Patch<JournalLine>($"journals({parentId})/journalLines({record.Id})", record);
        }
    }
}
