namespace Shared.Data.Entities;

public class EggGrade : BaseEntity
{
    /// <summary>
    /// The fixed id of grade A, the same in every database.
    /// </summary>
    public static readonly Guid AId = new("6f1c2a4e-0b7d-4a35-9e2f-3c8a1d5b7e01");
}
