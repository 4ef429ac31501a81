/*
 * Checks that BaseEntityResolver lets a list typed only as BaseEntity round-trip through
 * System.Text.Json. Each element is written with its full type name under an "@type" key and read
 * back as the concrete Product or ProductionState with its values intact.
 */
using System.Text.Json;
using Shared.Common.JsonResolvers;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class BaseEntityResolverTests
{
    [Fact]
    public void EntitiesTypedAsBaseEntityCarryTheirTypeAndReadBackAsIt()
    {
        var options = new JsonSerializerOptions { TypeInfoResolver = new BaseEntityResolver() };
        var id = Guid.NewGuid();
        var entities = new List<BaseEntity>
        {
            new Product { Id = id, Name = "Eggs L x6" },
            new ProductionState { Code = "PLANNED", SortOrder = 3 }
        };

        var json = JsonSerializer.Serialize(entities, options);
        // Reading back works only because the same resolver reads "@type" to choose the concrete
        // class; without it the elements could not become Product and ProductionState again.
        var back = JsonSerializer.Deserialize<List<BaseEntity>>(json, options)!;

        Assert.Contains("\"@type\":\"Shared.Data.Entities.Product\"", json);
        var product = Assert.IsType<Product>(back[0]);
        Assert.Equal(id, product.Id);
        Assert.Equal("Eggs L x6", product.Name);
        var state = Assert.IsType<ProductionState>(back[1]);
        Assert.Equal(("PLANNED", 3), (state.Code, state.SortOrder));
    }
}
