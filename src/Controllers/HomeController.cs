/*
 * Serves the pages and form handlers of a social site for one logged-in person: sign-up, login,
 * feed, profile, friends, photo uploads and post deletion. Login stores the user's id, name, photo
 * and type in Session, and most actions proceed only when that type is "User" and an id is
 * present; otherwise they render Index. Data is read and written through one MyDatabaseEntities
 * context per controller instance, which is disposed with the controller, while sign-up and
 * credential checks go through the injected repository.
 */
using Social_Frenzy.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Social_Frenzy.Controllers
{
    public class HomeController : Controller
    {
        private IUserRepositry rep;
        /// <summary>
        /// Sets the ViewBag defaults the views read; SaveStatusPhoto and SaveWallPhoto overwrite
        /// them after an upload.
        /// </summary>
        public HomeController(IUserRepositry obj)
        {
            rep = obj;
            ViewBag.profile = "/Images/profile.jpg";
            ViewBag.flag = 0;
        }
        /// <summary>
        /// A single context for every action on this controller instance; Dispose releases it.
        /// </summary>
        MyDatabaseEntities entity = new MyDatabaseEntities();

        // GET: Home
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult ReIndex()
        {
            return View();
        }
        public ActionResult Home()
        {
            if (((string)Session["TypeUser"] == "User")&&(Session["id"]!=null))
            {
                int sessionID = (int)Session["id"];
                // Picks up rows addressed to this user that have a Liker, plus rows where this
                // user is the Liker, newest first.
                List<Notification> notifications = entity.Notifications.Where(x => (x.UserId == sessionID && x.Liker != null ) || (x.Liker == sessionID)).OrderByDescending(x => x.Time).ToList();
                Session["notification"] = notifications;
                int count = 0;
                // Counts rows whose Status is null or 0, then sets every row to 1, so a second
                // visit counts only new arrivals. Example: three rows, two with null Status, give
                // a count of 2 and leave all three at 1.
                foreach (var item in notifications)
                {
                    if (item.Status == null || item.Status == 0)
                        count++;
                    item.Status = 1;
                    entity.Entry(item).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                    entity.SaveChanges();
                }
                Session["notificationCount"] = count;
                // Rows with Status 1 where this user is FriendId become the pending request list;
                // Status 2 rows below are treated as friendships.
                List<Friend> requests = entity.Friends.Where(x => x.Status == 1 && x.FriendId == sessionID).OrderByDescending(x=>x.Time).ToList();
                Session["request"] = requests;
                Session["requestCount"] = requests.Count;
                // Starts the feed with this user's posts that have no FriendId.
                List<Post> posts = entity.Posts.Where(x => x.UserId == sessionID && x.FriendId == null).OrderByDescending(x => x.CurrentDate).ToList();
                List<Friend> friend = entity.Friends.Where(x => (x.UserId == sessionID || x.FriendId == sessionID) && x.Status == 2).ToList();
                // A friendship row can name this user on either side, so the other party is taken
                // from whichever column does not hold the session id. Example: session 4 and row
                // UserId 7, FriendId 4 give friendId 7, adding posts with UserId 4 and FriendId 7.
                // The list is re-sorted after each merge so the feed stays newest first.
                for (int i = 0; i < friend.Count; i++)
                {
                    if (friend[i].UserId == sessionID)
                    {
                        int friendId = friend[i].FriendId;
                        List<Post> p = entity.Posts.Where(x => (x.UserId == sessionID && x.FriendId == friendId && x.PostType != "Profile")).OrderByDescending(x => x.CurrentDate).ToList();
                        posts = posts.Concat(p).OrderByDescending(x => x.CurrentDate).ToList();
                    }
                    else
                    {
                        int friendId = friend[i].UserId;
                        List<Post> p = entity.Posts.Where(x => (x.UserId == sessionID && x.FriendId == friendId && x.PostType != "Profile")).OrderByDescending(x => x.CurrentDate).ToList();
                        posts = posts.Concat(p).OrderByDescending(x => x.CurrentDate).ToList();
                    }
                }
                return View(posts);
            }
            return View("Index");
        }
        public ActionResult Profile()
        {
            if (((string)Session["TypeUser"] == "User") && (Session["id"] != null))
            {
                int sessionID = (int)Session["id"];
                // Collects this user's "Profile" posts and "Status" posts whose FriendId is the
                // user's own id; the view reads them from Session while the model is the User row.
                List<Post> posts = entity.Posts.Where(x => (x.PostType == "Profile" && x.UserId == sessionID)||(x.PostType=="Status" && x.UserId == sessionID && x.FriendId == sessionID)).OrderByDescending(x => x.CurrentDate).ToList();
                Session["posts"] = posts;
                User user = entity.Users.First(x => x.Id == sessionID);
                return View(user);
            }
            return View("Index");
        }
        public ActionResult Photos(int id)
        {
            if (((string)Session["TypeUser"] == "User") && (Session["id"] != null))
            {
                // Filters by the id passed in rather than the session id, so any user's photo
                // posts can be listed.
                List<Post> post = entity.Posts.Where(x => x.Photo!=null && x.UserId == id ).ToList();
                return View(post);
            }
            return View("Index");
        }
        public ActionResult Friends()
        {
            if (((string)Session["TypeUser"] == "User") && (Session["id"] != null))
            {
                int sessionID = (int)Session["id"];
                User user = entity.Users.First(x => x.Id == sessionID);
                // Passes the stored Friends value from the User row, not the length of the list
                // built below.
                TempData["FriendsCount"] = user.Friends;
                List<Friend> friends = entity.Friends.Where(x => (x.UserId == sessionID || x.FriendId == sessionID) && x.Status == 2).ToList();
                return View(friends);
            }
            return View("Index");
        }
        public ActionResult ShowPost(int uid, int pid)
        {
            if (((string)Session["TypeUser"] == "User") && (Session["id"] != null))
            {
                // First throws when no post matches both ids.
                Post post = entity.Posts.First(x=>x.Id==pid && x.UserId==uid);
                return View(post);
            }
            return View("Index");
        }
        public ActionResult Notifications()
        {
            if (((string)Session["TypeUser"] == "User") && (Session["id"] != null))
            {
                return View();
            }
            return View("Index");
        }
        public ActionResult AddUser(User obj)
        {
            // Email match is an exact, case-sensitive string comparison; on a match the ReIndex
            // view is shown and nothing is saved.
            var emails = entity.Users.Select(x => x.Email).ToList();
            foreach (string e in emails)
            {
                if(obj.Email==e)
                {
                    return View("ReIndex");
                }
            }
            // Fills defaults for the fields the sign-up form does not supply before handing the
            // object to the repository.
            obj.Type = "User";
            obj.Photo = "profile.jpg";
            obj.Friends = 0;
            obj.Study = "none";
            obj.Work = "none";
            obj.City = "none";
            obj.From = "none";
            rep.Save(obj);
            return RedirectToAction("Index", "Home");
        }
        public ActionResult ValidateUser(User obj)
        {
            // On success these Session keys are what the other actions check; TypeUser "Admin" is
            // sent to the Admin controller instead of the feed.
            var user = rep.ValidateUser(obj);
            if (user != null)
            {
                Session["user"] = user;
                string name = user.FirstName + " " + user.LastName;
                Session["id"] = user.Id;
                Session["name"] = name;
                Session["profile"] = user.Photo;
                Session["FirstName"] = user.FirstName;
                Session["Timeline"] = user.Profile;
                Session["TypeUser"] = user.Type;
                if (user.Type == "Admin")
                    return RedirectToAction("Users", "Admin");
                return RedirectToAction("Home", "Home");
            }
            else
            {
                ViewBag.Message = "Invalid username or password.";
                return View("Index");
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SubmitForm(User obj)
        {
            if ((string)Session["TypeUser"] == "User" && Session["id"] != null)
            {
                int sessionID = (int)Session["id"];
                User user = entity.Users.First(x => x.Id == sessionID);
                // Only non-null form fields overwrite the stored row, so blank parts of the form
                // leave existing values unchanged.
                if (obj.FirstName != null)
                    user.FirstName = obj.FirstName;
                if (obj.LastName != null)
                    user.LastName = obj.LastName;
                if (obj.Password != null)
                    user.Password = System.Web.Helpers.Crypto.HashPassword(obj.Password);
                if (obj.City != null)
                    user.City = obj.City;
                if (obj.Work != null)
                    user.Work = obj.Work;
                if (obj.Study != null)
                    user.Study = obj.Study;
                entity.Entry(user).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                entity.SaveChanges();
                return View("Profile", user);
            }
            return View("Index");
        }
        public JsonResult CheckEmail()
        {
            // Returns true when the address is already registered and false otherwise, using the
            // same exact comparison as AddUser.
            string email = Request["Email"];
            var emails = entity.Users.Select(x => x.Email).ToList();
            foreach (string e in emails)
            {
                if (email == e)
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SaveProfile(HttpPostedFileBase file)
        {
            User user = null;
            // When no file arrives or ImageFile.IsPicture rejects its name, nothing is saved and
            // the Profile view gets a null model.
            if (file != null && ImageFile.IsPicture(file.FileName))
            {
                string photo = ImageFile.NewName(file.FileName);
                string path = System.IO.Path.Combine(Server.MapPath("~/Images/"), photo);
                file.SaveAs(path);
                user = Session["user"] as User;
                // Re-reads the user through this context by the Session user's id so the change is
                // saved on a tracked row; Session["profile"] is then refreshed for the views.
                user = entity.Users.First(x => x.Id == user.Id);
                user.Photo = photo;
                entity.Entry(user).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                entity.SaveChanges();
                Session["profile"] = user.Photo;
            }
            return View("Profile",user);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SaveStatusPhoto(HttpPostedFileBase file)
        {
            if (file != null && ImageFile.IsPicture(file.FileName))
            {
                string photo = ImageFile.NewName(file.FileName);
                string path = System.IO.Path.Combine(Server.MapPath("~/Images/"), photo);
                string file_path = "/Images/" + photo;
                file.SaveAs(path);
                // The uploaded image becomes the preview through ViewBag, and Session["flag"] and
                // Session["photo"] keep its name for a later request.
                ViewBag.profile = file_path;
                ViewBag.flag = 1;
                Session["flag"] = "one";
                Session["photo"] = photo;
            }
            // Renders Home with every post in the table, newest first, not the filtered feed built
            // by Home.
            var posts = entity.Posts.OrderByDescending(x => x.CurrentDate).ToList();
            return View("Home", posts);
        }
        [ValidateAntiForgeryToken]
        public ActionResult SaveWallPhoto(HttpPostedFileBase file)
        {
            if (file != null && ImageFile.IsPicture(file.FileName))
            {
                string photo = ImageFile.NewName(file.FileName);
                string path = System.IO.Path.Combine(Server.MapPath("~/Images/"), photo);
                string file_path = "/Images/" + photo;
                file.SaveAs(path);
                ViewBag.profile = file_path;
                ViewBag.flag = 1;
                Session["flag"] = "one";
                Session["photo"] = photo;
            }
            // Casts Session["id"] without the TypeUser check used by the other actions.
            int sessionID = (int)Session["id"];
            User user = entity.Users.First(x => x.Id == sessionID);
            return View("Profile", user);
        }
        public JsonResult AutoCompleteFriend(string term)
        {
            // Case-insensitive substring match on first or last name that skips Admin accounts.
            // Example: term "AN" matches "Dana". Returns name and id pairs.
            var user = entity.Users.Where(x => (x.FirstName.ToLower().Contains(term.ToLower()) || x.LastName.ToLower().Contains(term.ToLower()))&&x.Type!="Admin").Select(x => new { name = x.FirstName + " " +x.LastName, id = x.Id });
            return Json(user, JsonRequestBehavior.AllowGet);
        }
        public ActionResult Logout()
        {
            // Clearing every key makes the Session checks in the other actions fail, so later
            // pages fall back to Index.
            Session.RemoveAll();
            return View("Index");
        }
        public ActionResult DeletePost(int id, string view)
        {
            // Matches on both the post id and the session id, so only the owner's post is found;
            // otherwise First throws before anything is removed.
            Post post = entity.Posts.First(x => x.Id == id && x.UserId == (int)Session["id"]);
            List<Comment> comments = entity.Comments.Where(x => x.PostId == id).ToList();
            // Removes the likes and notifications of each comment before the comment, then the
            // post's own notifications and likes, and the post last, so no removed row is still
            // referenced by a remaining one. Each removal is saved at once.
            for (int i = 0; i < comments.Count; i++)
            {
                Comment cmt = comments[i];
                List<Like> likes = entity.Likes.Where(x => x.CommentId == cmt.Id).ToList();
                for (int j = 0; j < likes.Count; j++)
                {
                    Like like = likes[j];
                    entity.Likes.Remove(like);
                    entity.SaveChanges();
                }
                List<Notification> no = entity.Notifications.Where(x => x.CommentId == cmt.Id).ToList();
                for (int j = 0; j < no.Count; j++)
                {
                    Notification noti= no[j];
                    entity.Notifications.Remove(noti);
                    entity.SaveChanges();
                }

                entity.Comments.Remove(cmt);
                entity.SaveChanges();
            }

            List<Notification> noti2 = entity.Notifications.Where(x => x.PostId == id).ToList();
            for (int i = 0; i < noti2.Count; i++)
            {
                Notification n = noti2[i];
                entity.Notifications.Remove(n);
                entity.SaveChanges();
            }

            List<Like> likes2 = entity.Likes.Where(x => x.PostId == id).ToList();
            for (int j = 0; j < likes2.Count; j++)
            {
                Like like = likes2[j];
                entity.Likes.Remove(like);
                entity.SaveChanges();
            }

            entity.Posts.Remove(post);
            entity.SaveChanges();
            // Any value other than "Home", null included, redirects to Profile.
            if (view == "Home")
                return RedirectToAction("Home", "Home");
            else
                return RedirectToAction("Profile", "Home");
        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the context only on an explicit dispose, not when called from a finalizer.
            if (disposing)
                entity.Dispose();
            base.Dispose(disposing);
        }
    }
}
