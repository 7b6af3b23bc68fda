/*
 * Checks login credentials and registers users against the Users table, with hashing from
 * System.Web.Helpers.Crypto. Save hashes the password before insert, and ValidateUser verifies a
 * typed password against the stored hash.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Helpers;

namespace Social_Frenzy.Models
{
    public class UserRepositry:IUserRepositry
    {
        MyDatabaseEntities entity=new MyDatabaseEntities();


        public User ValidateUser(User obj)
        {
            // Loads every user into memory and scans them in turn.
            List<User> userlst=entity.Users.ToList();
           
            foreach(var user in userlst)
            {
                // The first email match decides the result: a wrong password returns null without
                // checking later users with the same email.
                if(user.Email==obj.Email)
                {
                    if(Crypto.VerifyHashedPassword(user.Password, obj.Password))
                    {
                     return user;
                    }
                    else { return null; }
                }
                    
            }
            return null;
        }
        public void Save(User obj)
        {
            // Replaces the plain password on the caller's object with its hash before the insert.
            obj.Password = Crypto.HashPassword(obj.Password);
            entity.Users.Add(obj);
            entity.SaveChanges();
        }
    }
    public interface IUserRepositry
    {
        User ValidateUser(User obj);
        void Save(User obj);
    }
}
