using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Npgsql;

namespace Social_Frenzy.Tests;

// One browser's visit to the running site (scripts/site start): its cookies, and the forms it sends.
public class Site
{
    public readonly HttpClient Http = new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
    {
        BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/")
    };
    public string Email = Guid.NewGuid().ToString("N") + "@example.org";
    public string FirstName = "F" + Guid.NewGuid().ToString("N")[..12];
    public int Id;
    private string token; // the anti-forgery token of the last page with a form


    public async Task<HttpResponseMessage> Post(string url, params string[] fields) =>
        await Http.PostAsync(url, new FormUrlEncodedContent(fields.Append("__RequestVerificationToken=" + token)
            .Select(f => f.Split('=', 2)).Select(f => KeyValuePair.Create(f[0], f[1]))));

    public async Task<string> Get(string url)
    {
        string page = await (await Http.GetAsync(url)).Content.ReadAsStringAsync();
        var found = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"");
        token = found.Success ? found.Groups[1].Value : token;
        return page;
    }

    public async Task<HttpResponseMessage> Upload(string url, string fileName)
    {
        var form = new MultipartFormDataContent { { new StringContent("photo of " + fileName), "file", fileName } };
        form.Add(new StringContent(token ?? ""), "__RequestVerificationToken");
        return await Http.PostAsync(url, form);
    }

    // The name under which an upload was saved, from the preview that the page shows of it.
    public static string Picture(string page) => Regex.Match(page, "src=\"/Images/([^\"]+)\" width=\"150\"").Groups[1].Value;

    // One value from the site's database (the connection string of src/Web.config).
    public static async Task<object> Scalar(string sql, params object[] values)
    {
        await using var connection = new NpgsqlConnection("Host=localhost;Database=social_frenzy;Username=social_frenzy;Password=social_frenzy");
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand(sql, connection);
        foreach (object value in values)
            command.Parameters.Add(new NpgsqlParameter { Value = value });
        return await command.ExecuteScalarAsync();
    }

    public async Task<HttpResponseMessage> SignUp() =>
        await Post("/Home/AddUser", "FirstName=" + FirstName, "LastName=Tester", "Email=" + Email, "Password=secret",
            "Day=1", "Month=2", "Year=1990", "Sex=Female");

    public async Task<HttpResponseMessage> SignIn(string password = "secret") =>
        await Post("/Home/ValidateUser", "Email=" + Email, "Password=" + password);

    // Posts a status and gives its id, from the newest post's "Show" link on the feed.
    public async Task<int> NewPost(string description)
    {
        await Post("/Post/AddPost", "PostType=Home", "Description=" + description);
        return int.Parse(Regex.Match(await Get("/Home/Home"), @"ShowPost\?uid=\d+&amp;pid=(\d+)").Groups[1].Value);
    }

    public async Task<HttpResponseMessage> Comment(Site owner, int post, string description, string view = "Home") =>
        await Post("/Comment/AddComment", "UserId=" + owner.Id, "PostId=" + post, "Description=" + description, "View=" + view);

    public static string Location(HttpResponseMessage response) => response.Headers.Location?.OriginalString;

    // A new user, signed up and signed in (on the feed, where the sign-in leads), with the id that the people search gives.
    public static async Task<Site> NewUser()
    {
        var site = new Site();
        await site.SignUp();
        Assert.Equal("/Home/Home", Location(await site.SignIn()));
        await site.Get("/Home/Home");
        var found = JsonDocument.Parse(await site.Get("/Home/AutoCompleteFriend?term=" + site.FirstName)).RootElement;
        site.Id = found[0].GetProperty("id").GetInt32();
        return site;
    }
}
