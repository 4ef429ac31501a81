/*
 * Wraps an egg grader product mapping entity; its entity-only constructor lets New and
 * SyncCollection create it.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class EggGraderProductMappingModel : BaseEntityModel<EggGraderProductMapping, EggGraderProductMappingModel>, IFactory<EggGraderProductMapping, EggGraderProductMappingModel>
{
    public EggGraderProductMappingModel(EggGraderProductMapping eggGraderProductMapping) : base(eggGraderProductMapping)
    {
    }
}
