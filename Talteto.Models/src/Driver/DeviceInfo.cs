namespace Talteto.Models.Driver
{
    /// <summary>
    /// Device details sent with a trip allocation; every value is a free-form string.
    /// </summary>
    public class DeviceInfo
    {
        public string DeviceModel { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceName { get; set; }
        public string DeviceVersion { get; set; }
        public string DevicePlatform { get; set; }
        public string DeviceIdiom { get; set; } //User Interface Idiom
        public string DeviceType { get; set; } //Form factor for the device  Phone   Tablet   Desktop   TV   Watch    Car
    }
}
