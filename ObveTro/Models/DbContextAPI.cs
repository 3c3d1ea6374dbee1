/*
 * Entity Framework context with one set per entity. OnModelCreating adds fluent rules for Driver
 * only: a key shared with Employee and a many-to-many link to vehicle categories through a join
 * table.
 */
using System.Data.Entity;

namespace ObveTro.Models {
    public class DbContextAPI : DbContext {
        public DbSet<Employee> Employees { get; set; }
        public DbSet<Driver> Drivers { get; set; }
        public DbSet<Store> Stores { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Stock> Stocks { get; set; }
        public DbSet<Vehicle> Vehicles { get; set; }
        public DbSet<VehicleCategory> VehicleCategories { get; set; }
        public DbSet<Cart> Carts { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<OrderDetail> OrderDetails { get; set; }
        public DbSet<Customer> Customers { get; set; }
        public DbSet<DriverVehicle> DriverVehicles { get; set; }
        public DbSet<TransportRoute> TransportRoutes { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder) {

            modelBuilder.Entity<Driver>().HasKey(e => e.DriverId);

            // The database does not generate this key, so it must be supplied; it takes the
            // related Employee's key through the one-to-one rule below.
            modelBuilder.Entity<Driver>().Property(e => e.DriverId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Driver is the dependent side, so it cannot exist without an Employee, and DriverId
            // also serves as the foreign key to that Employee.
            modelBuilder.Entity<Driver>().HasRequired(e => e.Employee).WithRequiredDependent(s => s.Driver);

            // The join table DriverCategories holds the DriverId and VehicleCategoryId pairs. The
            // driver-vehicle pairing reads these pairs through Include("VehicleCategories").
            modelBuilder.Entity<Driver>().HasMany(s => s.VehicleCategories).WithMany(c => c.Drivers).Map(
                             c =>
                             {
                                 c.MapLeftKey("DriverId");
                                 c.MapRightKey("VehicleCategoryId");
                                 c.ToTable("DriverCategories");
                             });

            base.OnModelCreating(modelBuilder);
        }
    }
}
