// Stand-in for the vendor's content server (the real one can't be had). It serves the routes that the
// program's HttpRestClient (ServiceUrl) and HttpRestClient2 (TechsUrl) call, answering {Status, Message,
// Result}, from data.json and from what clients sent since it started (read counts, visits, feedback).
// Start: dotnet run --project stubs/server -- --urls http://127.0.0.1:5080
using System.Net;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
var gate = new object();

IResult Ok(object result) => Results.Ok(new Reply(true, "", result));
IResult Refuse(string message) => Results.Ok(new Reply(false, message, null));
// Items are numbered from 1 in the order they are sent, as the program's lists expect.
object[] Numbered(IEnumerable<TechItem> items) =>
    items.Select((t, i) => (object)new { t.Id, t.TypeId, Index = i + 1, t.Title, t.Count, t.Date }).ToArray();
TechItem FindTech(int id) => data.TechItems.FirstOrDefault(t => t.Id == id);

app.MapGet("api/HomePage/GetAllNews", () => Ok(data.News));
app.MapGet("api/HomePage/GetSingleNews", (int id) =>
    data.News.FirstOrDefault(n => n.Id == id) is { } news ? Ok(news) : Refuse("No such news"));
app.MapGet("api/ShowProducts/GetAllProducts", () => Ok(data.Products));
app.MapGet("api/ToolSheet/GetTypeToolSheet", (string type) => Ok(data.ToolSheets.Where(s => s.Type == type).ToList()));
app.MapGet("api/DataSheet/GetAllChipDataSheet", () => Ok(data.DataSheets));

app.MapGet("api/RequestCount/GetAllRequestCount", () => { lock (gate) return Ok(data.RequestCounts.ToList()); });
app.MapPost("api/RequestCount/UpdateRequestCount", () =>
{
    lock (gate)
    {
        var month = DateTime.Now.ToString("yyyy/MM", System.Globalization.CultureInfo.InvariantCulture);
        var row = data.RequestCounts.FirstOrDefault(r => r.Date == month);
        if (row == null)
            data.RequestCounts.Add(row = new RequestCount { Date = month });
        row.Count++;
        return Ok(row);
    }
});

app.MapGet("api/VersionData/GetVersionData", (string name) =>
    data.Versions.FirstOrDefault(v => v.Name == name) is { } version ? Ok(version) : Refuse("No such program"));

app.MapPost("api/FeedBack/AddFeedBack", (FeedBack feedBack) =>
{
    if (string.IsNullOrWhiteSpace(feedBack?.Title) || string.IsNullOrWhiteSpace(feedBack.Content))
        return Refuse("Title and content are required");
    lock (gate)
        data.FeedBacks.Add(feedBack);
    return Ok(null);
});

app.MapGet("Techs/GetAllType", () => Ok(data.TechTypes));
app.MapGet("Techs/GetTechsType", (int type) =>
{
    lock (gate) return Ok(Numbered(data.TechItems.Where(t => t.TypeId == type).OrderBy(t => t.Id)));
});
app.MapGet("Techs/GetSearchItems", (string keyword) =>
{
    lock (gate)
        return Ok(Numbered(data.TechItems.Where(t => !string.IsNullOrEmpty(keyword)
            && t.Title.Contains(keyword, StringComparison.OrdinalIgnoreCase))));
});
app.MapPost("Techs/UpdateTechsItemsCount", (int id) =>
{
    lock (gate)
    {
        if (FindTech(id) is not { } item)
            return Refuse("No such item");
        item.Count++;
        return Ok(item.Count);
    }
});
app.MapGet("Techs/GetHotTechsItems", () =>
{
    lock (gate) return Ok(Numbered(data.TechItems.OrderByDescending(t => t.Count).ThenBy(t => t.Id).Take(10)));
});
app.MapGet("api/Techs/GetNewView", () =>
{
    lock (gate) return Ok(Numbered(data.TechItems.OrderByDescending(t => t.Date, StringComparer.Ordinal).ThenByDescending(t => t.Id)));
});
app.MapGet("api/Techs/GetSearchId", (string keyword) =>
{
    var ids = (keyword ?? "").Split(',').Select(s => int.TryParse(s, out var id) ? id : 0).Distinct();
    lock (gate) return Ok(Numbered(ids.Select(FindTech).Where(t => t != null)));
});
app.MapGet("Techs/Show", (int id) =>
{
    if (FindTech(id) is not { } item)
        return Results.NotFound();
    var html = $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(item.Title)}</title></head>"
        + $"<body><h1>{WebUtility.HtmlEncode(item.Title)}</h1><p>{WebUtility.HtmlEncode(item.Date)}</p>"
        + $"<p>{WebUtility.HtmlEncode(item.Content)}</p></body></html>";
    return Results.Content(html, "text/html; charset=utf-8");
});

app.Run();

record Reply(bool Status, string Message, object Result);

class Data
{
    public List<News> News { get; set; } = new();
    public List<Product> Products { get; set; } = new();
    public List<ToolSheet> ToolSheets { get; set; } = new();
    public List<DataSheet> DataSheets { get; set; } = new();
    public List<RequestCount> RequestCounts { get; set; } = new();
    public List<VersionData> Versions { get; set; } = new();
    public List<FeedBack> FeedBacks { get; set; } = new();
    public List<TechType> TechTypes { get; set; } = new();
    public List<TechItem> TechItems { get; set; } = new();
}

class News { public int Id { get; set; } public string Title { get; set; } public string Date { get; set; } public string Content { get; set; } }
class Product
{
    public int Index { get; set; } public string Name { get; set; } public string Image { get; set; } public string Title { get; set; }
    public string Date { get; set; } public string Summary { get; set; } public string SysFeature { get; set; } public string CpuFeature { get; set; }
}
class ToolSheet { public string Type { get; set; } public string Name { get; set; } public string ToolSheetLink { get; set; } public string ToolSheetLinkEn { get; set; } }
class DataSheet { public string ChipName { get; set; } public string DataSheetLink { get; set; } public string DataSheetLinkEn { get; set; } }
class RequestCount { public string Date { get; set; } public int Count { get; set; } }
class VersionData
{
    public string Name { get; set; } public string LatestVersion { get; set; } public string DownLoadUri { get; set; }
    public string DownLoadUriEn { get; set; } public bool IsPopup { get; set; } public bool IsForce { get; set; }
}
class FeedBack { public string Title { get; set; } public string Content { get; set; } }
class TechType { public int TypeId { get; set; } public string Description { get; set; } }
class TechItem
{
    public int Id { get; set; } public int TypeId { get; set; } public string Title { get; set; } public int Count { get; set; }
    public string Date { get; set; } public string Content { get; set; }
}
