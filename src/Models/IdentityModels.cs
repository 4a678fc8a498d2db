/*
 * Defines a minimal user record and the Entity Framework context that maps posts, comments and
 * users to the database named by the DefaultConnection connection string.
 */
using System.Data.Entity;

namespace Kodlarim.Models
{
    public class ApplicationUser
    {
        public string Id { get; set; }
        public string UserName { get; set; }
    }

    public class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext() : base("DefaultConnection")
        {
        }

        public DbSet<Post> Post { get; set; }
        public DbSet<Comment> Comment { get; set; }
        public DbSet<ApplicationUser> Users { get; set; }
    }
}
