/*
 * Defines the employee record, its validation and display rules, and two static methods that
 * rewrite an employee's rows in the Drivers and DriverCategories tables through ADO.NET. Both
 * methods open a connection from the "DefaultConnection1" connection string and use EmployeeId as
 * DriverId. Each deletes the employee's existing rows and then inserts new ones only when Profile
 * lies strictly between the Office and Administrator roles. The delete and the inserts run in one
 * transaction, so they are committed together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Configuration;

namespace ObveTro.Models
{
    public class Employee
    {
        /// <summary>
        /// This value also becomes DriverId in Drivers and DriverCategories, so an employee's
        /// driver rows share its id.
        /// </summary>
        [Key]
        public Guid EmployeeId { get; set; }

        
        [Display(Name = "Nom")]
        [Required]
        [StringLength(50, ErrorMessage = "El {0} ha de ser més petit de {1} caràcters")]
        public string Name { get; set; }

        [StringLength(70, ErrorMessage = "El {0} ha de ser més petit de {1} caràcters")]
        [Required]
        [Display(Name = "Cognoms")]
        public string Surname { get; set; }

        [Required]
        [StringLength(20, ErrorMessage = "El {0} ha de ser més petit de {1} caràcters")]
        [Display(Name = "N.I.F.")]
        public string Nif { get; set; }

        /// <summary>
        /// The date is shown and edited as day/month/year, for example 05/03/1990.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        [Display(Name = "D. Naixement")]
        [DataType(DataType.Date)]
        public DateTime BirthDate { get; set; }

        [Display(Name = "Correu electrònic")]
        [Required(ErrorMessage = "Cal introduir un correu electrònic")]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }

        /// <summary>
        /// In the message, {1} is the maximum length of 100 and {2} is MinimumLength, which is 6.
        /// </summary>
        [Display(Name = "Contrasenya")]
        [DataType(DataType.Password)]
        [Required(ErrorMessage = "Cal introduir una contrasenya")]
        [StringLength(100, ErrorMessage = "La {0} ha de tenir com a mínim {2} caràcters de longitud i un màxim de {1}.", MinimumLength = 6)]
        public string Password { get; set; }

        [Display(Name = "Actiu")]
        public bool ActiveUser { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework can load the driver lazily; both update methods read their
        /// driver data from it.
        /// </summary>
        public virtual Driver Driver { get; set; }

        /// <summary>
        /// Compared with Security.Roles values; only a profile strictly between Office and
        /// Administrator gets driver rows inserted.
        /// </summary>
        [Display(Name = "Perfil")]
        public int Profile { get; set; }

        /// <summary>
        /// Not mapped to a column, so its value lives only on the object.
        /// </summary>
        [NotMapped]
        public bool EditEmployee { get; set; }
        /// <summary>
        ///  Aquesta rutina actualitza els atributs de driver en la BD 
        /// </summary>
        public static void updateDriver(Employee employee)
        {
            using (var cnn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection1"].ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM Drivers WHERE DriverId =@DriverId", cnn);
                cmd.Parameters.AddWithValue("@DriverId", employee.EmployeeId);
                cnn.Open();
                // A failure in the delete or insert leaves the transaction uncommitted, so both are
                // undone when the connection closes, and it is passed on to the caller.
                cmd.Transaction = cnn.BeginTransaction();
                cmd.ExecuteNonQuery();
                // The bounds are exclusive: a profile equal to Office or to Administrator skips
                // the insert, and the row stays deleted.
                if (employee.Profile > (int)Security.Roles.Office && employee.Profile < (int)Security.Roles.Administrator)
                {

                    // A missing Driver or LicenseId is stored as an empty string, and Active as
                    // false, so the insert never sends a null.
                    string licenseId = "";
                    if (employee.Driver != null && employee.Driver.LicenseId != null) licenseId = employee.Driver.LicenseId;
                    bool active = false;
                    if (employee.Driver != null && employee.Driver.Active) active = true;

                 
                    // The same command is reused so it stays in the transaction; clearing the
                    // parameters avoids adding @DriverId twice.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "INSERT INTO Drivers(DriverId, LicenseID, Active) VALUES (@DriverId, @LicenseId, @Active)";
                    cmd.Parameters.AddWithValue("@DriverId", employee.EmployeeId);
                    cmd.Parameters.AddWithValue("@LicenseId", licenseId);
                    cmd.Parameters.AddWithValue("@Active", active);
                    cmd.ExecuteNonQuery();
                }
                // Only after this commit do the delete and the insert take effect together.
                cmd.Transaction.Commit();
                cnn.Close();
           }
        }
        /// <summary>
        /// Replaces the employee's DriverCategories rows with the ids in Driver.VehicleCategories.
        /// </summary>
        public static void UpdateVehicleCategories(Employee employee)
        {
            // The ids are collected before the connection opens.
            List<Guid> vehicleCategories = new List<Guid>();
            // Driver must not be null here: a null Driver throws before the connection is opened.
            if (employee.Driver.VehicleCategories != null)
            {
                    foreach (VehicleCategory categories in employee.Driver.VehicleCategories)
                    vehicleCategories.Add(categories.VehicleCategoryId);
                }

            using (var cnn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection1"].ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("DELETE FROM DriverCategories WHERE DriverId = @DriverId", cnn);
                cmd.Parameters.AddWithValue("@DriverId", employee.EmployeeId);
                cnn.Open();
                // Uncommitted on a failure: the delete and the inserts are undone together.
                cmd.Transaction = cnn.BeginTransaction();
                cmd.ExecuteNonQuery();
                // With a null list or a non-driver profile, the employee is left with no category
                // rows after the delete.
                if (employee.Driver.VehicleCategories != null && employee.Profile > (int)Security.Roles.Office && employee.Profile < (int)Security.Roles.Administrator)
                {
                
                    cmd.Parameters.Clear();
                    cmd.CommandText = "INSERT INTO DriverCategories VALUES (@DriverId, @VehicleCategoryId)";
                    cmd.Parameters.AddWithValue("@DriverId", employee.EmployeeId);
                    // Runs one insert per id: three categories run three inserts through the same
                    // command.
                    foreach(Guid vcategoryId in vehicleCategories)
                    {
                        // The first pass adds the parameter and later passes only change its
                        // value, so the name is never added twice.
                        if (!cmd.Parameters.Contains("@vehicleCategoryId"))  cmd.Parameters.AddWithValue("@vehicleCategoryId", vcategoryId);
                        else cmd.Parameters["@vehicleCategoryId"].Value = vcategoryId;
                        cmd.ExecuteNonQuery();
                    }
                }
                cmd.Transaction.Commit();
                cnn.Close();
            }
        }
    }
}
