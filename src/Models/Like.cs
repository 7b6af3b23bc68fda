namespace Social_Frenzy.Models
{
    using System;
    
    public partial class Like
    {
        public int Id { get; set; }
        public int PostId { get; set; }
        public int UserId { get; set; }
        public string Type { get; set; }
        public Nullable<int> CommentId { get; set; }
    
        public virtual Comment Comment { get; set; }
        public virtual Post Post { get; set; }
        public virtual User User { get; set; }
    }
}
