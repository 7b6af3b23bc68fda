/*
 * Entity for a user account. It holds profile strings, a hashed password and many navigation
 * collections. The constructor makes every collection an empty set so new related rows can be
 * added straight away. UserRepositry reads and writes Email and Password, and AddLikeNotification
 * uses FirstName and LastName to build notification text.
 */
namespace Social_Frenzy.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class User
    {
        public User()
        {
            this.Posts = new HashSet<Post>();
            this.Comments = new HashSet<Comment>();
            this.Likes = new HashSet<Like>();
            this.Friends1 = new HashSet<Friend>();
            this.Friends2 = new HashSet<Friend>();
            this.Notifications = new HashSet<Notification>();
            this.Posts1 = new HashSet<Post>();
            this.Notifications1 = new HashSet<Notification>();
            this.Comments1 = new HashSet<Comment>();
            this.Notifications2 = new HashSet<Notification>();
        }
    
        public int Id { get; set; }
        /// <summary>
        /// AddLikeNotification joins FirstName and LastName with a space for a note such as
        /// "&lt;first&gt; &lt;last&gt; likes your post."
        /// </summary>
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// ValidateUser compares this with case-sensitive equality and checks only the first match.
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// Save stores the Crypto.HashPassword hash here, and ValidateUser checks typed passwords
        /// against it.
        /// </summary>
        public string Password { get; set; }
        public string City { get; set; }
        public string Work { get; set; }
        public string From { get; set; }
        public string Study { get; set; }
        public string Profile { get; set; }
        /// <summary>
        /// Day, Month and Year are plain strings, so no date parsing or checking happens at this
        /// level.
        /// </summary>
        public string Day { get; set; }
        public string JoinDate { get; set; }
        public string Sex { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }
        public string Photo { get; set; }
        public Nullable<int> Friends { get; set; }
        public string Type { get; set; }
    
        public virtual ICollection<Post> Posts { get; set; }
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Like> Likes { get; set; }
        public virtual ICollection<Friend> Friends1 { get; set; }
        public virtual ICollection<Friend> Friends2 { get; set; }
        public virtual ICollection<Notification> Notifications { get; set; }
        public virtual ICollection<Post> Posts1 { get; set; }
        public virtual ICollection<Notification> Notifications1 { get; set; }
        public virtual ICollection<Comment> Comments1 { get; set; }
        public virtual ICollection<Notification> Notifications2 { get; set; }
    }
}
