using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IProductTypeService
{
    /// <summary>
    /// Returns every product type.
    /// </summary>
    Task<List<ProductType>> GetAllAsync();
}
