namespace Talteto.Backend.Driver
{
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.0.23.0 (Newtonsoft.Json v11.0.0.0)")]
    public class DayTripPlan
    {
        /// <summary>
        ///     Информационная сущность, предназначена для хранения простой информации о курьере.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("driver", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Driver Driver { get; set; }
    
        /// <summary>
        ///     Коллекция информационных сущностей, предназначена для хранения рейса вместе с информацией о приложении, на котором зарегистрирован рейс и информацией о телефоне.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("distTrips", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.ObjectModel.ObservableCollection<TripWithAllocation> DistTrips { get; set; }
    
    }
}
