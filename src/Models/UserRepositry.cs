using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Social_Frenzy.Models
{
    public class UserRepositry:IUserRepositry
    {
        MyDatabaseEntities entity=new MyDatabaseEntities();


        public User ValidateUser(User obj)
        {
            List<User> userlst=entity.Users.ToList();
           
            foreach(var user in userlst)
            {
                if(user.Email==obj.Email)
                {
                    if(user.Password==obj.Password)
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
