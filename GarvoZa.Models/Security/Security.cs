/*
 * Turns a bit-flag role number into role names and reads the current user's id and user object
 * from the web session.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Web;

namespace GarvoZa.Models.Security
{
    public class Security
    {
        /// <summary>
        /// Each role is its own power of two so roles combine with OR: Office | Driver = 6.
        /// </summary>
        [Flags]
        public enum Roles
        {
            None = 0,
            User = 1,
            Office = 2,
            Driver = 4,
            Administrator = 8
        }


        /// <summary>
        /// Walks the binary string from its last character, the lowest bit, with i as the bit
        /// position. Each '1' adds the enum name for 2^i. Example: 10 is "1010", bits 1 and 3 give
        /// 2 and 8, so ["Office", "Administrator"]. Zero gives an empty list, not "None". A bit
        /// above 8 has no enum name, so Enum.GetName adds null.
        /// </summary>
        public static List<string> CreateRoleStringFromInt(int value)
        {
            List<string> thisUserRoles = new List<string>();

            String BinaryStringRepresentation = Convert.ToString(value, 2);

            int i = -1;

            for (int charIndex = BinaryStringRepresentation.Length - 1; charIndex >= 0; charIndex--)
            {
                i++;

                int isactive = int.Parse(BinaryStringRepresentation[charIndex].ToString());

                if (isactive == 1)
                {

                    int roleNumber = (int)Math.Pow(2, i);
                    string roleName = Enum.GetName(typeof(Security.Roles), roleNumber);
                    thisUserRoles.Add(roleName);
                }

            }
            return thisUserRoles;
        }

        public static Guid? getCurrentGuid()
        {
            if (HttpContext.Current.Session["userId"] != null)
                return (Guid)HttpContext.Current.Session["userId"];
            else
                return null;
        }

        public static WebUser getCurrentUser() {
            // Same pattern for the "user" entry, which must hold a WebUser.
            if (HttpContext.Current.Session["user"] != null)
                return (WebUser)HttpContext.Current.Session["user"];
            else
                return null;
        }
    }
}
