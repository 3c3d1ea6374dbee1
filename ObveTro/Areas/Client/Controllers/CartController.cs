/*
 * Client cart endpoints keyed by customer id. Get lists cart rows with product names, and Post
 * adds a product or raises its quantity, returning the whole cart. Delete empties the cart after
 * checking credentials from the Authorization header.
 */
using Newtonsoft.Json;
using ObveTro.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web;

namespace ObveTro.Areas.Client.Controllers
{
    public class CartController : ApiController
    {
        private DbContextAPI _db = new DbContextAPI();

        public IEnumerable<Cart> Get(Guid id)
        {

            // Include loads each row's Product in the same query, so the loop below needs no
            // further lookups.
            var carts = _db.Carts.Include("Product").Where(m => m.CustomerId == id).ToList();

            if (carts.Count > 0)
            {
                foreach (var cart in carts)
                {
                    cart.Name = cart.Product.Name;
                }

                return carts;

            }
            // A customer with no cart rows gets null rather than an empty list.
            return null;

        }

        public IEnumerable<Cart> Post([FromBody]dynamic value)
        {
            Cart cart = JsonConvert.DeserializeObject<Cart>(value.ToString());
            var cartDb = _db.Carts.Where(m => m.CustomerId == cart.CustomerId && m.ProductId == cart.ProductId).FirstOrDefault();

            var product = _db.Products.Find(cart.ProductId);

            // The price always comes from the stored product, not from the request. An unknown
            // ProductId leaves product null, and this line throws.
            cart.UnitPrice = product.UnitPrice;

            cart.CartId = Guid.NewGuid();

            if (cartDb != null)
            {
                // Quantities add up, so a stored 2 plus a posted 3 becomes 5. The stored row keeps
                // its earlier UnitPrice and CartId.
                cartDb.Quantity += cart.Quantity;                    
                _db.Entry(cartDb).State = System.Data.Entity.EntityState.Modified;
            }else
                _db.Carts.Add(cart);

            _db.SaveChanges();

            var cartsDb = _db.Carts.Where(m => m.CustomerId == cart.CustomerId).ToList();

            return cartsDb;
        }
        [HttpDelete]
        public void Delete([FromBody]dynamic value)
        {
            var h = ControllerContext.Request.Headers.Authorization.Parameter;
            // The decoded text reads username:password:customerId. Fewer than three parts makes
            // the indexing throw, and a malformed id makes Guid.Parse throw.
            var s = Encoding.UTF8.GetString(Convert.FromBase64String(h));
            string username = s.Split(':')[0];
            string password = s.Split(':')[1];
            string c = s.Split(':')[2];
            Guid id = Guid.Parse(c);

            // Deletion goes ahead only when ValidateUser returns the same id the header carried.
            if (Security.ValidateUser(username, password) != id)
                throw new HttpResponseException(HttpStatusCode.Unauthorized);

            var carts = _db.Carts.Where(m => m.CustomerId == id).ToList();

            foreach(var cart in carts)
            {
                _db.Carts.Remove(cart);
            }

            _db.SaveChanges();
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
