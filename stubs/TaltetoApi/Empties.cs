// Stands in for the outside image-counting service of returned empties (DriverEmptiesApiBaseAddress,
// "{server}/empties/{0}"), which counts crates and pallets on a photo by image recognition that can't
// be had here. POST images takes the photo (JSON: image, country, customer, location_id, datetime; a
// Token header) and answers its id first; POST countings takes {"image_id"} and answers a counting of
// that image with no counts: the stand-in recognises nothing, so the driver enters the numbers by hand.
using Newtonsoft.Json.Linq;

namespace TaltetoApi
{
    public partial class Api
    {
        private readonly Dictionary<string, JObject> _emptiesImages = new Dictionary<string, JObject>();

        public void MapEmpties()
        {
            _app.MapPost("/empties/{resource}", async (HttpContext http, string resource) =>
            {
                if (string.IsNullOrEmpty(http.Request.Headers["Token"].ToString())) { await Write(http, new Reply(401, new { error = "no token" })); return; }
                JObject body;
                try { body = JObject.Parse(await new StreamReader(http.Request.Body).ReadToEndAsync()); }
                catch (Newtonsoft.Json.JsonException) { await Write(http, new Reply(400, new { error = "no JSON body" })); return; }
                object reply;
                lock (_emptiesImages)
                {
                    if (resource == "images")
                    {
                        if (string.IsNullOrEmpty((string)body["image"])) reply = new Reply(400, new { error = "no image" });
                        else
                        {
                            var id = Guid.NewGuid().ToString("N");
                            _emptiesImages[id] = body;
                            reply = new Reply(201, new { image_id = id, datetime = DateTime.UtcNow });
                        }
                    }
                    else if (resource == "countings")
                        reply = _emptiesImages.ContainsKey((string)body["image_id"] ?? "")
                            ? new Reply(201, new { counting_id = Guid.NewGuid().ToString("N"), image_id = (string)body["image_id"], counts = new object[0], model_version = "stand-in", datetime = DateTime.UtcNow })
                            : new Reply(404, new { error = "unknown image" });
                    else reply = new Reply(404);
                }
                await Write(http, reply);
            });
        }
    }
}
