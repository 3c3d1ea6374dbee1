using System.Web;

namespace GarvoZa.Models
{
}
