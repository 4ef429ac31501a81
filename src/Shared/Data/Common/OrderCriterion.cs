namespace Shared.Data.Common;

/// <summary>
/// One sort key of a query, as IProductService's ordered look-ups take it.
/// </summary>
public class OrderCriterion<T>
{
}
