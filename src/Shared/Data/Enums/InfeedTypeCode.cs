namespace Shared.Data.Enums;

/// <summary>
/// How a supply reaches the grader. Input supplies add no egg product to a replenishment.
/// </summary>
public enum InfeedTypeCode
{
    Input,
    Infeed
}
