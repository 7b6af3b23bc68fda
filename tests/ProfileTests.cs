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
    }

    [Fact]
    public async Task AnUploadBecomesTheProfilePhoto()
    {
        var ann = await Site.NewUser();
        string photo = Guid.NewGuid().ToString("N") + ".jpg";
        await ann.Get("/Home/Profile");
        await ann.Upload("/Home/SaveProfile", photo);
        Assert.Contains("<img src=\"/Images/" + photo + "\" width=\"160\"", await ann.Get("/Home/Profile"));
        Assert.Equal("photo of " + photo, await ann.Get("/Images/" + photo));
    }

    [Fact]
    public async Task AWallPostWithAPhotoShowsOnTheProfileAndInPhotos()
    {
        var ann = await Site.NewUser();
        string photo = Guid.NewGuid().ToString("N") + ".jpg";
        await ann.Get("/Home/Profile");
        Assert.Contains("/Images/" + photo, await (await ann.Upload("/Home/SaveWallPhoto", photo)).Content.ReadAsStringAsync());
        Assert.Equal("/Home/Profile", Site.Location(await ann.Post("/Post/AddPost", "PostType=Profile", "Description=On my wall")));
        string profile = await ann.Get("/Home/Profile");
        Assert.Contains("On my wall", profile);
        Assert.Contains("src=\"/Images/" + photo + "\" width=\"300\"", profile);
        Assert.Contains("src=\"/Images/" + photo + "\"", await ann.Get("/Home/Photos/" + ann.Id));
        Assert.Contains("List`1[Social_Frenzy.Models.Post]", await ann.Get("/Post/GetPhotos"));
    }
}
