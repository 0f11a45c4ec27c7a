using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Teldazo.Dal.Repository
{
	public class TeldazoDbConfiguration : DbConfiguration
	{
		public TeldazoDbConfiguration()
		{
			SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
			SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
		}
	}

	/// <summary>
	/// The SQLite database that Schema.sql creates; the connection string "Teldazo" comes from the program's config.
	/// </summary>
	public class TeldazoDbContext : DbContext
	{
		static TeldazoDbContext()
		{
			Database.SetInitializer<TeldazoDbContext>(null);
		}

		public TeldazoDbContext() : base("name=Teldazo") {}

		public DbSet<User> Users {get;set;}
		public DbSet<Group> Groups {get;set;}
		public DbSet<UserGroups> UserGroups {get;set;}
		public DbSet<Module> Modules {get;set;}
		public DbSet<ModuleGroupPermissions> ModuleGroupPermissions {get;set;}
		public DbSet<SystemSettings> SystemSettings {get;set;}
		public DbSet<TeldazoLog> Logs {get;set;}

		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
			modelBuilder.Entity<UserGroups>().HasRequired(ug => ug.Group).WithMany().HasForeignKey(ug => ug.group_id);
			modelBuilder.Entity<UserGroups>().HasRequired(ug => ug.User).WithMany().HasForeignKey(ug => ug.user_id);
		}
	}

	public abstract class TeldazoEFRepository<T> : System.IDisposable where T : class
	{
		protected TeldazoDbContext db = new TeldazoDbContext();

		public T Get(long id)
		{
			return db.Set<T>().Find(id);
		}

		/// <summary>
		/// The item itself is stored, and so holds its new id afterwards.
		/// </summary>
		public void Add(ref T item)
		{
			db.Set<T>().Add(item);
			db.SaveChanges();
		}

		/// <summary>
		/// Copies a detached item's values onto the tracked entity with its id.
		/// </summary>
		protected void UpdateEntity(T item, long id)
		{
			db.Entry(Get(id)).CurrentValues.SetValues(item);
			db.SaveChanges();
		}

		public void Remove(long id)
		{
			db.Set<T>().Remove(Get(id));
			db.SaveChanges();
		}

		public void Dispose()
		{
			db.Dispose();
		}
	}
}
