/*
 * Entity with only the inherited Id and its optional PackSpec.
 */
namespace Shared.Data.Entities;

public class PackSpecProduct : BaseEntity
{
    public PackSpec? PackSpec { get; set; }
}
