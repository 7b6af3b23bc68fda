namespace Social_Frenzy.Models
{
    using System;
    
    public partial class Friend
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int FriendId { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> Time { get; set; }
    
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
    }
}
