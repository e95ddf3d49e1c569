/*
 * Entity for a user row with an id, a name and roles; the constructor starts the roles as an empty
 * set, so a new User never has a null collection.
 */
namespace Online_Book_Store_Project.Models
{
    using System.Collections.Generic;
    
    public class User
    {
        public User()
        {
            this.webpages_Roles = new HashSet<webpages_Roles>();
        }
    
        public int Id { get; set; }
        public string UserName { get; set; }
    
        public virtual ICollection<webpages_Roles> webpages_Roles { get; set; }
    }
}
