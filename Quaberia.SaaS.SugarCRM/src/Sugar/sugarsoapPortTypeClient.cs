// The client of the CRM's SOAP service (v4_1), with the operations the tasks call. The binding the
// endpoint name "sugarsoapPort" stood for (a basic HTTP binding) is made here, as no configuration
// file carries it.
namespace Quaberia.SaaS.SugarCRM.Sugar {
    using System.ServiceModel;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class sugarsoapPortTypeClient : System.ServiceModel.ClientBase<sugarsoapPortType> {
        
        public sugarsoapPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(remoteAddress)) {
        }
        
        public entry_value login(user_auth user_auth, string application_name, name_value[] name_value_list) {
            return base.Channel.login(user_auth, application_name, name_value_list);
        }
        
        public void logout(string session) {
            base.Channel.logout(session);
        }
        
        public int seamless_login(string session) {
            return base.Channel.seamless_login(session);
        }
        
        public get_entry_result_version2 get_entry(string session, string module_name, string id, string[] select_fields, link_name_to_fields_array[] link_name_to_fields_array, bool track_view) {
            return base.Channel.get_entry(session, module_name, id, select_fields, link_name_to_fields_array, track_view);
        }
        
        public get_entry_list_result_version2 get_entry_list(string session, string module_name, string query, string order_by, int offset, string[] select_fields, link_name_to_fields_array[] link_name_to_fields_array, int max_results, int deleted, bool favorites) {
            return base.Channel.get_entry_list(session, module_name, query, order_by, offset, select_fields, link_name_to_fields_array, max_results, deleted, favorites);
        }
        
        public get_entries_count_result get_entries_count(string session, string module_name, string query, int deleted) {
            return base.Channel.get_entries_count(session, module_name, query, deleted);
        }
        
        public get_entry_result_version2 get_relationships(string session, string module_name, string module_id, string link_field_name, string related_module_query, string[] related_fields, link_name_to_fields_array[] related_module_link_name_to_fields_array, int deleted, string order_by, int offset, int limit) {
            return base.Channel.get_relationships(session, module_name, module_id, link_field_name, related_module_query, related_fields, related_module_link_name_to_fields_array, deleted, order_by, offset, limit);
        }
        
        public new_set_relationship_list_result set_relationship(string session, string module_name, string module_id, string link_field_name, string[] related_ids, name_value[] name_value_list, int delete) {
            return base.Channel.set_relationship(session, module_name, module_id, link_field_name, related_ids, name_value_list, delete);
        }
        
        public new_set_entry_result set_entry(string session, string module_name, name_value[] name_value_list) {
            return base.Channel.set_entry(session, module_name, name_value_list);
        }
        
        public new_module_fields get_module_fields(string session, string module_name, string[] fields) {
            return base.Channel.get_module_fields(session, module_name, fields);
        }
        
        public module_list get_available_modules(string session, string filter) {
            return base.Channel.get_available_modules(session, filter);
        }
    }
}
