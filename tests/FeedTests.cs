namespace Social_Frenzy.Tests;

// The news feed, posts, comments, likes, notifications and people search.
public class FeedTests
{
    [Fact]
    public async Task AStatusWithAPhotoAppearsOnTheFeed()
    {
        var ann = await Site.NewUser();
        string photo = Site.Picture(await (await ann.Upload("/Home/SaveStatusPhoto", "status.png")).Content.ReadAsStringAsync());
        Assert.Equal("/Home/Home", Site.Location(await ann.Post("/Post/AddPost", "PostType=Home", "Description=Hello feed")));
        string feed = await ann.Get("/Home/Home");
        Assert.Contains("Hello feed", feed);
        Assert.Contains("src=\"/Images/" + photo + "\"", feed);
        Assert.Equal("photo of status.png", await ann.Get("/Images/" + photo));
    }

    [Fact]
    public async Task APostIsTakenOnlyFromTheSitesOwnForm()
    {
        var ann = await Site.NewUser();
        await ann.Http.PostAsync("/Post/AddPost", new FormUrlEncodedContent([KeyValuePair.Create("Description", "Not my form")]));
        await ann.Http.GetAsync("/Post/AddPost?Description=Not+my+form");
        Assert.DoesNotContain("Not my form", await ann.Get("/Home/Home"));
    }

    [Fact]
    public async Task ACommentShowsOnThePostAndNotifiesItsOwner()
    {
        var ann = await Site.NewUser();
        var bob = await Site.NewUser();
        int post = await ann.NewPost("Comment here");
        var response = await bob.Comment(ann, post, "Nice one", "ShowPost");
        Assert.Equal($"/Home/ShowPost?uid={ann.Id}&pid={post}", Site.Location(response));
        Assert.Contains(bob.FirstName + " Tester</b> Nice one", await bob.Get(Site.Location(response)));
        Assert.Contains("1 new notifications", await ann.Get("/Home/Home"));
        Assert.Contains("0 new notifications", await ann.Get("/Home/Home"));
        Assert.Contains(bob.FirstName + " Tester commented on your post", await ann.Get("/Home/Notifications"));
    }

    [Fact]
    public async Task ALikeIsCountedAndASecondOneTakesItBack()
    {
        var ann = await Site.NewUser();
        var bob = await Site.NewUser();
        int post = await ann.NewPost("Like me");
        string like = $"/Like/AddLike?cid=0&pid={post}&uid={ann.Id}&name=Post&view=ShowPost";
        Assert.Equal($"/Home/ShowPost?uid={ann.Id}&pid={post}", Site.Location(await bob.Http.GetAsync(like)));
        Assert.Contains("1 likes", await bob.Get($"/Home/ShowPost?uid={ann.Id}&pid={post}"));
        await (await Site.NewUser()).Http.GetAsync(like);
        Assert.Contains("2 likes", await bob.Get($"/Home/ShowPost?uid={ann.Id}&pid={post}"));
        Assert.Equal("/Home/Home", Site.Location(await bob.Http.GetAsync(like.Replace("ShowPost", "Home"))));
        Assert.Contains("1 likes", await bob.Get($"/Home/ShowPost?uid={ann.Id}&pid={post}"));
    }

    [Fact]
    public async Task ACommentsLikeNotifiesItsWriterAndUnlikingTakesOnlyThatNotificationBack()
    {
        var ann = await Site.NewUser();
        var bob = await Site.NewUser();
        int post = await ann.NewPost("Comments");
        await bob.Comment(ann, post, "Mine");
        string show = $"/Home/ShowPost?uid={ann.Id}&pid={post}";
        string comment = System.Text.RegularExpressions.Regex.Match(await bob.Get(show), @"cid=(\d+)&amp;pid=\d+&amp;uid=\d+&amp;name=Comment").Groups[1].Value;
        string like = $"/Like/AddLike?cid={comment}&pid={post}&uid={ann.Id}&name=Comment&view=ShowPost";
        async Task<string> Notifications(Site site) => await site.Get("/Home/Home") + await site.Get("/Home/Notifications");

        await ann.Http.GetAsync(like);
        Assert.Contains("1 likes</small>", await ann.Get(show));
        Assert.Contains(ann.FirstName + " Tester likes your comment.", await Notifications(bob));
        Assert.Equal(show, Site.Location(await ann.Http.GetAsync(like)));
        Assert.Contains("0 likes</small>", await ann.Get(show));
        Assert.DoesNotContain("likes your comment.", await Notifications(bob));
        await bob.Http.GetAsync(like);
        Assert.Equal(show, Site.Location(await bob.Http.GetAsync(like)));
        Assert.Contains(bob.FirstName + " Tester commented on your post", await Notifications(ann));
    }

    [Fact]
    public async Task DeletingAPostTakesItsCommentsLikesAndNotifications()
    {
        var ann = await Site.NewUser();
        var bob = await Site.NewUser();
        int post = await ann.NewPost("Short-lived");
        await bob.Comment(ann, post, "Gone soon");
        await bob.Http.GetAsync($"/Like/AddLike?cid=0&pid={post}&uid={ann.Id}&name=Post&view=Home");
        await bob.Http.GetAsync($"/Home/DeletePost/{post}?view=Home");
        await new Site().Http.GetAsync($"/Home/DeletePost/{post}?view=Home");
        Assert.Contains("Short-lived", await ann.Get("/Home/Home"));
        Assert.Equal("/Home/Home", Site.Location(await ann.Http.GetAsync($"/Home/DeletePost/{post}?view=Home")));
        Assert.DoesNotContain("Short-lived", await ann.Get("/Home/Home"));
        Assert.DoesNotContain("commented on your post", await ann.Get("/Home/Notifications"));
    }

    [Fact]
    public async Task PeopleSearchFindsAUserByPartOfAName()
    {
        var ann = await Site.NewUser();
        string found = await new Site().Get("/Home/AutoCompleteFriend?term=" + ann.FirstName[3..9].ToUpper());
        Assert.Contains($"{{\"name\":\"{ann.FirstName} Tester\",\"id\":{ann.Id}}}", found);
    }
}
