/*
 * Declares an empty model class with no properties or behavior.
 */
using System.Web;

namespace GarvoZa.Models
{
    public class CategoryType
    {
    }
}
