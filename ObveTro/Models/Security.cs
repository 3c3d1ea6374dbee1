/*
 * Checks credentials against the Customers and Employees tables with parameterized SQL on the
 * DefaultConnection1 connection string, and turns a role bitmask into role names. A matching
 * customer yields only its id. A matching employee yields a WebUser whose Roles is the integer
 * Profile mask. getCurrentGuid returns an id only if a WebUser has already been cached under the
 * authenticated name.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using System.Configuration;

namespace ObveTro.Models
{
    public class Security
    {

        /// <summary>
        /// Each role owns one bit, so several roles combine into one integer, such as 6 for Office
        /// plus Driver.
        /// </summary>
        [Flags]
        public enum Roles { None = 0, User = 1, Office = 2, Driver = 4, Administrator = 8 }
       
        /// <summary>
        /// Returns the CustomerId of the first active customer whose email and password both match,
        /// or null when no row matches.
        /// </summary>
        public static Guid? ValidateUser(string UserName, string Password)
        {
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection1"].ConnectionString))
            {
                Guid? usuari = null;

                SqlCommand cmd = new SqlCommand("SELECT CustomerId, Name, Email, Password, Active FROM Customers WHERE Email=@Email AND Password=@Password AND Active=1", conn);
                cmd.Parameters.AddWithValue("@Email", UserName);
                cmd.Parameters.AddWithValue("@Password", Password);

                conn.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    usuari = (Guid)dr["CustomerId"];
                }

                conn.Close();

                return usuari;
            }
        }

        /// <summary>
        /// Returns null when no active employee matches; otherwise a new WebUser whose Roles holds
        /// the raw Profile value, which the cast requires to be an int column.
        /// </summary>
        public static WebUser ValidateEmployee(string userName, string password)
        {
            WebUser user = null;

            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["DefaultConnection1"].ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("SELECT EmployeeId, Profile FROM Employees WHERE Email=@Email AND Password=@Password AND ActiveUser=1", conn);
                cmd.Parameters.AddWithValue("@Email", userName);
                cmd.Parameters.AddWithValue("@Password", password);

                conn.Open();

                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    user = new WebUser();
                    user.UserId = (Guid)dr["EmployeeId"];
                    user.Roles = (int)dr["Profile"];
                }

                conn.Close();

                return user;
            }
           
        }

        public static void getUserRoles(string user, string Password , int Type) { 
            }



        /// <summary>
        /// Walks the binary digits from least significant upward and names each set bit. For
        /// example, 10 gives "1010", which yields Office (bit 1) and then Administrator (bit 3),
        /// while zero gives an empty list. A set bit above 8 has no Roles name, so Enum.GetName
        /// adds null for it.
        /// </summary>
        public static List<string> CreateRoleStringFromInt(int value) {
            List<string> roles = new List<string>();

            string bin = Convert.ToString(value, 2);
            int valor = -1;

            for (int i = bin.Length - 1; i >= 0; i--) {
                valor++;
                int boolean = int.Parse(bin[i].ToString());
                if (boolean == 1) {
                    int mathValue = (int)Math.Pow(2,valor);
                    string rol = Enum.GetName(typeof(Roles), mathValue);
                    
                    roles.Add(rol);
                }
            }

            return roles;

        }


        string[] CreateString(int value) {
            if (value <= 0)
                return null;

            string valores = Convert.ToString(value, 2);
            int valor = valores.Length;

           
            while (valor == 0) {
                valor--;
            }

            return null;
        }


        /// <summary>
        /// Returns null unless the request is authenticated and a WebUser is cached under
        /// "WebUser_" plus the identity name.
        /// </summary>
        public static Guid? getCurrentGuid()
        {

            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                string key = string.Format("WebUser_{0}", HttpContext.Current.User.Identity.Name);

                if (HttpRuntime.Cache[key] != null)
                {
                    WebUser user = (WebUser)HttpRuntime.Cache[key];
                    return user.UserId;
                } 
            }

            return null;

        }

        


    }
}
