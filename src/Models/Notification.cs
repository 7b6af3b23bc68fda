/*
 * Entity for one notification row that links to a post, an optional comment and several users.
 */
namespace Social_Frenzy.Models
{
    using System;
    
    public partial class Notification
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Note { get; set; }
        public Nullable<System.DateTime> Time { get; set; }
        public int PostId { get; set; }
        /// <summary>
        /// Null marks a post-like notification, which DeleteLikeNotification uses to tell post
        /// notifications from comment notifications.
        /// </summary>
        public Nullable<int> CommentId { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> CurrentDate { get; set; }
        public Nullable<int> FriendId { get; set; }
        /// <summary>
        /// Set only for comment likes, to the liked comment's FriendId.
        /// </summary>
        public Nullable<int> Liker { get; set; }
    
        public virtual Comment Comment { get; set; }
        public virtual User User { get; set; }
        public virtual Post Post { get; set; }
        public virtual User User1 { get; set; }
        public virtual User User2 { get; set; }
    }
}
