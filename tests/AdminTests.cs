using System.Diagnostics;

namespace Social_Frenzy.Tests;

// The administrator's pages, for an administrator made the way the README says.
public class AdminTests
{
    private static async Task<Site> NewAdmin()
    {
        var admin = await Site.NewUser();
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "scripts", "site")))
            root = Path.GetDirectoryName(root);
        var make = Process.Start(new ProcessStartInfo("bash", ["scripts/site", "admin", admin.Email]) { WorkingDirectory = root });
        await make.WaitForExitAsync();
        Assert.Equal(0, make.ExitCode);
        Assert.Equal("/Admin/Users", Site.Location(await admin.SignIn()));
        return admin;
    }

    [Fact]
    public async Task AnAdministratorSeesTheCountsAndTheUsers()
    {
        var ann = await Site.NewUser();
        var admin = await NewAdmin();
        string users = await admin.Get("/Admin/Users");
        Assert.Matches(@"[1-9]\d* users · \d+ posts · \d+ photos", users);
        Assert.Contains($"<td>{ann.FirstName} Tester</td>", users);
        Assert.DoesNotContain(admin.Email, users);
        Assert.Equal("/", Site.Location(await ann.Http.GetAsync("/Admin/Users")));
    }

    [Fact]
    public async Task DeletingAPostTakesItsCommentsLikesAndNotifications()
    {
        var ann = await Site.NewUser();
        var bob = await Site.NewUser();
        int post = await ann.NewPost("Against the rules");
        await bob.Comment(ann, post, "Indeed");
        await bob.Http.GetAsync($"/Like/AddLike?cid=0&pid={post}&uid={ann.Id}&name=Post&view=Home");
        var admin = await NewAdmin();
        Assert.Contains("Against the rules</p>", await admin.Get("/Admin/Posts/" + ann.Id));
        Assert.Equal("/Admin/Posts/" + ann.Id, Site.Location(await admin.Http.GetAsync("/Admin/DeletePost/" + post)));
        Assert.DoesNotContain("Against the rules", await admin.Get("/Admin/Posts/" + ann.Id));
        Assert.DoesNotContain("commented on your post", await ann.Get("/Home/Home") + await ann.Get("/Home/Notifications"));
    }

    [Fact]
    public async Task LogoutSendsTheAdministratorToTheLandingPage()
    {
        var admin = await NewAdmin();
        Assert.Equal("/", Site.Location(await admin.Http.GetAsync("/Admin/Logout")));
        Assert.Equal("/", Site.Location(await admin.Http.GetAsync("/Admin/Users")));
    }
}
