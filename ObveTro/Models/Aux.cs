using System;
using System.Globalization;
using System.Web;

namespace ObveTro.Models
{
    public class Aux
    {
        /// <summary>
        /// Parses a stored coordinate string whose decimal separator is a dot or a comma, whatever the
        /// current culture.
        /// </summary>
        public static double ConverStringPositionToDouble(string position)
        {
            return double.Parse(position.Replace(",", "."), CultureInfo.InvariantCulture);
        }
    }
}
