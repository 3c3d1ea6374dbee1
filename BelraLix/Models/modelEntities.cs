using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Web.Security;

namespace BelraLix.Models
{
    /// <summary>
    /// Every address is built by plain concatenation onto the server root, so that setting should
    /// carry no trailing slash, or the paths would hold a double slash. The fields are public and
    /// not readonly, so any code can swap an address at run time.
    /// </summary>
    public class WebAddress
    {
        #region Server de dades

        /// <summary>
        /// Read once, when WebAddress is first touched. If the "ServerAdress" app setting is
        /// absent, the indexer yields null and ToString throws, so the type initializer fails and
        /// every address below becomes unusable for the life of the app domain.
        /// </summary>
        private static string ServeUri = System.Configuration.ConfigurationManager.AppSettings["ServerAdress"].ToString();
        
        #endregion


        #region Adreces de Metodes de Web API

        /// <summary>
            /// URI dels Metodes per la entitat Productes
            /// </summary>
        public static string ProductAddress = ServeUri + "/Admin/api/AdProducts";

        /// <summary>
            /// URI dels Metodes per la entitat DetallProducte
            /// </summary>
        public static string ProductDetailsAddress = ServeUri + "/Admin/api/AdProductDetail";

        /// <summary>
        /// URI dels Metodes per la entitat Magatzemes
        /// </summary>
        public static string StoreAddress = ServeUri + "/Admin/api/AdStores";

        /// <summary>
        /// URI dels Metodes per la entitat Vehicles
        /// </summary>
        public static string VehicleAddress = ServeUri + "/Admin/api/AdVehicles";

       

        /// <summary>
        /// URI dels Metodes per la entitat Categories dels Vehicles
        /// </summary>
        public static string VehicleCategoryAddress = ServeUri + "/Admin/api/AdVehicleCategories";


        /// <summary>
        /// URI dels Metodes per la entitat Empleats
        /// </summary>
        public static string EmployeesAddress = ServeUri + "/Admin/api/AdEmployees";

        /// <summary>
            /// URI dels Metodes per la entitat Clients
            /// </summary>
        public static string CustomerAddress = ServeUri + "/Admin/api/AdCustomers";

        /// <summary>
            /// URI dels Metodes per la entitat DetallClients
            /// </summary>
        public static string CustomerDetailAddress = ServeUri + "/Admin/api/AdCustomerDetails";

        /// <summary>
            /// URI dels Metodes per la entitat Comanda
            /// </summary>
        public static string OrdersAddress = ServeUri + "/Admin/api/AdOrders";

        /// <summary>
        /// URI dels Metodes per la entitat Estocs
        /// </summary>
        public static string StocksAddress = ServeUri + "/Admin/api/AdStocks";

        /// <summary>
        /// URI dels Metodes per la entitat Vehicles dels Conductors
        /// </summary>
        public static string DriverVehiclesAddress = ServeUri + "/Admin/api/AdDriverVehicles";

        /// <summary>
        /// URI dels Metodes per la entitat Routes
        /// </summary>
        public static string RoutesAddress = ServeUri + "/Admin/api/AdRoutes";

        /// <summary>
        /// URI dels Metodes per validar el nom d'usuari
        /// </summary>
        public static string ValidateAddress = ServeUri + "/Admin/api/AdValidate";
        
        #endregion
    }

    #region Classes per la definició de les entitats del web

    /// <summary>
    /// Class per a la definició dels productes
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Codi del producte
        /// </summary>
        [Key]
        public Guid ProductId { get; set; }

        /// <summary>
        /// Nom del producte
        /// </summary>
        [StringLength(100)]
        [Display(Name = "Nom del Producte")]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Amplada del producte en cm
        /// </summary>
        [Required]
        [Display(Name = "Amplària (cm.) ")]
        public int Width { get; set; }

        /// <summary>
        /// Alçada del producte en cm
        /// </summary>
        [Required]
        [Display(Name = "Alçada (cm.)")]
        public int Height { get; set; }

        /// <summary>
        /// Profunditat del producte en cm
        /// </summary>
        [Required]
        [Display(Name = "Profunditat (cm.)")]
        public int Depth { get; set; }

        /// <summary>
        /// Pes del producte en Gr
        /// </summary>
        [Display(Name = "Pes (Gr.)")]
        [Required]
        public int Weight { get; set; }

        /// <summary>
        /// Preu unitari del producte
        /// </summary>
        [DisplayFormat(DataFormatString = "{0:C2}")]
        [Required]
        [Display(Name = "Preu Unitari")]
        public double UnitPrice { get; set; }

        /// <summary>
        /// Si el producte requereix d'emmagatzematge frigorific
        /// </summary>
        [Display(Name = "Producte Refrigerat")]
        public bool Refrigerated { get; set; }

        /// <summary>
        /// Si el producte esta actiu o es pot donar de baixa
        /// </summary>
        [Display(Name = "Producte Actiu")]
        public bool Active { get; set; }

        /// <summary>
        /// Relació amb la entitat estoc
        /// </summary>
        public virtual ICollection<Stock> Stocks { get; set; }
    }

    /// <summary>
    /// Class per a la definició de un usuari del servei web
    /// </summary>
    public class WebUser
    {
        /// <summary>
        /// nom d'usuari
        /// </summary>
        [Required]
        [Display(Name = "Nom d'usuari")]
        public string UserName { get; set; }

        /// <summary>
        /// Password o contrasenya d'accés
        /// </summary>
        [Required]
        [Display(Name = "Contrasenya")]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// Per recordar les credencials al servei web
        /// </summary>
        public bool RememberMe { get; set; }

        /// <summary>
        /// ID de l'usuari, utilitzat principalment pel client
        /// </summary>
        public Guid? UserId { get; set; }

        /// <summary>
        /// Els roles configurats per l'usuari
        /// </summary>
        public int Roles { get; set; }
    }

    /// <summary>
    /// Definició dels tipus de Perfils
    /// </summary>
    [Flags]
    public enum SecurityProfile
    {
        /// <summary>
        /// With [Flags], None = 0 means no profile bits set. A test like (x &amp; None) == None is
        /// always true, so check for None with equality instead.
        /// </summary>
        [Description("Cap Perfil")]
        None = 0,
        /// <summary>
        /// Each single profile takes its own bit (1, 2, 4, 8), which lets several profiles combine
        /// in one int. For example, User | Driver = 5.
        /// </summary>
        [Description("Usuari del Web")]
        User = 1,
        /// <summary>
        /// The Description texts are labels for display. Renaming them leaves the stored numeric
        /// values unchanged.
        /// </summary>
        [Description("Oficines")]
        Office = 2,
        [Description("Conductor")]
        Driver = 4,
        /// <summary>
        /// All is the bitwise union of Office and Driver, 2 | 4 = 6. It leaves out User and
        /// Administrator, so a test such as (profile &amp; All) == All holds only when both Office
        /// and Driver are set.
        /// </summary>
        [Description("Oficines i Conductor")]
        All = 6,
        /// <summary>
        /// Administrator is a bit of its own and does not imply Office or Driver. Code that wants
        /// admins to pass Office checks has to test for this bit as well.
        /// </summary>
        [Description("Administrador")]
        Administrator = 8,
    }
    
    #endregion
}
