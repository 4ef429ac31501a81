using Shared.Data.Entities;

namespace Shared.Common.Models;

/// <summary>
/// Creates the model that wraps an entity, so generic code such as SyncCollection can build models.
/// </summary>
public interface IFactory<TEntity, TModel>
    where TEntity : BaseEntity
{
    static abstract TModel New(TEntity entity);
}
