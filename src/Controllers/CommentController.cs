/*
 * Saves a comment posted from a form, notifies the post's owner when someone else wrote it, and
 * redirects to the page named in the comment's View field. AddComment sets the date, zero likes
 * and status, and the session user as FriendId before saving, so the saved Id exists when
 * AddCommentNotification builds the notification.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Social_Frenzy.Models;

namespace Social_Frenzy.Controllers
{
    public class CommentController : Controller
    {
        MyDatabaseEntities entity = new MyDatabaseEntities();
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AddComment(Comment obj)
        {
           // The cast throws if no user id is in session.
           int sessionID = (int)Session["id"];
            obj.CurrentDate = DateTime.Now;
            obj.Likes = 0;
            obj.Status = 0;
            obj.FriendId = sessionID;
            entity.Comments.Add(obj);
            entity.SaveChanges();

            // UserId comes from the form; when it equals the commenter's id, no notification is
            // created.
            if (obj.UserId != sessionID)
            {
                AddCommentNotification(obj);
              
            }
            if(obj.View =="Home")
            {
                return RedirectToAction("Home", "Home");
            }

            else if(obj.View == "Profile")
            {
                return RedirectToAction("Profile", "Home");

            }

            else if (obj.View == "Friend")
            {
                // Friend redirects need the id stored in Session["Friends"]. Any other View value,
                // including null, falls through to ShowPost.
                int ID = (int)Session["Friends"];

                return RedirectToAction("Friend_Profile", "Friend", new { id =ID });
            }
            return RedirectToAction("ShowPost", "Home", new { uid = obj.UserId, pid = obj.PostId });
        }

     

        public void AddCommentNotification(Comment obj)
        {
           

            int sessionID = (int)Session["id"];

            Notification notification = new Notification();
            notification.CommentId = obj.Id;
            notification.PostId = obj.PostId;
            notification.UserId = obj.UserId;
            notification.Time = DateTime.Now;
            notification.FriendId = sessionID;
            notification.Liker = obj.FriendId;
            notification.CurrentDate = DateTime.Now.Date;
            notification.Status = 0;
            // First throws if the session user is not found in Users.
            var commenter = entity.Users.Where(x => x.Id == sessionID).First();
            notification.Note = commenter.FirstName + " " + commenter.LastName + " commented on your post";
            entity.Notifications.Add(notification);
            entity.SaveChanges();

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                entity.Dispose();
            base.Dispose(disposing);
        }
    }
}
