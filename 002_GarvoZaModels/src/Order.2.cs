namespace GarvoZa.Models
{
}
