/*
 * Three plain classes with settable properties: an integer UserId, an integer RoleId, and a
 * Provider paired with a ProviderUserId string.
 */
namespace Online_Book_Store_Project.Models
{
    public class webpages_Membership
    {
        public int UserId { get; set; }
    }

    public class webpages_OAuthMembership
    {
        public string Provider { get; set; }
        public string ProviderUserId { get; set; }
    }

    public class webpages_Roles
    {
        public int RoleId { get; set; }
    }
}
