/*
 * Entity Framework context opened through the myDBEntities connection string, exposing the four
 * tables the controllers read and write.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Web;

namespace Anime.Models
{
    public class myDBEntities : DbContext
    {
        public myDBEntities()
            : base("name=myDBEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here means the model must come from the mapping named in the connection
            // string, not from code-first conventions, so building a model from these classes
            // alone fails.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<users> users { get; set; }
        public virtual DbSet<admins> admins { get; set; }
        public virtual DbSet<store> store { get; set; }
        public virtual DbSet<about> about { get; set; }
    }
}
