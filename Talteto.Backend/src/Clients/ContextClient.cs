namespace Talteto.Backend.Context
{
    using System;
    using System.Collections.ObjectModel;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// Client of the Context API: the user's contexts, the released app versions and the
    /// authorisation context. Routes, query names and bodies: ApiRoutes.Context.
    /// </summary>
    public class ContextClient : ApiClientBase
    {
        public ContextClient(Uri baseAddress, TimeSpan timeout, DelegatingHandler handler)
            : base(baseAddress, timeout, handler)
        {
        }

        public Task<SwaggerResponse<AuthCtx>> Authorization_GetAuthCtxAsync() =>
            SendAsync<AuthCtx>(ApiRoutes.Context.Authorization_GetAuthCtx, null);

        public Task<SwaggerResponse<ObservableCollection<TaltetoContext>>> Context_GetContextAsync(string displayId, string applKey, string envKey) =>
            SendAsync<ObservableCollection<TaltetoContext>>(ApiRoutes.Context.Context_GetContext, null, Q("displayId", displayId), Q("applKey", applKey), Q("envKey", envKey));

        public Task<SwaggerResponse<ObservableCollection<ReleasedObject>>> ReleasedObject_GetContextAsync(string applKey, string deployKey, string appState) =>
            SendAsync<ObservableCollection<ReleasedObject>>(ApiRoutes.Context.ReleasedObject_GetContext, null, Q("applKey", applKey), Q("deployKey", deployKey), Q("appState", appState));

    }

    /// <summary>The privileges of the signed-in user.</summary>
    public class AuthCtx
    {
        [Newtonsoft.Json.JsonProperty("privileges", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ObservableCollection<string> Privileges { get; set; }
    }

    /// <summary>One context the user may work in: its class (e.g. "dc", "cust") and its data.</summary>
    public class TaltetoContext
    {
        [Newtonsoft.Json.JsonProperty("contextClass", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContextClass { get; set; }

        [Newtonsoft.Json.JsonProperty("contextData", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ContextData ContextData { get; set; }
    }

    /// <summary>A released version of an app; ReleaseKey is "Y" or a version such as "3.1.0".</summary>
    public class ReleasedObject
    {
        [Newtonsoft.Json.JsonProperty("releaseKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ReleaseKey { get; set; }
    }
}
