// Stands in for the Talteto APIs: the in-memory data of the stand-in server, loaded from seed.json.
// Dates in the seed are written around its "baseDate" and moved by whole days to today on load,
// so "tomorrow" in the seed stays tomorrow.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Talteto.Backend.Weblog;

namespace TaltetoApi
{
    public class User
    {
        public string UserName, UniqueId, GivenName, FamilyName, Email, Mobile, Phone, ThumbnailPhoto, GdprAckedRelease;
        public DateTime? GdprAckDate;
        public List<string> Restaurants = new List<string>();
    }

    public class Release
    {
        public string ApplKey, DeployKey, AppState, ReleaseKey;
    }

    /// <summary>A product (shipping unit) of the assortment.</summary>
    public class Product
    {
        public string SuKey, SuId, LongDescr, Temp, SuUom, IndUom, Group, MainGroup, SubGroup, Weight, Info;
        public double Ind2Su = 1, Price;
        public int Bbd = 10, MinQty = 0, MaxQty = 999, Factor = 1;
    }

    public class Line
    {
        public int Id, Version = 1;
        public string SuKey;
        public double Qty, Invoiced, Delivered;
        public string State = "OPEN", CnsState;
        /// <summary>Set when the restaurant declined to claim a delivery line's difference.</summary>
        public string ClaimState;
    }

    public class Order
    {
        public int Id, Version = 1;
        public string Key, Type = "CUSTORD", Group, State = "OPEN", ReviewedBy;
        public DateTime DeliDate, OrdDate;
        public List<Line> Lines = new List<Line>();
    }

    public class Delivery
    {
        public int Id, Version = 1;
        public string Key, State = "OPEN", Group, ReviewedBy, CnsState;
        public DateTime Date;
        public DateTime? ReviewedAt;
        public List<Line> Lines = new List<Line>();
        public List<Line> Blocked = new List<Line>();
    }

    public class Template
    {
        public int Id, Version = 1;
        public string ShortDescr, LongDescr;
        public DateTime? LastOrdDate;
        public List<Line> Lines = new List<Line>();
    }

    public class Restaurant
    {
        public string ClocKey, CustKey, LdeKey, DistKey, DcKey, SuppKey, LongDescr, TimeZone, Locale, ContextClass = "CUST";
        public List<string> Privileges = new List<string>();
        public List<Order> Orders = new List<Order>();
        public List<Delivery> Deliveries = new List<Delivery>();
        public List<Template> Templates = new List<Template>();
        public List<Line> Basket = new List<Line>();
        public List<CustClaim> Claims = new List<CustClaim>();
        public Dictionary<int, List<ImageData>> ClaimImages = new Dictionary<int, List<ImageData>>();
        /// <summary>Claim id → the delivery line it is about.</summary>
        public Dictionary<int, int> ClaimLines = new Dictionary<int, int>();
        public List<StaticContentOverview> News = new List<StaticContentOverview>();
        public List<StaticContent> Documents = new List<StaticContent>();
        public List<BusinessEvent> Events = new List<BusinessEvent>();
        public List<LocalEventView> LocalEvents = new List<LocalEventView>();
        public List<PromoQuestDetList> PromoReturns = new List<PromoQuestDetList>();
        public List<CustRetReqChildAid> ChildAid = new List<CustRetReqChildAid>();
        public List<BusinessChangeLog> ChangeLogs = new List<BusinessChangeLog>();
    }

    public class Seed
    {
        public DateTime BaseDate;
        public List<User> Users = new List<User>();
        public List<Restaurant> Restaurants = new List<Restaurant>();
        public List<Release> Releases = new List<Release>();
        public List<Product> Products = new List<Product>();
        public LookupList Lookups;
        public CustClaimMasterData ClaimMasterData;
        public List<StaticContent> Handbook = new List<StaticContent>();
        /// <summary>The privacy statement users must acknowledge (DeployKey, ReleaseKey, ReleaseDate).</summary>
        public GDPRAckRetReq Gdpr;
        public List<JObject> Languages = new List<JObject>();
        public string TranslationVersion = "1";
        /// <summary>Per culture, the texts that differ from en-US; the other keys keep the English text.</summary>
        public Dictionary<string, Dictionary<string, string>> Translations = new Dictionary<string, Dictionary<string, string>>();
        public JToken ContactUs;
        public JObject Transport;
    }

    public class Store
    {
        public Seed Seed;
        public string SeedFolder;
        /// <summary>Signs the tokens; kept in token.key in the data folder, so a token stays valid across restarts until it expires.</summary>
        private byte[] _tokenKey;
        private readonly HashSet<string> _revoked = new HashSet<string>();
        private int _nextId = 900000;

        /// <summary>Where the server keeps its data as the calls change it, and its token key: $ELROVO_DATA/server (the app's data folder), else &lt;temp&gt;/elrovo-data/server.</summary>
        private string _dataFolder;

        /// <summary>
        /// "{server}" in the seed becomes the server's own address (links to documents). The data kept
        /// by an earlier run with the same data folder (state.json) is loaded instead of the seed.
        /// </summary>
        public static Store Load(string seedPath, string serverUrl)
        {
            var data = Environment.GetEnvironmentVariable("ELROVO_DATA");
            var dataFolder = Path.Combine(string.IsNullOrEmpty(data) ? Path.Combine(Path.GetTempPath(), "elrovo-data") : data, "server");
            Directory.CreateDirectory(dataFolder);
            var statePath = Path.Combine(dataFolder, "state.json");
            var state = File.Exists(statePath) ? JObject.Parse(File.ReadAllText(statePath)) : null;
            var json = (JObject)state?["Seed"] ?? JObject.Parse(File.ReadAllText(seedPath).Replace("{server}", serverUrl.TrimEnd('/')));
            var baseDate = (DateTime)(json["baseDate"] ?? json["BaseDate"]);
            ShiftDates(json, DateTime.Today - baseDate.Date);
            var seed = json.ToObject<Seed>(JsonSerializer.Create(new JsonSerializerSettings { DateParseHandling = DateParseHandling.DateTime }));
            seed.BaseDate = DateTime.Today;
            var store = new Store { Seed = seed, SeedFolder = Path.GetDirectoryName(Path.GetFullPath(seedPath)), _dataFolder = dataFolder, _nextId = (int?)state?["NextId"] ?? 900000 };
            var keyPath = Path.Combine(dataFolder, "token.key");
            if (!File.Exists(keyPath)) File.WriteAllBytes(keyPath, RandomNumberGenerator.GetBytes(32));
            store._tokenKey = File.ReadAllBytes(keyPath);
            return store;
        }

        /// <summary>Moves every date-time string of the seed (yyyy-MM-ddTHH:mm...) by the same number of days.</summary>
        private static void ShiftDates(JContainer token, TimeSpan shift)
        {
            foreach (var value in token.DescendantsAndSelf().OfType<JValue>().ToList())
            {
                if (value.Type == JTokenType.Date)
                    value.Value = ((DateTime)value.Value).Add(shift);
                else if (value.Type == JTokenType.String && ((string)value.Value).Length >= 16 && ((string)value.Value)[10] == 'T'
                    && DateTime.TryParse((string)value.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var date))
                    value.Value = date.Add(shift).ToString("o", CultureInfo.InvariantCulture);
            }
        }

        public int NewId() => ++_nextId;

        /// <summary>Keeps the data as the last call left it (state.json in the data folder).</summary>
        public void Save() => File.WriteAllText(Path.Combine(_dataFolder, "state.json"), JsonConvert.SerializeObject(new { Seed, NextId = _nextId }));

        public User FindUser(string userName) =>
            string.IsNullOrWhiteSpace(userName) ? null
                : Seed.Users.FirstOrDefault(u => string.Equals(u.UserName, userName.Trim(), StringComparison.OrdinalIgnoreCase));

        /// <summary>"{user name}|{expiry, unix seconds}" in hex, a dot, and its signature.</summary>
        public string IssueToken(User user, int seconds)
        {
            var payload = Convert.ToHexString(Encoding.UTF8.GetBytes(user.UserName + "|" + DateTimeOffset.UtcNow.AddSeconds(seconds).ToUnixTimeSeconds()));
            return payload + "." + Sign(payload);
        }

        private string Sign(string payload) => Convert.ToHexString(HMACSHA256.HashData(_tokenKey, Encoding.UTF8.GetBytes(payload)));

        public void RevokeToken(string token)
        {
            if (token != null) _revoked.Add(token);
        }

        public User UserOfToken(string token)
        {
            var parts = token?.Split('.');
            if (parts?.Length != 2 || parts[1] != Sign(parts[0])) return null;
            lock (this) if (_revoked.Contains(token)) return null;
            var claims = Encoding.UTF8.GetString(Convert.FromHexString(parts[0])).Split('|');
            return long.Parse(claims[1]) > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? FindUser(claims[0]) : null;
        }

        public Restaurant Restaurant(string clocKey) => Seed.Restaurants.FirstOrDefault(r => r.ClocKey == clocKey);

        public Product Product(string suKeyOrId) =>
            Seed.Products.FirstOrDefault(p => p.SuKey == suKeyOrId || p.SuId == suKeyOrId);

        /// <summary>en-US comes from the app's own en-US.json; other cultures overlay their texts on it.</summary>
        public Dictionary<string, string> Translations(string culture)
        {
            var english = EnglishTexts();
            if (culture.Equals("en-us", StringComparison.OrdinalIgnoreCase)) return english;
            var texts = Seed.Translations.FirstOrDefault(t => t.Key.Equals(culture, StringComparison.OrdinalIgnoreCase)).Value;
            if (texts == null) return null;
            var result = new Dictionary<string, string>(english);
            foreach (var text in texts) result[text.Key] = text.Value;
            return result;
        }

        private Dictionary<string, string> EnglishTexts()
        {
            var result = new Dictionary<string, string>();
            var path = new[] { Path.Combine(SeedFolder, "en-US.json"), Path.Combine(AppContext.BaseDirectory, "en-US.json"),
                Path.Combine(SeedFolder, "../../Talteto.Shared/src/Localization/en-US.json") }.FirstOrDefault(File.Exists);
            if (path == null) return result;
            // The app's file: {"language_id":..,"records":[{"name":..,"value":..},..]}; the first of a name wins.
            foreach (var record in JObject.Parse(File.ReadAllText(path))["records"] ?? new JArray())
            {
                var name = (string)record["name"];
                if (name != null && !result.ContainsKey(name)) result[name] = (string)record["value"];
            }
            return result;
        }
    }
}
