/*
 * Turns a combined role number into the names of its roles, and reads the current user's id from
 * the web session.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace BelraLix.Models.Security
{
    public class Security
    {
        /// <summary>
        /// Each role is one bit, so a user's roles combine by OR; for example, Office | Driver = 6.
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
        /// Walks the binary digits from the lowest bit and maps each set bit at position p to the
        /// name of 2^p. For example, 9 becomes "1001" and yields User, then Administrator, while 0
        /// yields an empty list.
        /// </summary>
        public static List<String> CreateRoleStringFromInt(int value)
        {
            List<String> list = new List<String>();
            String binary= Convert.ToString(value, 2);
            int currentBinaryValue = -1;
            for (int i = (binary.Length-1); i >=0; i--)
            {
                currentBinaryValue++;
                int val = int.Parse(binary[i].ToString());
                if (val == 1)
                {
                    int roleValue = (int)Math.Pow(2, currentBinaryValue);
                    var role = Enum.GetName(typeof(Roles), roleValue);
                    list.Add(role);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null when the session holds no "userId"; otherwise it unboxes the stored value
        /// as a Guid.
        /// </summary>
        public static Guid? getCurrentGuid()
        {
            if (HttpContext.Current.Session["userId"] != null)
            {
                return (Guid)HttpContext.Current.Session["userId"];
            }
            return null;
        }
    }
}
