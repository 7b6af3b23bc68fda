/*
 * Manages friendships between logged-in users through Friend rows (a requester UserId, a target
 * FriendId and a numeric Status) plus a per-user Friends counter. AddRequest creates or resets a
 * row to Status 1, AddFriend lets only the target raise it to 2, and IgnoreFriend or CancelRequest
 * delete it. Friend_Profile reads whichever row exists in either direction and turns its Status
 * into a TempData label for the view. The session carries the logged-in id, the last viewed
 * profile id and wall-photo state between requests, so SaveWallPhoto only works after
 * Friend_Profile has stored Session["Friends"].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Social_Frenzy.Models;
using System.IO;


namespace Social_Frenzy.Controllers
{
    public class FriendController : Controller
    {
        /// <summary>
        /// One context per controller instance, shared by every action and released in Dispose.
        /// </summary>
        MyDatabaseEntities entity = new MyDatabaseEntities();
        // GET: Friend

        public ActionResult Friend_Profile(int id)
        {
            // Only sessions of type "User" with a stored id may view profiles; everyone else is
            // sent to the home index.
            if ((string)Session["TypeUser"] == "User" && Session["id"] != null)
            {
                // Remembered so SaveWallPhoto can redirect back to this same profile after an
                // upload.
                Session["Friends"] = id;
                // The "one" flag is set by SaveWallPhoto after a successful upload; otherwise the
                // view gets the default profile image.
                if ((string)Session["flag"] == "one")
                {
                    ViewBag.flag = 1;
                }
                else
                {
                    ViewBag.flag = 0;
                    ViewBag.profile = "/Images/profile.jpg";
                }
                // "minus" is the label left in place when no Friend row exists in either
                // direction.
                TempData["status"] = "minus";
                int uid = (int)Session["id"];
                // Viewing your own id goes to your own profile page instead.
                if(uid == id)
                {
                    return RedirectToAction("Profile", "Home");
                }
                try
                {
                    // First looks for a row where the current user is the requester; First throws
                    // when nothing matches, which moves control to the catch block.
                    Friend f = entity.Friends.First(x => x.UserId == uid && x.FriendId == id);
                    if (f.Status == 0)
                    {
                        TempData["status"] = "zero";
                    }
                    else if(f.Status == 1)
                    {
                        // Status 1 from this side means the current user's request is still
                        // pending.
                        TempData["status"] = "one";
                    }
                    else
                    {
                        TempData["status"] = "two";
                        // && binds tighter than ||, so this matches the friend's own non-"Home"
                        // posts plus every post whose FriendId is the friend.
                        List<Post> post = entity.Posts.Where(x => x.UserId == id && x.PostType!="Home" || x.FriendId == id).OrderByDescending(x => x.CurrentDate).ToList();
                        Session["FriendPost"] = post;
                    }
                    
                }
                catch (Exception)
                {
                    // Falls back to the reverse row, where the viewed user is the requester.
                    TempData["status"] = "minus";
                    try
                    {
                        Friend f1 = entity.Friends.First(x => x.UserId == id && x.FriendId == uid);
                        if (f1.Status == 0)
                        {
                            TempData["status"] = "zero";
                        }
                        else if (f1.Status == 1)
                        {
                            // The same Status 1 seen from the other side is labelled "request",
                            // meaning the viewed user asked the current user.
                            TempData["status"] = "request";
                        }
                        else
                        {
                            TempData["status"] = "two";
                            // Groups as (friend's non-"Home" posts) or (posts by the current user
                            // with FriendId equal to the friend).
                            List<Post> post = entity.Posts.Where(x => x.UserId == id && x.PostType != "Home" || x.UserId==uid && (x.FriendId==id)).OrderByDescending(x => x.CurrentDate).ToList();
                            Session["FriendPost"] = post;
                        }
                    }
                    catch (Exception)
                    {
                        TempData["status"] = "minus";
                    }


                }
                // Loaded for either outcome above; throws if the id has no user.
                User user = entity.Users.First(x => x.Id == id);
                return View(user);

            }
            else
            {
                return RedirectToAction("Index", "Home");
            }

        }
        public ActionResult AddRequest(int id)
        {
            try
            {
                int uID = (int)Session["id"];
                // Matches a row in either direction, so a previously declined or removed pair is
                // reused rather than duplicated.
                Friend f = entity.Friends.First(x => (x.UserId == uID && x.FriendId == id) || (x.UserId == id && x.FriendId == uID));
                if (f == null)
                {
                    Friend friend = new Friend();
                    friend.UserId = uID;
                    friend.FriendId = id;
                    friend.Status = 1;
                    friend.Time = DateTime.Now;
                    entity.Friends.Add(friend);
                    entity.SaveChanges();
                    return RedirectToAction("Friend_Profile", new { id = friend.FriendId});

                }
                else
                {
                    // An existing row is put back to Status 1, keeping its original UserId and
                    // FriendId.
                    f.Status = 1;
                    entity.Entry(f).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                    entity.SaveChanges();
                    return RedirectToAction("Friend_Profile", new { id = f.FriendId });



                }


            }
            catch (Exception)
            {
                // Reached when First finds no row, so a fresh request from the current user to id
                // is inserted with Status 1.
                Friend friend = new Friend();
                friend.UserId = (int)Session["id"];
                friend.FriendId = id;
                friend.Status =1;
                friend.Time = DateTime.Now;
                entity.Friends.Add(friend);
                entity.SaveChanges();
                return RedirectToAction("Friend_Profile", new { id = friend.FriendId});


            }

            

        }
        public ActionResult CancelRequest(int id)
        {
            int uID =(int)Session["id"];
            // Only a row sent by the current user to id can be cancelled here.
            Friend friend = entity.Friends.First(x=> x.UserId==uID && x.FriendId == id);
            entity.Friends.Remove(friend);
            entity.SaveChanges();
            return RedirectToAction("Friend_Profile", new { id = friend.FriendId });

        }
        public ActionResult AddFriend(int uid, int fid)
        {
            // The fid == Session["id"] condition means only the request's target can accept it;
            // anyone else makes First throw.
            Friend friend = entity.Friends.First(x => x.UserId == uid && x.FriendId == fid && fid == (int)Session["id"]);
            friend.Status = 2;
            entity.Entry(friend).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            entity.SaveChanges();

            // Both users' Friends counters go up by one, e.g. 3 becomes 4 for each side.
            User user = entity.Users.First(x => x.Id == uid);
            int count = Convert.ToInt16(user.Friends);
            count++;
            user.Friends = count;

            entity.Entry(user).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            entity.SaveChanges();
            User user1 = entity.Users.First(x => x.Id == fid);
            count = Convert.ToInt16(user1.Friends);
            count++;
            user1.Friends = count;

            entity.Entry(user1).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            entity.SaveChanges();

            return RedirectToAction("Home", "Home");
        }

        public ActionResult IgnoreFriend(int uid, int fid)
        {
            // Matches the pair in either direction, but only when the current user is one of the
            // two ids.
            Friend friend = entity.Friends.First(x => ((x.UserId == uid && x.FriendId == fid) || (x.UserId == fid && x.FriendId == uid)) && (uid == (int)Session["id"] || fid == (int)Session["id"]));
            entity.Friends.Remove(friend);

            entity.SaveChanges();

            User user = entity.Users.First(x => x.Id == uid);
            int count = Convert.ToInt16(user.Friends);
            // The removed entity still holds its Status in memory, so counters drop only if the
            // pair had been accepted (Status 2); a pending request leaves them unchanged.
            if (friend.Status == 2)
                count--;
            user.Friends = count;

            entity.Entry(user).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            entity.SaveChanges();
            User user1 = entity.Users.First(x => x.Id == fid);
            count = Convert.ToInt16(user1.Friends);
            if (friend.Status == 2)
                count--;
            user1.Friends = count;

            entity.Entry(user1).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            entity.SaveChanges();

            return RedirectToAction("Home", "Home");
        }
        /// <summary>
        /// Any logged-in user may browse another user's photos; the owner is passed through
        /// TempData for the view header.
        /// </summary>
        public ActionResult Photos(int id)
        {
            if ((string)Session["TypeUser"] == "User" && Session["id"] != null)
            {

                User user = entity.Users.First(x => x.Id == id);
                TempData["UserData"] = user;
                // Lists the user's posts that have a photo, in the order the database returns
                // them.
                List<Post> photos = entity.Posts.Where(x => x.Photo != null && (x.UserId == id)).ToList();
                return View(photos);
            }
            else
            {
                return RedirectToAction("Index", "Home");
            }

        }
        public ActionResult Friends (int id)
        {
            if ((string)Session["TypeUser"] == "User" && Session["id"] != null)
            {
                User user = entity.Users.First(x => x.Id == id);
                TempData["UserData"] = user;
                // Accepted friendships only, regardless of which side sent the original request.
                List<Friend> friends = entity.Friends.Where(x => (x.UserId == id ||x.FriendId==id) && x.Status == 2).ToList();
                return View(friends);
            }
            else
            {
                return RedirectToAction("Index", "Home");
            }
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SaveWallPhoto(HttpPostedFileBase file)
        {
            // Files that fail the picture check are not saved, but the action still redirects
            // back.
            if (file != null && ImageFile.IsPicture(file.FileName))
            {
                // The stored name comes from ImageFile.NewName; the web path in
                // Session["SavePath"] uses that name, not the uploaded one.
                var filename = ImageFile.NewName(file.FileName);
                var path = Path.Combine(Server.MapPath("~/Images/"), filename);
                string savePath = "/Images/" + filename;
                file.SaveAs(path);
                Session["SavePath"] = savePath;
                ViewBag.flag = 1;
                // Read by Friend_Profile on the next request to set ViewBag.flag to 1.
                Session["flag"] = "one";
                Session["photo"] = filename;

            }
            // Session["Friends"] is set only by Friend_Profile, so the cast fails if no profile
            // was viewed first.
            int uid = (int)Session["Friends"];
            return RedirectToAction("Friend_Profile", "Friend", new { id = uid });
        }
        protected override void Dispose(bool disposing)
        {
            // Releases the shared context only on managed disposal, before the base controller
            // cleans up.
            if (disposing)
                entity.Dispose();
            base.Dispose(disposing);
        }
    }
}
