/*
 * Wraps a location; New builds it through the entity-only constructor.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class LocationModel : BaseEntityModel<Location, LocationModel>, IFactory<Location, LocationModel>
{
    public LocationModel(Location location) : base(location)
    {
    }
}
