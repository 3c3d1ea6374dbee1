using System;
using System.Web;

namespace ObveTro.Models
{
    public class Aux
    {
        /// <summary>
        /// Parses a stored coordinate string by turning dots into commas, so it depends on a comma
        /// decimal separator in the current culture.
        /// </summary>
        public static double ConverStringPositionToDouble(string position)
        {
            return double.Parse(position.Replace(@".", ","));
        }
    }
}
