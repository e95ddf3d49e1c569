/*
 * Implements the user store on top of WebMatrix WebSecurity for creating accounts and checking
 * passwords. It also looks up names directly in the Users table through Database2Entities2.
 * Because verify returns the result of WebSecurity.Login, a true result also signs the user in.
 */
using System;
using System.Linq;
using System.Web;
using WebMatrix.WebData;
using System.Data.SqlClient;



namespace Online_Book_Store_Project.Models
{
    public interface IUserStore
    {
        void save(string user, string pass);
        Boolean IsExist(string name);
        Boolean verify(string username, string pass);

    }
    public class UserStore : IUserStore
    {

        public void save(string user, string pass)
        {
        
            // Creates both the profile row and the membership row for the user; WebSecurity throws
            // an exception if the name is already taken.
            WebSecurity.CreateUserAndAccount(user, pass);
         }

        public Boolean verify(string username, string pass)
        {
            bool auth = WebSecurity.Login(username, pass);

            if( auth )
            {
                return true;
                
            }
            return false;
        }
        public Boolean IsExist(string name)
        {
            using (Database2Entities2 s1 = new Database2Entities2())
            {
                // The key is the int Id, so the name is looked up in UserName.
                if (s1.Users.FirstOrDefault(x => x.UserName == name) != null)
                {
                    return true;
                }
                return false;
            }

        }

    }
}
