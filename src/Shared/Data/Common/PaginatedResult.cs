namespace Shared.Data.Common;

/// <summary>
/// One page of query results, as IProductService.GetPaginatedAsync returns it.
/// </summary>
public class PaginatedResult<T>
{
}
