/*
 * Checks that EggGraderModel writes edits straight into the EggGrader entity it wraps and raises
 * PropertyChanged only when a value really changes. It also checks that track groups expand into
 * per-track lane lists, and that adds, removes and clears on its collections reach the entity.
 */
using Shared.Common.Models;
using Shared.Data.Entities;

namespace Shared.Common.Tests;

public class EggGraderModelTests
{
    [Fact]
    public void SettersWriteThroughAndNotifyOnlyOnChange()
    {
        var entity = new EggGrader { Id = Guid.NewGuid() };
        var model = new EggGraderModel(entity);
        var changes = new List<string?>();
        model.PropertyChanged += (_, e) => changes.Add(e.PropertyName);

        model.Name = "Grader 1";
        // This repeats the same value, so it must raise no second Name notice; the expected list
        // holds Name only once.
        model.Name = "Grader 1";
        model.NumTracks = 6;

        Assert.Equal(("Grader 1", 6), (entity.Name, entity.NumTracks));
        Assert.Equal(entity.Id, model.Id);
        Assert.Equal(new[] { "Name", "NumTracks" }, changes);
    }

    [Fact]
    public void TrackGroupsExpandToTrackPairsCappedByNumTracks()
    {
        // Each group g becomes the tracks 2g-1 and 2g with that group's lanes. Group 1 gives
        // tracks 1 and 2 with lanes [1,2], group 2 gives tracks 3 and 4 with [3], and group 3
        // gives tracks 5 and 6 with [7]. NumTracks 5 drops track 6, and the keys come out sorted
        // even though the groups are listed out of order.
        var model = new EggGraderModel(new EggGrader { NumTracks = 5, TrackGroupLaneMappings = new() { [3] = [7], [1] = [1, 2], [2] = [3] } });

        var tracks = model.TrackLaneMappings;

        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, tracks.Keys);
        Assert.Equal(new[] { 1, 2 }, tracks[2]);
        Assert.Equal(new[] { 7 }, tracks[5]);
    }

    [Fact]
    public void CollectionAddsAndRemovesReachTheEntity()
    {
        var house = new Location { Id = Guid.NewGuid() };
        var entity = new EggGrader { LayingHouses = [house] };
        var model = new EggGraderModel(entity);
        var product = new EggGraderProduct();
        var newHouse = new Location();

        // EggGraderProducts takes entity rows directly, while LayingHouses takes LocationModel
        // wrappers; both collections write through to the entity.
        model.EggGraderProducts.Add(product);
        model.LayingHouses.Add(new LocationModel(newHouse));
        // Index 0 is still the model for the original house, so only newHouse is left on the
        // entity.
        model.LayingHouses.RemoveAt(0);

        Assert.Same(product, Assert.Single(entity.EggGraderProducts!));
        Assert.Same(newHouse, Assert.Single(entity.LayingHouses));
        model.EggGraderProducts.Remove(product);
        Assert.Empty(entity.EggGraderProducts!);

        model.EggGraderProducts.Add(product);
        // Clear must reach the entity as well, not just Add and Remove.
        model.EggGraderProducts.Clear();
        model.LayingHouses.Clear();
        Assert.Empty(entity.EggGraderProducts!);
        Assert.Empty(entity.LayingHouses);
    }
}
