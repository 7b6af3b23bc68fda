namespace Social_Frenzy.Tests;

public class VisitorTests
{
    [Fact]
    public async Task LandingPageIsServedThroughTheDefaultRouteAndTheKernel()
    {
        string page = await new Site().Get("/");
        Assert.Contains("action=\"/Home/ValidateUser\"", page);
        Assert.Contains("action=\"/Home/AddUser\"", page);
    }

    [Fact]
    public async Task CheckEmailTellsWhetherTheAddressIsTaken()
    {
        var site = new Site();
        Assert.Equal("false", await site.Get("/Home/CheckEmail?Email=" + site.Email));
        await site.SignUp();
        Assert.Equal("true", await site.Get("/Home/CheckEmail?Email=" + site.Email));
    }

    [Fact]
    public async Task SignUpThenSignInLandsOnTheNewsFeed()
    {
        var site = new Site();
        Assert.Equal("/", Site.Location(await site.SignUp()));
        Assert.Equal("/Home/Home", Site.Location(await site.SignIn()));
        Assert.Contains(site.FirstName + " Tester", await site.Get("/Home/Home"));
        Assert.DoesNotContain("secret", (string)await Site.Scalar("SELECT \"Password\" FROM \"Users\" WHERE \"Email\" = $1", site.Email));
    }

    [Fact]
    public async Task AWrongPasswordShowsTheSignInFormWithAMessage()
    {
        var site = new Site();
        await site.SignUp();
        string page = await (await site.SignIn("wrong")).Content.ReadAsStringAsync();
        Assert.Contains("Invalid username or password.", page);
        Assert.Contains("action=\"/Home/ValidateUser\"", page);
    }

    [Fact]
    public async Task ATakenAddressShowsTheSignUpPageAgain()
    {
        var site = await Site.NewUser();
        string page = await (await new Site { Email = site.Email }.SignUp()).Content.ReadAsStringAsync();
        Assert.Contains("already taken", page);
        Assert.Contains("action=\"/Home/AddUser\"", page);
    }

    [Fact]
    public async Task LogoutClearsTheSession()
    {
        var site = await Site.NewUser();
        Assert.Contains("action=\"/Home/ValidateUser\"", await site.Get("/Home/Logout"));
        string feed = await site.Get("/Home/Home");
        Assert.DoesNotContain(site.FirstName, feed);
        Assert.Contains("action=\"/Home/ValidateUser\"", feed);
    }
}
