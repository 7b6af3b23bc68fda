/*
 * Entity for a comment on a post: scalar columns plus navigation properties. The constructor gives
 * both collections empty sets so related rows can be added without null checks.
 */
namespace Social_Frenzy.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Comment
    {
        public Comment()
        {
            this.Likes1 = new HashSet<Like>();
            this.Notifications = new HashSet<Notification>();
        }
    
        public int Id { get; set; }
        public int UserId { get; set; }
        public int PostId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// LikeController raises and lowers this counter and reads null as 0; Likes1 holds the Like
        /// rows themselves.
        /// </summary>
        public Nullable<int> Likes { get; set; }
        public Nullable<System.DateTime> CurrentDate { get; set; }
        public Nullable<int> Status { get; set; }
        public string View { get; set; }
        /// <summary>
        /// LikeController compares this with the session id to decide whether a like notifies, and
        /// stores it as the notification's Liker.
        /// </summary>
        public Nullable<int> FriendId { get; set; }
    
        public virtual User User { get; set; }
        public virtual Post Post { get; set; }
        public virtual ICollection<Like> Likes1 { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
        public virtual User User1 { get; set; }
    }
}
