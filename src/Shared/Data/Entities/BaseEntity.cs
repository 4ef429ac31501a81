namespace Shared.Data.Entities;

/// <summary>
/// Base of every database entity. The id is null until the entity is stored.
/// </summary>
public abstract class BaseEntity
{
    public Guid? Id { get; set; }
}
