/*
 * Lists active products that have stock, with each product's stock summed into the most that can
 * be ordered, and deletes cart records by id. Both reads run the same grouped query over Stocks,
 * one for all products and one for a single id. Each controller instance holds its own database
 * context, and Dispose releases it.
 */
namespace ObveTro.Areas.Client.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;
    using System.Data.Entity;
    using ObveTro.Models;

    public class CliProductsController : ApiController
    {
        private DbContextAPI _db = new DbContextAPI();

        public IEnumerable<CartModel> Get()
        {
            // Grouping merges all stock rows of a product into one entry, so stock rows with Items
            // 3 and 5 give QuantityMax 8. A product with no stock rows is left out.
            List<CartModel> products = _db.Stocks
                .Include("Product")
                .Where(m => m.product.Active == true)
                .GroupBy(x => new { x.ProductId, x.product.Name, x.product.UnitPrice })
                .Select(x => new CartModel
                {
                    ProductId = x.Key.ProductId,
                    Name = x.Key.Name,
                    UnitPrice = x.Key.UnitPrice,
                    QuantityMax = x.Sum(p => p.Items)
                }).ToList();
            return products;
        }

        public CartModel Get(Guid id)
        {
            // Returns null instead of a 404 when the product is inactive or has no stock rows.
            CartModel products = _db.Stocks
                .Include("Product")
                .Where(m => m.product.Active == true && m.ProductId == id)
                .GroupBy(x => new { x.ProductId, x.product.Name, x.product.UnitPrice })
                .Select(x => new CartModel
                {
                    ProductId = x.Key.ProductId,
                    Name = x.Key.Name,
                    UnitPrice = x.Key.UnitPrice,
                    QuantityMax = x.Sum(p => p.Items)
                }).FirstOrDefault();
            return products;

        }

        public void Delete(Guid id)
        {
            // Looks up a cart, not a product, by primary key; an unknown id gives a 404 before
            // anything is removed.
            Cart cart = _db.Carts.Find(id);
            if (cart == null)
                throw new HttpResponseException(HttpStatusCode.NotFound);
            _db.Carts.Remove(cart);
            _db.SaveChanges();
        }

        protected override void Dispose(bool disposing)
        {
            // dispose db context
            _db.Dispose();
            // dispose of base resources
            base.Dispose(disposing);
        }
    }
}
