/*
 * Creates posts for the signed-in user and lists that user's photo posts. AddPost takes the photo
 * path from session when Session["flag"] is "one". It then fills in owner, time, a zero like count
 * and status 0, saves, and resets the flag to "zero" so the next post does not reuse that photo.
 */
using Social_Frenzy.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Social_Frenzy.Controllers
{
    public class PostController : Controller
    {
     MyDatabaseEntities entity = new MyDatabaseEntities();


     [HttpPost]
     [ValidateAntiForgeryToken]
     public ActionResult AddPost(Post post)
     {
         if ((string)Session["flag"] == "one")
         {
             post.Photo = Session["photo"] as string;
            

         }
         int sessionId = (int)Session["id"];
       
        post.UserId = sessionId;
        post.CurrentDate = DateTime.Now;
        post.Likes = 0;
        post.Status = 0;
        entity.Posts.Add(post);
        entity.SaveChanges();
        Session["flag"] = "zero";
        // A post with FriendId set returns to that friend's profile. Otherwise PostType "Home"
        // returns to the feed, and any other value, null included, goes to the user's profile.
        if (post.FriendId != null)
        {
            return RedirectToAction("Friend_Profile", "Friend", new { id = post.FriendId });
            
        }
        else
        {

            if (post.PostType == "Home")
            {
                return RedirectToAction("Home", "Home");
            }
            else
            {
                return RedirectToAction("Profile", "Home");
            }
        }
     }
        public List<Post> GetPhotos()
        {
            var sessionId = (int)Session["id"];
            // Returns only posts owned by the session user that have a non-null Photo.
            return entity.Posts.Where(x => x.Photo != null && x.UserId== sessionId).ToList();
        
        }
       
        



        protected override void Dispose(bool disposing)
        {
            if (disposing)
                entity.Dispose();
            base.Dispose(disposing);
        }
    }
}
