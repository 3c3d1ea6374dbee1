/*
 * Serves the client area's active products with the stock available for each. The controller owns
 * one database context, which is created with it and disposed in Dispose.
 */
using ObveTro.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;

namespace ObveTro.Areas.Client.Controllers
{
    public class ProductsController : ApiController
    {

        private DbContextAPI
            _db = new DbContextAPI();


        public IEnumerable<CartModel> Get()
        {

            // Stock rows are grouped per product so their Items can be summed. For example, rows
            // of 3 and 4 items give a QuantityMax of 7.
            var list = _db.Stocks.Include("Product").Where(m => m.product.Active == true).GroupBy(x => new
            {
                x.ProductId,
                x.product.Name,
                x.product.UnitPrice

            }).Select(x => new CartModel
            {
                ProductId = x.Key.ProductId,
                Name = x.Key.Name,
                UnitPrice = x.Key.UnitPrice,
                QuantityMax = x.Sum(p => p.Items)

            }).ToList();

            return list;
        }
       
        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
