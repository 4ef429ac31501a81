/*
 * Enum that declares no named members.
 */
namespace Shared.Data.Enums;

public enum PropertyRequirement
{
}
