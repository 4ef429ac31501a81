/*
 * Model that wraps a BOM and adds nothing to the base.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class BOMModel : BaseEntityModel<BOM, BOMModel>, IFactory<BOM, BOMModel>
{
    public BOMModel(BOM bom) : base(bom)
    {
    }
}
