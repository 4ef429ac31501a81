/*
 * Checks that PackSpecModel keeps its levels numbered 1..n and chained through
 * PreviousPackSpecLevel when it loads, adds and removes them. It also checks that product rows
 * added through the model join the entity and point back at the PackSpec.
 */
using Shared.Common.Models;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class PackSpecModelTests
{
    [Fact]
    public void LevelsAreRenumberedAndLinkedOnLoadAddAndRemove()
    {
        PackSpecLevel nine = new() { LevelNumber = 9 }, two = new() { LevelNumber = 2 }, five = new() { LevelNumber = 5 };
        var entity = new PackSpec { Id = Guid.NewGuid(), PackSpecLevels = [nine, two, five] };
        var model = new PackSpecModel(entity);

        Assert.Equal(entity.Id, model.Id);
        // On load the levels are ordered by their old numbers 2, 5 and 9 and renumbered 1, 2 and
        // 3.
        Assert.Equal((1, 2, 3), (two.LevelNumber, five.LevelNumber, nine.LevelNumber));
        Assert.Equal((null, two, five), (two.PreviousPackSpecLevel, five.PreviousPackSpecLevel, nine.PreviousPackSpecLevel));

        var top = new PackSpecLevel { LevelNumber = 100 };
        model.PackSpecLevels.Add(new PackSpecLevelModel(top));
        // An added level's own number 100 is overwritten with the next number, 4, and the level is
        // linked to the current top level.
        Assert.Equal((4, nine), (top.LevelNumber, top.PreviousPackSpecLevel));

        model.PackSpecLevels.Remove(model.PackSpecLevels.Single(l => l.GetEntity() == two));
        // The entity list keeps its stored order, minus the removed level, while the numbers and
        // links follow level order: five becomes 1 and loses its previous level, nine becomes 2,
        // and top becomes 3.
        Assert.Equal(new[] { nine, five, top }, entity.PackSpecLevels);
        Assert.Equal((1, 2, 3), (five.LevelNumber, nine.LevelNumber, top.LevelNumber));
        Assert.Null(five.PreviousPackSpecLevel);
    }

    [Fact]
    public void ProductRowsReachTheEntityAndPointAtThePackSpec()
    {
        var entity = new PackSpec();
        var model = new PackSpecModel(entity);
        var row = new PackSpecProduct();

        model.PackSpecProducts.Add(new PackSpecProductModel(row));
        Assert.Same(row, Assert.Single(entity.PackSpecProducts!));
        Assert.Same(entity, row.PackSpec);

        model.PackSpecProducts.RemoveAt(0);
        Assert.Empty(entity.PackSpecProducts!);
        // Removing a row also clears its back reference to the PackSpec.
        Assert.Null(row.PackSpec);
    }
}
