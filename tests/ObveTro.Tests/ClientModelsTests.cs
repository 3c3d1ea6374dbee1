/*
 * Checks that the client library turns a role bitmask into role names in the order of its set
 * bits.
 */
using GarvoZa.Models.Security;
using Xunit;

namespace ObveTro.Tests
{
    /// <summary>The client models library (GarvoZa.Models).</summary>
    public class ClientModelsTests
    {
        [Fact]
        public void Role_names_follow_the_set_bits_lowest_first()
        {
            // 11 is binary 1011, so bits 0, 1 and 3 give three names; 4 sets bit 2 alone, and 0
            // gives an empty result.
            Assert.Equal(new[] { "User", "Office", "Administrator" }, Security.CreateRoleStringFromInt(11));
            Assert.Equal(new[] { "Driver" }, Security.CreateRoleStringFromInt(4));
            Assert.Empty(Security.CreateRoleStringFromInt(0));
        }
    }
}
