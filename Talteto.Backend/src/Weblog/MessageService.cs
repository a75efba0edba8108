namespace Talteto.Backend.Weblog
{
    #pragma warning disable // Disable all warnings
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    /// <summary>
    /// Serializes a message topic.
    /// </summary>
    public class MessageTopic 
    {
        /// <summary>
        /// Gets or sets the topicId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("topicId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? TopicId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("extTopicKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExtTopicKey { get; set; }

        [Newtonsoft.Json.JsonProperty("posts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<MessagePost> Posts { get; set; }
 
        [Newtonsoft.Json.JsonProperty("messageTypeKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MessageTypeKey { get; set; }

        [Newtonsoft.Json.JsonProperty("stateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StateKey { get; set; }

        [Newtonsoft.Json.JsonProperty("shortDescr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDescr { get; set; }

        [Newtonsoft.Json.JsonProperty("userMod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserMod { get; set; }

        [Newtonsoft.Json.JsonProperty("dateMod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateMod { get; set; }

        [Newtonsoft.Json.JsonProperty("userGen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserGen { get; set; }

        [Newtonsoft.Json.JsonProperty("dateGen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateGen { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    /// <summary>
    /// Serializes a message post.
    /// </summary>
    public class MessagePost 
    {
        /// <summary>
        /// Gets or sets the postId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("postId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? PostId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("postType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PostType { get; set; }

        [Newtonsoft.Json.JsonProperty("isReadSW", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsReadSW { get; set; }

        [Newtonsoft.Json.JsonProperty("postText", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PostText { get; set; }

        [Newtonsoft.Json.JsonProperty("userMod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserMod { get; set; }

        [Newtonsoft.Json.JsonProperty("dateMod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateMod { get; set; }

        [Newtonsoft.Json.JsonProperty("userGen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UserGen { get; set; }

        [Newtonsoft.Json.JsonProperty("dateGen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTime? DateGen { get; set; }
}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    /// <summary>
    /// Serializes an JSON with status information.
    /// </summary>
    public class ApiResponseOfMessageTopic 
    {
        /// <summary>
        /// Gets or sets the apiReturnInfo
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MessageTopic ApiReturnObject { get; set; }

        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }}
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    /// <summary>
    /// Serializes an JSON with status information.
    /// </summary>
    public class ApiResponseOfMessagePost 
    {
        /// <summary>
        /// Gets or sets the apiReturnInfo
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiReturnInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApiReturnInfo ApiReturnInfo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("apiReturnObject", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public MessagePost ApiReturnObject { get; set; }

        [Newtonsoft.Json.JsonProperty("apiApplicationObjectList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.Dictionary<string, object> ApiApplicationObjectList { get; set; }}
    
#pragma warning restore // Enable all warnings
}
