/*
 * Entity for a post, with counters, optional photo and friend target, and navigation collections
 * that the constructor sets to empty sets. AddPost fills in Likes, Status, UserId and CurrentDate
 * before insert, and LikeController updates Likes and Status afterward.
 */
namespace Social_Frenzy.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class Post
    {
        public Post()
        {
            this.Comments1 = new HashSet<Comment>();
            this.Likes1 = new HashSet<Like>();
            this.Notifications = new HashSet<Notification>();
        }
    
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Description { get; set; }
        public string Photo { get; set; }
        /// <summary>
        /// Like counter that LikeController keeps in step with the Like rows in Likes1; null counts
        /// as 0.
        /// </summary>
        public Nullable<int> Likes { get; set; }
        public Nullable<int> Comments { get; set; }
        public string Privacy { get; set; }
        public Nullable<System.DateTime> CurrentDate { get; set; }
        /// <summary>
        /// LikeController sets this to 1 on a like and 0 on an unlike.
        /// </summary>
        public Nullable<int> Status { get; set; }
        /// <summary>
        /// When set, AddPost redirects to that friend's profile instead of using PostType.
        /// </summary>
        public Nullable<int> FriendId { get; set; }
        public string PostType { get; set; }
    
        public virtual User User { get; set; }
        public virtual ICollection<Comment> Comments1 { get; set; }
        public virtual ICollection<Like> Likes1 { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
        public virtual User User1 { get; set; }
    }
}
