/*
 * Holds an employee's fields for the MVC forms, with data annotations that supply the Catalan
 * labels and the validation messages. In each StringLength message, {0} is the display name and
 * {1} the maximum length.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BelraLix.Models
{
    /// <summary>
    /// An employee as the back end's Admin API sends and receives it; profiles 3 to 7 carry a Driver.
    /// </summary>
    public class Employee
    {
        [Key]
        public Guid EmployeeId { get; set; }

        [Display(Name = "Nom")]
        [Required]
        [StringLength(50, ErrorMessage = "El {0} ha de ser més petit de {1} caràcters")]
        public string Name { get; set; }

        [StringLength(70, ErrorMessage = "El {0} ha de ser més petit de {1} caràcters")]
        [Required]
        [Display(Name = "Cognoms")]
        public string Surname { get; set; }

        [Required]
        [StringLength(20, ErrorMessage = "El {0} ha de ser més petit de {1} caràcters")]
        [Display(Name = "N.I.F.")]
        public string Nif { get; set; }

        /// <summary>
        /// ApplyFormatInEditMode makes edit fields use the same day-first format as display fields,
        /// instead of the culture's default.
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        [Display(Name = "D. Naixement")]
        [DataType(DataType.Date)]
        public DateTime BirthDate { get; set; }

        [Display(Name = "Correu electrònic")]
        [Required(ErrorMessage = "Cal introduir un correu electrònic")]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }

        /// <summary>
        /// In this message {2} is MinimumLength, so the limits shown are 6 and 100. A 5-character
        /// password fails and a 6-character one passes.
        /// </summary>
        [Display(Name = "Contrasenya")]
        [DataType(DataType.Password)]
        [Required(ErrorMessage = "Cal introduir una contrasenya")]
        [StringLength(100, ErrorMessage = "La {0} ha de tenir com a mínim {2} caràcters de longitud i un màxim de {1}.", MinimumLength = 6)]
        public string Password { get; set; }

        [Display(Name = "Actiu")]
        public bool ActiveUser { get; set; }

        public virtual Driver Driver { get; set; }

        [Display(Name = "Perfil")]
        public int Profile { get; set; }

        public bool EditEmployee { get; set; }
    }
}
