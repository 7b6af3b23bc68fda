namespace Social_Frenzy.Tests;

// The signed-in user's own profile, photos and friends.
public class ProfileTests
{
    [Fact]
    public async Task TheProfileFormEditsTheDetailsAndThePassword()
    {
        var ann = await Site.NewUser();
        Assert.Contains("City: none", await ann.Get("/Home/Profile"));
        string page = await (await ann.Post("/Home/SubmitForm", "FirstName=Annie", "City=Paris", "Work=Bakery", "Study=Art", "Password=changed")).Content.ReadAsStringAsync();
        Assert.Contains("Annie Tester", page);
        Assert.Contains("City: Paris · Work: Bakery · Study: Art", page);
        Assert.Equal("/Home/Home", Site.Location(await ann.SignIn("changed")));
        Assert.DoesNotContain("changed", (string)await Site.Scalar("SELECT \"Password\" FROM \"Users\" WHERE \"Id\" = $1", ann.Id));
    }

    [Fact]
    public async Task AnUploadBecomesTheProfilePhotoUnderANameOfItsOwnWhenItIsAPicture()
    {
        var ann = await Site.NewUser();
        var bob = await Site.NewUser();
        await ann.Upload("/Home/SaveProfile", "me.JPG");
        await bob.Upload("/Home/SaveProfile", "me.JPG");
        string photo = System.Text.RegularExpressions.Regex.Match(await ann.Get("/Home/Profile"), "<img src=\"/Images/([^\"]+)\" width=\"160\"").Groups[1].Value;
        Assert.EndsWith(".jpg", photo);
        Assert.DoesNotContain(photo, await bob.Get("/Home/Profile"));
        Assert.Equal("photo of me.JPG", await ann.Get("/Images/" + photo));
        await ann.Upload("/Home/SaveProfile", "notes.txt");
        Assert.Contains("<img src=\"/Images/" + photo, await ann.Get("/Home/Profile"));
    }

    [Fact]
    public async Task AWallPostWithAPhotoShowsOnTheProfileAndInPhotos()
    {
        var ann = await Site.NewUser();
        await ann.Get("/Home/Profile");
        string photo = Site.Picture(await (await ann.Upload("/Home/SaveWallPhoto", "wall.jpg")).Content.ReadAsStringAsync());
        Assert.Equal("/Home/Profile", Site.Location(await ann.Post("/Post/AddPost", "PostType=Profile", "Description=On my wall")));
        string profile = await ann.Get("/Home/Profile");
        Assert.Contains("On my wall", profile);
        Assert.Contains("src=\"/Images/" + photo + "\" width=\"300\"", profile);
        Assert.Contains("src=\"/Images/" + photo + "\"", await ann.Get("/Home/Photos/" + ann.Id));
        Assert.Contains("List`1[Social_Frenzy.Models.Post]", await ann.Get("/Post/GetPhotos"));
    }
}
