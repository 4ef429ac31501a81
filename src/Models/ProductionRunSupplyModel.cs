/*
 * Wraps a ProductionRunSupply entity in an observable model whose properties read from and write
 * to the wrapped entity. The constructor builds one batch-link model per entity link and resolves
 * linked production batches through a shared ProductionBatchModel list. It splits the zone string
 * into a string collection. Change handlers are attached only after each collection is filled, and
 * from then on they mirror list edits back onto the entity's links and ZonesStr.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;
using Shared.Data.Enums;
using Shared.Util;
using System.Collections.ObjectModel;

namespace Shared.Common.Models;

public partial class ProductionRunSupplyModel : BaseEntityModel<ProductionRunSupply, ProductionRunSupplyModel>, IFactory<ProductionRunSupply, ProductionRunSupplyModel>
{
    /// <summary>
    /// Zones stay strings rather than parsed numbers, so duplicate removal and sorting work on the
    /// text.
    /// </summary>
    private readonly ObservableCollection<string> _zones;

    /// <summary>
    /// The handler is attached only to the instance filled in the constructor, not to any
    /// collection later assigned through the generated property.
    /// </summary>
    [ObservableProperty] private ObservableCollection<ProductionRunSupplyBatchModel> _productionRunSupplyBatches;

    /// <summary>
    /// A caller-supplied productionBatchModels list gains a model for each linked batch it lacks,
    /// so links to the same batch Id across models share one ProductionBatchModel.
    /// </summary>
    public ProductionRunSupplyModel(ProductionRunSupply productionRunSupply, List<ProductionBatchModel>? productionBatchModels = null) : base(productionRunSupply)
    {
        _productionRunSupplyBatches = [];
        _zones = [];

        // Ensures a non-null link list for both loops and the change handler.
        _entity.ProductionRunSupplyBatches ??= [];
        
        productionBatchModels ??= [];
        
        foreach (var productionBatch in productionRunSupply.ProductionRunSupplyBatches.Where(x => x.ProductionBatch != null).Select(x => x.ProductionBatch!).DistinctBy(x => x.Id))
        {
            if (!productionBatchModels.Any(x => x.Id == productionBatch.Id))
            {
                productionBatchModels.Add(ProductionBatchModel.New(productionBatch));
            }
        }

        ProductionRunSupplyBatches.Clear();

        foreach (var productionRunSupplyBatch in productionRunSupply.ProductionRunSupplyBatches)
        {
            ProductionBatchModel? productionBatchModel = null;

            if (productionRunSupplyBatch.ProductionBatch != null)
            {
                // The loop above added every linked batch Id to the list, so First always finds a
                // match.
                productionBatchModel = productionBatchModels.First(x => x.Id == productionRunSupplyBatch.ProductionBatch!.Id);
            }
            
            ProductionRunSupplyBatches.Add(new ProductionRunSupplyBatchModel(productionRunSupplyBatch, this, productionBatchModel));
        }
        
        // Attached after the fill so those Adds are not mirrored onto the entity a second time.
        ProductionRunSupplyBatches.CollectionChanged += ProductionRunSupplyBatches_CollectionChanged;

        // ZonesStr must be non-null, since Split is called on it directly. Entries are not
        // trimmed, and Distinct and OrderBy use the default string comparison, so "3,10,3" becomes
        // ["10", "3"]. ZonesStr itself is left as loaded until Zones changes.
        var zones = productionRunSupply.ZonesStr.Split(',', StringSplitOptions.RemoveEmptyEntries).Distinct().OrderBy(x => x).ToList();
        Zones.Clear();
        
        foreach (var zone in zones)
        {
            Zones.Add(zone);
        }
        
        // From here on, each Zones edit rewrites ZonesStr in collection order.
        Zones.CollectionChanged += Zones_CollectionChanged;
    }

    /// <summary>
    /// Mirrors added and removed batch models onto the entity's link list; a Reset from Clear
    /// removes all entity links.
    /// </summary>
    private void ProductionRunSupplyBatches_CollectionChanged(object? sender,
        System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        _entity.ProductionRunSupplyBatches ??= [];

        if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
        {
            _entity.ProductionRunSupplyBatches.Clear();
        }

        // On Replace both lists are set, so the new entity is added before the old one is removed.
        if (e.NewItems != null)
        {
            foreach (ProductionRunSupplyBatchModel batchModel in e.NewItems)
            {
                _entity.ProductionRunSupplyBatches.Add(batchModel.GetEntity());
            }
        }

        if (e.OldItems != null)
        {
            foreach (ProductionRunSupplyBatchModel batchModel in e.OldItems)
            {
                _entity.ProductionRunSupplyBatches.Remove(batchModel.GetEntity());
            }
        }
    }

    private void Zones_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        ZonesStr = string.Join(',', Zones);
    }

    public Guid? Id => _entity.Id;
    /// <summary>
    /// Setters write through SetProperty's model overload, updating _entity and raising
    /// PropertyChanged only when the value differs. Private setters keep the Id properties
    /// unchangeable from outside, and setting a navigation property does not update its Id here.
    /// </summary>
    public Guid? ProductionRunId { get => _entity.ProductionRunId; private set => SetProperty(_entity.ProductionRunId, value, _entity, (e, v) => e.ProductionRunId = v); }
    public int MobaId { get => _entity.MobaId; set => SetProperty(_entity.MobaId, value, _entity, (e, v) => e.MobaId = v); }
    public EggProducerTypeCode? EggProducerTypeCode { get => _entity.EggProducerTypeCode; set => SetProperty(_entity.EggProducerTypeCode, value, _entity, (e, v) => e.EggProducerTypeCode = v); }
    public DateTime? LayDate { get => _entity.LayDate; set => SetProperty(_entity.LayDate, value, _entity, (e, v) => e.LayDate = v); }
    public InfeedTypeCode? InfeedTypeCode { get => _entity.InfeedTypeCode; set => SetProperty(_entity.InfeedTypeCode, value, _entity, (e, v) => e.InfeedTypeCode = v); }
    public Guid? EggProductionSystemId { get => _entity.EggProductionSystemId; private set => SetProperty(_entity.EggProductionSystemId, value, _entity, (e, v) => e.EggProductionSystemId = v); }
    public Guid? PavillionId { get => _entity.PavillionId; private set => SetProperty(_entity.PavillionId, value, _entity, (e, v) => e.PavillionId = v); }
    public Guid? SupplierId { get => _entity.SupplierId; private set => SetProperty(_entity.SupplierId, value, _entity, (e, v) => e.SupplierId = v); }
    public Guid? LotId { get => _entity.LotId; private set => SetProperty(_entity.LotId, value, _entity, (e, v) => e.LotId = v); }
    public bool IsNext { get => _entity.IsNext; set => SetProperty(_entity.IsNext, value, _entity, (e, v) => e.IsNext = v); }
    public int SortOrder { get => _entity.SortOrder; set => SetProperty(_entity.SortOrder, value, _entity, (e, v) => e.SortOrder = v); }
    public string? EggProducerCode { get => _entity.EggProducerCode; set => SetProperty(_entity.EggProducerCode, value, _entity, (e, v) => e.EggProducerCode = v); }
    /// <summary>
    /// Changed from outside only through Zones, whose handler joins the collection back into this
    /// string.
    /// </summary>
    public string ZonesStr { get => _entity.ZonesStr; private set => SetProperty(_entity.ZonesStr, value, _entity, (e, v) => e.ZonesStr = v); }
    public Guid? ProductionRunSupplyStatusId { get => _entity.ProductionRunSupplyStatusId; private set => SetProperty(_entity.ProductionRunSupplyStatusId, value, _entity, (e, v) => e.ProductionRunSupplyStatusId = v); }
    public EggProductionSystem? EggProductionSystem { get => _entity.EggProductionSystem; set => SetProperty(_entity.EggProductionSystem, value, _entity, (e, v) => e.EggProductionSystem = v); }
    /// <summary>
    /// Maps to the entity member Pavillon.
    /// </summary>
    public Location? Pavillion { get => _entity.Pavillon; set => SetProperty(_entity.Pavillon, value, _entity, (e, v) => e.Pavillon = v); }
    public Supplier? Supplier { get => _entity.Supplier; set => SetProperty(_entity.Supplier, value, _entity, (e, v) => e.Supplier = v); }
    public ProductionRunSupplyStatus? ProductionRunSupplyStatus { get => _entity.ProductionRunSupplyStatus; set => SetProperty(_entity.ProductionRunSupplyStatus, value, _entity, (e, v) => e.ProductionRunSupplyStatus = v); }
    /// <summary>
    /// InfeedType and EggProducer are plain auto-properties: they are not stored on _entity, raise
    /// no PropertyChanged, and do not follow InfeedTypeCode or EggProducerCode.
    /// </summary>
    public InfeedType? InfeedType { get; set; }
    public ObservableCollection<string> Zones => _zones;
    public EggProducer? EggProducer { get; set; }
}
