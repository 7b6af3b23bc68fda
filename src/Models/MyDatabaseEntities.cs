namespace Social_Frenzy.Models
{
    using System.Configuration;
    using Microsoft.EntityFrameworkCore;
    
    public partial class MyDatabaseEntities : DbContext
    {
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["MyDatabaseEntities"].ConnectionString);
        }
    
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Post>().HasOne(x => x.User).WithMany(x => x.Posts).HasForeignKey(x => x.UserId);
            modelBuilder.Entity<Post>().HasOne(x => x.User1).WithMany(x => x.Posts1).HasForeignKey(x => x.FriendId);
            modelBuilder.Entity<Comment>().HasOne(x => x.User).WithMany(x => x.Comments).HasForeignKey(x => x.UserId);
            modelBuilder.Entity<Comment>().HasOne(x => x.User1).WithMany(x => x.Comments1).HasForeignKey(x => x.FriendId);
            modelBuilder.Entity<Comment>().HasOne(x => x.Post).WithMany(x => x.Comments1).HasForeignKey(x => x.PostId);
            modelBuilder.Entity<Like>().HasOne(x => x.User).WithMany(x => x.Likes).HasForeignKey(x => x.UserId);
            modelBuilder.Entity<Like>().HasOne(x => x.Post).WithMany(x => x.Likes1).HasForeignKey(x => x.PostId);
            modelBuilder.Entity<Like>().HasOne(x => x.Comment).WithMany(x => x.Likes1).HasForeignKey(x => x.CommentId);
            modelBuilder.Entity<Friend>().HasOne(x => x.User).WithMany(x => x.Friends1).HasForeignKey(x => x.UserId);
            modelBuilder.Entity<Friend>().HasOne(x => x.User1).WithMany(x => x.Friends2).HasForeignKey(x => x.FriendId);
            modelBuilder.Entity<Notification>().HasOne(x => x.User).WithMany(x => x.Notifications).HasForeignKey(x => x.UserId);
            modelBuilder.Entity<Notification>().HasOne(x => x.User1).WithMany(x => x.Notifications1).HasForeignKey(x => x.FriendId);
            modelBuilder.Entity<Notification>().HasOne(x => x.User2).WithMany(x => x.Notifications2).HasForeignKey(x => x.Liker);
            modelBuilder.Entity<Notification>().HasOne(x => x.Post).WithMany(x => x.Notifications).HasForeignKey(x => x.PostId);
            modelBuilder.Entity<Notification>().HasOne(x => x.Comment).WithMany(x => x.Notifications).HasForeignKey(x => x.CommentId);
        }
    
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<Post> Posts { get; set; }
        public virtual DbSet<Comment> Comments { get; set; }
        public virtual DbSet<Like> Likes { get; set; }
        public virtual DbSet<Friend> Friends { get; set; }
        public virtual DbSet<Notification> Notifications { get; set; }
    }
}
