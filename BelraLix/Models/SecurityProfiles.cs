/*
 * Builds MVC drop-down lists of every SecurityProfile value, each with the integer as the option
 * value and the Description text as the label, and looks up the description for a stored integer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace BelraLix.Models
{
    public class SecurityProfiles
    {
        /// <summary>
        /// Builds the list with no option preselected.
        /// </summary>
        public static SelectList getSecurityProfiles()
        {
            var places = new List<Object>();
            foreach (SecurityProfile profile in Enum.GetValues(typeof(SecurityProfile)))
            {
                places.Add(new { enumValue = profile, intValue = (int)profile, stringValue = profile.ToString(), Description = profile.Description() });
            }
            return new SelectList(places, "intValue", "Description");
        }

        /// <summary>
        /// Preselects the option whose intValue equals valor.
        /// </summary>
        public static SelectList getSecurityProfiles(int valor)
        {
            var places = new List<Object>();
            foreach (SecurityProfile profile in Enum.GetValues(typeof(SecurityProfile)))
            {
                places.Add(new { enumValue = profile, intValue = (int)profile, stringValue = profile.ToString(), Description = profile.Description() });
            }
            return new SelectList(places, "intValue", "Description", valor);
        }

        /// <summary>
        /// Casts the stored integer back to SecurityProfile and returns that value's description
        /// text.
        /// </summary>
        public static string getDescription(int value)
        {
            return ((SecurityProfile)value).Description();
        }
    }
}
