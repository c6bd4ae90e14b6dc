using System;

namespace Quaberia.Ecommerce.AmazonSpApi.Api
{
    /// <summary>
    /// Names one operation as "ClassName.MethodName", e.g. "TokensApi.CreateRestrictedDataToken";
    /// the client sets Type to the API class so the operation's RateLimit attribute can be read.
    /// </summary>
    public class CallInfo
    {
        public string Call { get; private set; }

        public string Class { get; private set; }

        public string Method { get; private set; }

        public Type Type { get; set; }

        public CallInfo(string call)
        {
            Call = call;

            var dot = call.IndexOf('.');
            Class = dot < 0 ? call : call.Substring(0, dot);
            Method = dot < 0 ? null : call.Substring(dot + 1);
        }

        public override string ToString()
        {
            return Call;
        }
    }
}
