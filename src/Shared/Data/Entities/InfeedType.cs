/*
 * Entity that declares no members beyond the inherited nullable Id.
 */
namespace Shared.Data.Entities;

public class InfeedType : BaseEntity
{
}
