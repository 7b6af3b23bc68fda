/*
 * Serves the admin pages: users with site totals, one user's posts, deleting a post together with
 * every row that points at it, and logout. Each action except Logout checks the session for a
 * logged-in admin and otherwise redirects to Home/Index. Posts stores the viewed user's id in
 * Session["post"], and DeletePost reads it to return to that same list, so Posts must run before
 * DeletePost in a session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Social_Frenzy.Models;

namespace Social_Frenzy.Controllers
{
    public class AdminController : Controller
    {
         /// <summary>
         /// One context per controller instance; Dispose releases it when MVC disposes the
         /// controller.
         /// </summary>
         MyDatabaseEntities entity = new MyDatabaseEntities();
        // GET: Admin
        public ActionResult Users()
        {
            if(Session["id"]!= null && Session["TypeUser"].ToString() == "Admin")
            {
                // The totals go into session, not the view model. The user count excludes only
                // admins, but the list keeps only Type "User", so any other type is counted but
                // not listed.
                Session["UserCount"] = entity.Users.Where(x => x.Type != "Admin").Count();
                Session["PostCount"] = entity.Posts.Count();
                Session["PhotoCount"] = entity.Posts.Where(x => x.Photo != null).Count();
                List<User> obj = entity.Users.Where(x => x.Type == "User").ToList();
                return View(obj);
            }
            return RedirectToAction("Index","Home");
        }


        public ActionResult Posts(int id)
        {
            if(Session["id"]!=null && (string)Session["TypeUser"] == "Admin")
            {
                Session["post"] = id;
                List<Post> p = entity.Posts.Where(x => x.UserId == id).ToList();
                return View(p);
            }
            return RedirectToAction("Index", "Home");
        }
        
        public ActionResult DeletePost(int id)
        {
            if (Session["id"] == null || (string)Session["TypeUser"] != "Admin")
            {
                return RedirectToAction("Index", "Home");
            }

            // First throws InvalidOperationException when no post has this id, before anything is
            // deleted.
            Post p = entity.Posts.Where(x => x.Id == id).First();


            // Children go before parents: each comment's likes and notifications, then the
            // comment, then the post's own notifications and likes, and the post last, so no
            // remaining row refers to a deleted one.
            List<Comment> lst = entity.Comments.Where(x => x.PostId == id).ToList();
            for(int i=0; i < lst.Count; i++)
            {
                Comment obj = lst[i];
                List<Like> list = entity.Likes.Where(x => x.CommentId == obj.Id).ToList();
                for(int j = 0; j < list.Count; j++)
                {
                    Like temp = list[j];
                    entity.Likes.Remove(temp);
                    entity.SaveChanges();
                }


                List<Notification> notification = entity.Notifications.Where(x => x.CommentId == obj.Id).ToList();

                for (int j = 0; j < notification.Count; j++)
                {
                    Notification temp = notification[j];
                    entity.Notifications.Remove(temp);
                    entity.SaveChanges();
                }

                entity.Comments.Remove(obj);
                entity.SaveChanges();
            }
            
            
            List<Notification> notif = entity.Notifications.Where(x => x.PostId == id).ToList();
            for (int i = 0; i < notif.Count; i++)
            {
                Notification obj = notif[i];
       
                entity.Notifications.Remove(obj);
                entity.SaveChanges();
            }

            List<Like> like = entity.Likes.Where(x => x.PostId == id).ToList();

            for(int i=0; i < like.Count; i++)
            {
                Like obj = like[i];
                entity.Likes.Remove(obj);
                entity.SaveChanges();
            }

            entity.Posts.Remove(p);
            entity.SaveChanges();

            // The unboxing cast throws if this session holds no int under "post".
            int ID = (int)Session["post"];

            return RedirectToAction("Posts", "Admin", new {id = ID});
        }

        public ActionResult Logout()
        {
            Session.RemoveAll();
            return RedirectToAction("Index","Home");
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                entity.Dispose();
            base.Dispose(disposing);
        }
    }
}
