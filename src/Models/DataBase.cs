/*
 * Defines two Entity Framework contexts, each built from a named connection string: one for books,
 * and one for users along with WebSecurity's membership, OAuth and role tables.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Online_Book_Store_Project.Models
{
    public class Database1Entities8 : DbContext
    {
        public Database1Entities8()
            : base("name=Database1Entities8")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing UnintentionalCodeFirstException stops Code First from building the model;
            // the model must come from the mapping named in the connection string.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<Book> Books { get; set; }
    
}
public class Database2Entities2 : DbContext
{
    public Database2Entities2()
        : base("name=Database2Entities2")
    {
    }

    protected override void OnModelCreating(DbModelBuilder modelBuilder)
    {
        throw new UnintentionalCodeFirstException();
    }

    public DbSet<User> Users { get; set; }
    public DbSet<webpages_Membership> webpages_Membership { get; set; }
    public DbSet<webpages_OAuthMembership> webpages_OAuthMembership { get; set; }
    public DbSet<webpages_Roles> webpages_Roles { get; set; }
}
}
