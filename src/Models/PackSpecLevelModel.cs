/*
 * Edits a pack spec level, writing LevelNumber and the previous-level link through to the wrapped
 * entity.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class PackSpecLevelModel : BaseEntityModel<PackSpecLevel, PackSpecLevelModel>, IFactory<PackSpecLevel, PackSpecLevelModel>
{
    /// <summary>
    /// Starts null, because the constructor does not wrap any previous level the entity already
    /// has.
    /// </summary>
    private PackSpecLevelModel? _previousPackSpecLevel;

    public PackSpecLevelModel(PackSpecLevel packSpecLevel) : base(packSpecLevel)
    {
    }

    public int LevelNumber
    {
        get => _entity.LevelNumber;
        set => TrackAndUpdateValueField(_entity.LevelNumber, v => _entity.LevelNumber = v, value);
    }

    /// <summary>
    /// The level below this one; setting it links the entities too.
    /// </summary>
    public PackSpecLevelModel? PreviousPackSpecLevel
    {
        get => _previousPackSpecLevel;
        set
        {
            // The entity is linked before SetProperty runs, so it is written even when the model
            // value is unchanged; null clears both.
            _entity.PreviousPackSpecLevel = value?.GetEntity();
            SetProperty(ref _previousPackSpecLevel, value);
        }
    }
}
