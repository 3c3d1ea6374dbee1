using System.Linq;
using Xunit;

namespace ObveTro.Tests
{
    /// <summary>The Admin API jobs of ../shared/JOBS.md, over HTTP against the served back end.</summary>
    public class AdminApiTests : IClassFixture<BackEnd>
    {
        readonly BackEnd api;

        public AdminApiTests(BackEnd api) { this.api = api; }

        [Fact]
        public void A1_Products_are_created_listed_read_and_updated()
        {
            api.Post("/Admin/api/AdProducts", new { Name = "Taula", Width = 80, Height = 75, Depth = 80, Weight = 12000, UnitPrice = 99.5, Active = true });
            api.Post("/Admin/api/AdProducts", new { Name = "Gelat", Width = 10, Height = 10, Depth = 10, Weight = 500, UnitPrice = 3.2, Refrigerated = true, Active = true });
            var products = api.Get("/Admin/api/AdProducts");
            var table = products.Single(p => (string)p["Name"] == "Taula");
            Assert.Contains(products, p => (string)p["Name"] == "Gelat" && (bool)p["Refrigerated"]);

            string id = (string)table["ProductId"];
            Assert.Equal(99.5, (double)api.Get("/Admin/api/AdProducts/" + id)["UnitPrice"]);

            table["UnitPrice"] = 120.0;
            api.Put("/Admin/api/AdProducts/" + id, table);
            Assert.Equal(120.0, (double)api.Get("/Admin/api/AdProducts/" + id)["UnitPrice"]);
        }
    }
}
