namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DistTripStopRegisteredBarcodes
    {
        /// <summary>
        ///     Одноходовые тары зарегистрированные на этапе
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("oneWayEmptys", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<RegisteredBarcode> OneWayEmptys { get; set; }
    
        /// <summary>
        ///     Многоходовые тары зарегистрированные на этапе
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("childAidBags", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<RegisteredBarcode> ChildAidBags { get; set; }
    
    }
}
