/*
 * Wraps a ProductionRunProduct entity in an observable model whose properties read from and write
 * to the wrapped entity. The constructor builds one batch-link model per entity link and resolves
 * each linked production batch through a shared ProductionBatchModel list. It parses the entity's
 * zone and lane strings into int collections. Only after filling each collection does it attach
 * change handlers, which from then on mirror list edits back onto the entity. Read-only flags
 * compare the current state code against fixed state sets to decide what the run product may do
 * next.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;
using Shared.Util;
using System.Collections.ObjectModel;

namespace Shared.Common.Models;

public partial class ProductionRunProductModel : BaseEntityModel<ProductionRunProduct, ProductionRunProductModel>, IFactory<ProductionRunProduct, ProductionRunProductModel>
{
    /// <summary>
    /// Filled from the entity's ZonesStr and LanesStr. These instances stay fixed for the model's
    /// lifetime because the constructor attaches change handlers to them, and later edits must go
    /// through these collections to keep the strings in sync.
    /// </summary>
    private readonly ObservableCollection<int> _zones;
    private readonly ObservableCollection<int> _lanes;

    /// <summary>
    /// The generated ProductionRunProductBatches property can replace this collection, but the
    /// change handler is attached only to the instance filled in the constructor.
    /// </summary>
    [ObservableProperty] private ObservableCollection<ProductionRunProductBatchModel> _productionRunProductBatches;

    /// <summary>
    /// The generated HasReplenishments property is held on the model only; nothing here stores it
    /// on _entity.
    /// </summary>
    [ObservableProperty] public bool hasReplenishments;

    /// <summary>
    /// A caller-supplied productionBatchModels list is extended in place with a model for each
    /// linked batch it lacks. Passing one list to several constructors therefore makes links to the
    /// same batch Id share a single ProductionBatchModel.
    /// </summary>
    public ProductionRunProductModel(ProductionRunProduct productionRunProduct, List<ProductionBatchModel>? productionBatchModels = null) : base(productionRunProduct)
    {
        _productionRunProductBatches = [];
        _zones = [];
        _lanes = [];

        // Ensures a non-null link list, which both constructor loops and the change handler rely
        // on.
        _entity.ProductionRunProductBatches ??= [];
        
        productionBatchModels ??= [];
        
        // DistinctBy creates only one model per batch Id, even when several links point at the
        // same batch.
        foreach (var productionBatch in productionRunProduct.ProductionRunProductBatches.Where(x => x.ProductionBatch != null).Select(x => x.ProductionBatch!).DistinctBy(x => x.Id))
        {
            if (!productionBatchModels.Any(x => x.Id == productionBatch.Id))
            {
                productionBatchModels.Add(ProductionBatchModel.New(productionBatch));
            }
        }

        ProductionRunProductBatches.Clear();

        foreach (var productionRunProductBatch in productionRunProduct.ProductionRunProductBatches)
        {
            ProductionBatchModel? productionBatchModel = null;

            if (productionRunProductBatch.ProductionBatch != null)
            {
                // The loop above added a model for every linked batch Id, so First always finds a
                // match here.
                productionBatchModel = productionBatchModels.First(x => x.Id == productionRunProductBatch.ProductionBatch!.Id);
            }

            ProductionRunProductBatches.Add(new ProductionRunProductBatchModel(productionRunProductBatch, this, productionBatchModel));
        }
        
        // Subscribing only after the initial fill keeps those Adds from appending each entity link
        // a second time to _entity.ProductionRunProductBatches.
        ProductionRunProductBatches.CollectionChanged += ProductionRunProductBatches_CollectionChanged;

        // ZonesStr is rewritten from the parsed list, so from the start the entity string matches
        // the contents of Zones.
        var zones = DelimitedListUtil.ParseCommaSeparatedInts(productionRunProduct.ZonesStr, true, true);
        ZonesStr = string.Join(',', zones);
        Zones.Clear();
        
        foreach (var zone in zones)
        {
            Zones.Add(zone);
        }

        // From here on, every Zones edit rewrites ZonesStr in collection order, not sorted; for
        // example, Zones [3, 1] gives "3,1".
        Zones.CollectionChanged += Zones_CollectionChanged;

        var lanes = DelimitedListUtil.ParseCommaSeparatedInts(productionRunProduct.LanesStr, true, true);
        LanesStr = string.Join(',', lanes);
        Lanes.Clear();
        
        foreach (var lane in lanes)
        {
            Lanes.Add(lane);
        }
        
        Lanes.CollectionChanged += Lanes_CollectionChanged;
    }

    /// <summary>
    /// Mirrors list changes onto the entity's link list by entity reference. A Reset event carries
    /// no old or new items, so Clear on the observable list clears the entity links.
    /// </summary>
    private void ProductionRunProductBatches_CollectionChanged(object? sender,
        System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        _entity.ProductionRunProductBatches ??= [];

        if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
        {
            _entity.ProductionRunProductBatches.Clear();
        }

        // A Replace event carries both lists, so the new entity is added before the old one is
        // removed.
        if (e.NewItems != null)
        {
            foreach (ProductionRunProductBatchModel batchModel in e.NewItems)
            {
                _entity.ProductionRunProductBatches.Add(batchModel.GetEntity());
            }
        }

        if (e.OldItems != null)
        {
            foreach (ProductionRunProductBatchModel batchModel in e.OldItems)
            {
                _entity.ProductionRunProductBatches.Remove(batchModel.GetEntity());
            }
        }
    }

    private void Zones_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        ZonesStr = string.Join(',', Zones);
    }

    private void Lanes_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Lanes edits also raise LanesStrGrouped, because that property is derived from Lanes and
        // has no notification of its own.
        LanesStr = string.Join(',', Lanes);
        OnPropertyChanged(nameof(LanesStrGrouped));
    }

    public Guid? Id => _entity.Id;
    /// <summary>
    /// Each setter uses SetProperty's model overload. It compares the entity's current value with
    /// the new one and, only when they differ, writes through the lambda to _entity and raises
    /// PropertyChanged. Setting a navigation property such as Product does not change the matching
    /// Id property here.
    /// </summary>
    public Guid? ProductionRunId { get => _entity.ProductionRunId; private set => SetProperty(_entity.ProductionRunId, value, _entity, (e, v) => e.ProductionRunId = v); }
    public int MobaId { get => _entity.MobaId; set => SetProperty(_entity.MobaId, value, _entity, (e, v) => e.MobaId = v); }
    public DateTime? StartDate { get => _entity.StartDate; set => SetProperty(_entity.StartDate, value, _entity, (e, v) => e.StartDate = v); }
    public Guid? ProductionOrderDocumentId { get => _entity.ProductionOrderDocumentId; private set => SetProperty(_entity.ProductionOrderDocumentId, value, _entity, (e, v) => e.ProductionOrderDocumentId = v); }
    public Guid? ProductId { get => _entity.ProductId; private set => SetProperty(_entity.ProductId, value, _entity, (e, v) => e.ProductId = v); }
    public Guid? BOMId { get => _entity.BOMId; private set => SetProperty(_entity.BOMId, value, _entity, (e, v) => e.BOMId = v); }
    public Guid? ProductPackagingId { get => _entity.ProductPackagingId; private set => SetProperty(_entity.ProductPackagingId, value, _entity, (e, v) => e.ProductPackagingId = v); }
    public Guid? NextProductPackagingId { get => _entity.NextProductPackagingId; private set => SetProperty(_entity.NextProductPackagingId, value, _entity, (e, v) => e.NextProductPackagingId = v); }
    public decimal PlannedQuantity { get => _entity.PlannedQuantity; set => SetProperty(_entity.PlannedQuantity, value, _entity, (e, v) => e.PlannedQuantity = v); }
    public decimal ReportedQuantity { get => _entity.ReportedQuantity; set => SetProperty(_entity.ReportedQuantity, value, _entity, (e, v) => e.ReportedQuantity = v); }
    public decimal Quantity { get => _entity.Quantity; set => SetProperty(_entity.Quantity, value, _entity, (e, v) => e.Quantity = v); }
    public DateTime? BestBeforeDate { get => _entity.BestBeforeDate; set => SetProperty(_entity.BestBeforeDate, value, _entity, (e, v) => e.BestBeforeDate = v); }
    public string? LanesStr { get => _entity.LanesStr; private set => SetProperty(_entity.LanesStr, value, _entity, (e, v) => e.LanesStr = v); }
    public string? ZonesStr { get => _entity.ZonesStr; private set => SetProperty(_entity.ZonesStr, value, _entity, (e, v) => e.ZonesStr = v); }
    public Guid? ProductionStateId { get => _entity.ProductionStateId; private set => SetProperty(_entity.ProductionStateId, value, _entity, (e, v) => e.ProductionStateId = v); }
    public Document? ProductionOrderDocument { get => _entity.ProductionOrderDocument; set => SetProperty(_entity.ProductionOrderDocument, value, _entity, (e, v) => e.ProductionOrderDocument = v); }
    public Product? Product { get => _entity.Product; set => SetProperty(_entity.Product, value, _entity, (e, v) => e.Product = v); }
    public Data.Entities.BOM? BOM { get => _entity.BOM; set => SetProperty(_entity.BOM, value, _entity, (e, v) => e.BOM = v); }
    public ProductPackaging? ProductPackaging { get => _entity.ProductPackaging; set => SetProperty(_entity.ProductPackaging, value, _entity, (e, v) => e.ProductPackaging = v); }
    public ProductPackaging? NextProductPackaging { get => _entity.NextProductPackaging; set => SetProperty(_entity.NextProductPackaging, value, _entity, (e, v) => e.NextProductPackaging = v); }
    public ProductionState? ProductionState { get => _entity.ProductionState; set => SetProperty(_entity.ProductionState, value, _entity, (e, v) => e.ProductionState = v); }
    public ObservableCollection<int> Zones => _zones;
    public ObservableCollection<int> Lanes => _lanes;
    /// <summary>
    /// Yields 0 when no ProductionState is loaded.
    /// </summary>
    public int StateSortOrder => _entity.ProductionState != null ? _entity.ProductionState.SortOrder : 0;
    /// <summary>
    /// Computed on each read from the link with the latest StartDate. It is null when there are no
    /// links or that link has no batch model, and no change notification is raised for it.
    /// </summary>
    public ProductionBatchModel? CurrentProductionBatch => ProductionRunProductBatches.OrderByDescending(x => x.StartDate).FirstOrDefault()?.ProductionBatch;
    public string? LanesStrGrouped => DelimitedListUtil.GroupToCommaSeparated(Lanes);

    /// <summary>
    /// With no ProductionState the code is null: HashSet.Contains(null) returns false and
    /// string.Equals with null is false, so all four flags are false. IsActive also accepts
    /// ProductionRunProductStateCodeTRANSITION, a separate constant from the
    /// ProductionStateCodeTRANSITION in the set.
    /// </summary>
    public bool IsActive => ActiveProductionStates.Contains(ProductionState?.Code!) || string.Equals(ProductionState?.Code, GlobalStatics.ProductionRunProductStateCodeTRANSITION, StringComparison.OrdinalIgnoreCase);
    public bool CanStart => StartableProductionStates.Contains(ProductionState?.Code!);
    public bool CanPause => PausableProductionStates.Contains(ProductionState?.Code!);
    public bool CanFinish => FinishableProductionStates.Contains(ProductionState?.Code!);

    /// <summary>
    /// Every set compares case-insensitively, so codes that differ only in letter case match.
    /// </summary>
    private static readonly HashSet<string> ActiveProductionStates = new(StringComparer.OrdinalIgnoreCase)
    {
        GlobalStatics.ProductionStateCodeEGGCOLLECTING,
        GlobalStatics.ProductionStateCodePAUSED,
        GlobalStatics.ProductionStateCodeREFILLED,
        GlobalStatics.ProductionStateCodeLAY,
        GlobalStatics.ProductionStateCodeSORTING,
        GlobalStatics.ProductionStateCodePACKAGING,
        GlobalStatics.ProductionStateCodePREPACKAGING,
        GlobalStatics.ProductionStateCodeTRANSITION,
    };

    /// <summary>
    /// PAUSED is in both the active and startable sets but not in the pausable or finishable ones,
    /// so a paused run can only be started.
    /// </summary>
    private static readonly HashSet<string> StartableProductionStates = new(StringComparer.OrdinalIgnoreCase)
    {
        GlobalStatics.ProductionStateCodePLANNED,
        GlobalStatics.ProductionStateCodePAUSED,
    };

    private static readonly HashSet<string> PausableProductionStates = new(StringComparer.OrdinalIgnoreCase)
    {
        GlobalStatics.ProductionStateCodeEGGCOLLECTING,
        GlobalStatics.ProductionStateCodeREFILLED,
        GlobalStatics.ProductionStateCodeLAY,
        GlobalStatics.ProductionStateCodeSORTING,
        GlobalStatics.ProductionStateCodePACKAGING,
        GlobalStatics.ProductionStateCodePREPACKAGING,
        GlobalStatics.ProductionStateCodeTRANSITION,
    };

    /// <summary>
    /// Holds the pausable set minus TRANSITION, so a run in transition can be paused but not
    /// finished.
    /// </summary>
    private static readonly HashSet<string> FinishableProductionStates = new(StringComparer.OrdinalIgnoreCase)
    {
        GlobalStatics.ProductionStateCodeEGGCOLLECTING,
        GlobalStatics.ProductionStateCodeREFILLED,
        GlobalStatics.ProductionStateCodeLAY,
        GlobalStatics.ProductionStateCodeSORTING,
        GlobalStatics.ProductionStateCodePACKAGING,
        GlobalStatics.ProductionStateCodePREPACKAGING,
    };
}
