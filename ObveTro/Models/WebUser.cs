/*
 * Holds login form values together with the role bitmask and id of a validated user.
 */
using System;

namespace ObveTro.Models
{
    public class WebUser
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
        public int Roles { get; set; }
        public Guid? UserId { get; set; }
    }
}
