/*
 * Wraps an egg grader equipment entity; its entity-only constructor lets New and SyncCollection
 * create it.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class EggGraderEquipmentModel : BaseEntityModel<EggGraderEquipment, EggGraderEquipmentModel>, IFactory<EggGraderEquipment, EggGraderEquipmentModel>
{
    public EggGraderEquipmentModel(EggGraderEquipment eggGraderEquipment) : base(eggGraderEquipment)
    {
    }
}
