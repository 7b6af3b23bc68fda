namespace Social_Frenzy.Tests;

// Another user's profile, friend requests, friends, photos and wall posts.
public class FriendTests
{
    private static async Task<(Site ann, Site bob)> Requested()
    {
        var ann = await Site.NewUser();
        var bob = await Site.NewUser();
        Assert.Contains("Add friend", await ann.Get("/Friend/Friend_Profile/" + bob.Id));
        Assert.Equal("/Friend/Friend_Profile/" + bob.Id, Site.Location(await ann.Http.GetAsync("/Friend/AddRequest/" + bob.Id)));
        return (ann, bob);
    }

    [Fact]
    public async Task ARequestCanBeWithdrawn()
    {
        var (ann, bob) = await Requested();
        Assert.Contains("Cancel request", await ann.Get("/Friend/Friend_Profile/" + bob.Id));
        Assert.IsType<DateTime>(await Site.Scalar("SELECT \"Time\" FROM \"Friends\" WHERE \"UserId\" = $1 AND \"FriendId\" = $2", ann.Id, bob.Id));
        Assert.Contains("Sent you a friend request.", await bob.Get("/Friend/Friend_Profile/" + ann.Id));
        Assert.Contains("Friend requests (1)", await bob.Get("/Home/Home"));
        await ann.Http.GetAsync("/Friend/CancelRequest/" + bob.Id);
        Assert.Contains("Add friend", await ann.Get("/Friend/Friend_Profile/" + bob.Id));
        Assert.Contains("Friend requests (0)", await bob.Get("/Home/Home"));
    }

    [Fact]
    public async Task AnAcceptedRequestMakesFriendsWhoSeeEachOthersWallAndFriends()
    {
        var (ann, bob) = await Requested();
        Assert.Equal("/Home/Home", Site.Location(await bob.Http.GetAsync($"/Friend/AddFriend?uid={ann.Id}&fid={bob.Id}")));
        Assert.Contains("1 friends", await ann.Get("/Home/Profile"));
        Assert.Contains("1 friends", await bob.Get("/Home/Profile"));
        Assert.Contains("Post on " + bob.FirstName + "'s wall", await ann.Get("/Friend/Friend_Profile/" + bob.Id));
        Assert.Contains("Post on " + ann.FirstName + "'s wall", await bob.Get("/Friend/Friend_Profile/" + ann.Id));
        Assert.Contains($"/Friend/Friend_Profile/{ann.Id}\">{ann.FirstName} Tester", await bob.Get("/Home/Friends"));
        Assert.Contains($"/Friend/Friend_Profile/{bob.Id}\">{bob.FirstName} Tester", await bob.Get("/Friend/Friends/" + ann.Id));
        await ann.Http.GetAsync($"/Friend/IgnoreFriend?uid={ann.Id}&fid={bob.Id}");
        Assert.Contains("0 friends", await ann.Get("/Home/Profile"));
        Assert.Contains("0 friends", await bob.Get("/Home/Profile"));
    }

    [Fact]
    public async Task OnlyTheAskedUserAcceptsARequestAndOnlyTheTwoRemoveIt()
    {
        var (ann, bob) = await Requested();
        var carl = await Site.NewUser();
        await carl.Http.GetAsync($"/Friend/AddFriend?uid={ann.Id}&fid={bob.Id}");
        await ann.Http.GetAsync($"/Friend/AddFriend?uid={ann.Id}&fid={bob.Id}");
        await carl.Http.GetAsync($"/Friend/IgnoreFriend?uid={ann.Id}&fid={bob.Id}");
        Assert.Contains("Friend requests (1)", await bob.Get("/Home/Home"));
        Assert.Contains("0 friends", await bob.Get("/Home/Profile"));
    }

    [Fact]
    public async Task AnIgnoredRequestIsGone()
    {
        var (ann, bob) = await Requested();
        Assert.Equal("/Home/Home", Site.Location(await bob.Http.GetAsync($"/Friend/IgnoreFriend?uid={ann.Id}&fid={bob.Id}")));
        Assert.Contains("Friend requests (0)", await bob.Get("/Home/Home"));
        Assert.Contains("Add friend", await ann.Get("/Friend/Friend_Profile/" + bob.Id));
        Assert.Contains("0 friends", await ann.Get("/Home/Profile"));
    }

    [Fact]
    public async Task AWallPostWithAPhotoShowsOnTheFriendsWallAndPhotos()
    {
        var (ann, bob) = await Requested();
        await bob.Http.GetAsync($"/Friend/AddFriend?uid={ann.Id}&fid={bob.Id}");
        await ann.Get("/Friend/Friend_Profile/" + bob.Id);
        Assert.Equal("/Friend/Friend_Profile/" + bob.Id, Site.Location(await ann.Upload("/Friend/SaveWallPhoto", "wall.gif")));
        string photo = Site.Picture(await ann.Get("/Friend/Friend_Profile/" + bob.Id));
        Assert.EndsWith(".gif", photo);
        var posted = await ann.Post("/Post/AddPost", "FriendId=" + bob.Id, "PostType=Status", "Description=Hi Bob");
        Assert.Equal("/Friend/Friend_Profile/" + bob.Id, Site.Location(posted));
        string wall = await ann.Get("/Friend/Friend_Profile/" + bob.Id);
        Assert.Contains("Hi Bob", wall);
        Assert.Contains("src=\"/Images/" + photo + "\" width=\"300\"", wall);
        Assert.Contains("Hi Bob", await bob.Get("/Friend/Friend_Profile/" + ann.Id));
        Assert.Contains("src=\"/Images/" + photo + "\"", await bob.Get("/Friend/Photos/" + ann.Id));
    }
}
