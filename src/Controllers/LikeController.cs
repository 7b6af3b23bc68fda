/*
 * Toggles a signed-in user's like on a post or a comment and keeps the related counters and
 * notifications in step. AddLike finds out whether the session user already has a Like row. If
 * not, it raises the target's Likes counter, sets Status to 1 and inserts the row. If so, it
 * lowers the counter, sets Status to 0 and deletes the row. It also calls AddLikeNotification or
 * DeleteLikeNotification unless the user is liking their own item. All three methods read
 * Session["id"] and share one database context.
 */
using Social_Frenzy.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Social_Frenzy.Controllers
{
    public class LikeController : Controller
    {
        /// <summary>
        /// One context per controller instance; every query, insert and SaveChanges in this
        /// controller goes through it, and Dispose releases it.
        /// </summary>
        MyDatabaseEntities entity = new MyDatabaseEntities();

        /// <summary>
        /// name "Comment" targets comment cid, and any other value targets post pid. Whether a Like
        /// row exists decides the direction, so two calls bring the counter back to where it
        /// started. uid is passed on to notifications and to the ShowPost redirect, and view picks
        /// the page to return to.
        /// </summary>
        public ActionResult AddLike(int cid, int pid, int uid,string name,string view)
       {
           
            // Unboxing throws when the session has no id, so this action needs a signed-in
            // session.
            int sessionID = (int)Session["id"];
            if(name=="Comment")
            {
                // First throws when no comment has this id.
                var comment = entity.Comments.First(x => x.Id == cid);
                if (!entity.Likes.Any(x => x.CommentId == cid && x.UserId == sessionID))
                {
                    // Convert maps a null counter to 0, so a comment with Likes null and no like
                    // row ends at 1.
                    int like = Convert.ToInt16(comment.Likes);
                    like++;
                    comment.Likes = like;
                    comment.Status = 1;
                    // No notification is sent when the liker equals the comment's FriendId. The
                    // unlike branch uses the same test, so adds and deletes stay paired.
                    if (sessionID != comment.FriendId)
                    {
                        int id = Convert.ToInt32(comment.FriendId);
                        AddLikeNotification(cid, pid, uid, name,id);
                    }
                    Like like1=new Like();
                    like1.PostId = pid;
                    like1.UserId = sessionID;
                    like1.Type = name;
                    like1.CommentId=cid;
                    entity.Likes.Add(like1);
                   

                    entity.SaveChanges();
                }
                else
                {
                    int like = Convert.ToInt16(comment.Likes);
                    like--;
                    comment.Likes = like;
                    comment.Status = 0;
                    if (sessionID != comment.FriendId)
                    {
                        int id=Convert.ToInt32(comment.FriendId);
                        DeleteLikeNotification(cid, pid, uid, name,id);

                    }
                   
                    Like likeComment = entity.Likes.First(x => x.CommentId == cid && x.PostId == pid && x.UserId == sessionID);
                    entity.Likes.Remove(likeComment);
                    entity.SaveChanges();

                }
                // Marks the whole comment Modified so this SaveChanges writes its Likes and
                // Status.
                entity.Entry(comment).State = Microsoft.EntityFrameworkCore.EntityState.Modified;

                entity.SaveChanges();
            }
            else
            {
                var post=entity.Posts.First(x => x.Id == pid);
                // Post likes are the rows with CommentId null, which keeps them apart from comment
                // likes on the same post.
                if(!entity.Likes.Any(x => x.CommentId == null && x.PostId == pid && x.UserId == sessionID))
                {
                    int like = Convert.ToInt16(post.Likes);
                    like++;
                    post.Likes = like;
                    post.Status = 1;
                    if(sessionID!=uid)
                    {
                        // fid is 0 because post notifications leave Liker unset.
                        AddLikeNotification(cid,pid,uid,name,0);
                    }
                    Like like1 = new Like();
                    like1.PostId = pid;
                    like1.UserId = sessionID;
                    like1.Type = name;
                    entity.Likes.Add(like1);

                    entity.SaveChanges();

                }
                else
                {
                    int like = Convert.ToInt16(post.Likes);
                    like--;
                    post.Likes = like;
                    post.Status = 0;
                    if (sessionID != uid)
                    {
                        DeleteLikeNotification(cid, pid, uid, name,0);

                    }

                    Like likePost = entity.Likes.First(x => x.CommentId == null && x.PostId == pid && x.UserId == sessionID);
                    entity.Likes.Remove(likePost);
                    entity.SaveChanges();
                }
                entity.Entry(post).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                entity.SaveChanges();
            }
          
            // Any other view value, null included, falls through to the ShowPost page for post
            // pid.
            if (view == "Home")
            {
                return RedirectToAction("Home", "Home");
            }
            else if (view == "Profile")
            {
                return RedirectToAction("Profile", "Home");
            }
            else if (view == "Friend_Profile")
            {
                // Session["Friends"] must hold an int here, or the cast throws.
                int id = (int)Session["Friends"];
                return RedirectToAction("Friend_Profile", "Friend", new { id = id });
            }

           
             return RedirectToAction("ShowPost", "Home", new { uid = uid,pid=pid});

        }
          
        /// <summary>
        /// Creates a notification from the session user (FriendId) to uid, with a note built from
        /// the liker's first name, a space and last name. For comment likes it also stores cid and
        /// puts fid in Liker, which DeleteLikeNotification later matches on.
        /// </summary>
        public void  AddLikeNotification(int cid, int pid, int uid,string name,int fid)
        {
            int sessionID = (int)Session["id"];
            Notification notify = new Notification();
            notify.FriendId = sessionID;
            notify.UserId = uid;
            if (name == "Comment")
            {
                notify.CommentId = cid;
                notify.Liker = fid;
            }
            notify.PostId = pid;
            notify.Time = DateTime.Now;
            notify.Status = 0;
            var user = entity.Users.First(x => x.Id == notify.FriendId);
            string name1 = user.FirstName + ' ' + user.LastName;
            if (name == "Comment")
            {
                notify.Note = name1 + " likes your comment.";
            }
            else
            {
                notify.Note = name1 + " likes your post.";
            }
            notify.CurrentDate = DateTime.Now.Date;
            entity.Notifications.Add(notify);
            entity.SaveChanges();
        }

        /// <summary>
        /// Removes the row AddLikeNotification wrote for the same arguments and session user. First
        /// throws if no row matches, so this must run only where the matching add ran.
        /// </summary>
        public void DeleteLikeNotification(int cid, int pid, int uid,string name,int fid)
        {
            Notification notify;
            if(name=="Comment")
            {
            notify = entity.Notifications.First(x => x.CommentId == cid && x.PostId == pid && x.UserId == uid&&x.Liker==fid && x.FriendId == (int)Session["id"]);

            }
            else
            {
                notify = entity.Notifications.First(x =>x.CommentId==null && x.PostId == pid && x.UserId == uid && x.FriendId == (int)Session["id"]);
                
            }
            entity.Notifications.Remove(notify);
            entity.SaveChanges();
        
        }

       

        /// <summary>
        /// Disposes the context only on explicit disposal, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                entity.Dispose();
            base.Dispose(disposing);
        }
    }
}
