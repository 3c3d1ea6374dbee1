/*
 * Login form model with a required user name and a masked password, plus remember-me, an optional
 * user id and a role number.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace GarvoZa.Models
{
    public class WebUser
    {
        [Required]
        [Display(Name = "Nom d'usuari")]
        public string UserName { get; set; }

        [Required]
        [Display(Name = "Contrasenya")]
        [DataType(DataType.Password)]
        public string Password { get; set; }
        public bool RememberMe { get; set; }
        public Guid? UserId { get; set; }
        public int Roles { get; set; }
    }
}
