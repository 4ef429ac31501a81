/*
 * Wraps a Product entity for editing and binding, passing some properties through to the entity
 * and keeping its child rows in observable collections of model objects. The constructor builds
 * three unit lists: every unit the product can use, the units for purchase and the units for
 * sales. Each list starts with the base UOM, and each ProductUoms row adds its unit according to
 * its UseInPurchase and UseInSales flags. Handlers on ProductUoms and on each row's
 * PropertyChanged then keep the lists in step as rows are added, removed or cleared, or as those
 * flags change. Callers read the lists through read-only wrappers.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;
using Shared.Data.Enums;

namespace Shared.Common.Models;

public partial class ProductModel : BaseEntityModel<Product, ProductModel>,
    IFactory<Product, ProductModel>
{
    public ProductModel(Product product) : base(product)
    {
        // `??=` writes an empty list into each null entity navigation before SyncCollection sees
        // it, so the entity holds a non-null list afterwards.
        SyncCollection(product.BOMs ??= new List<BOM>(), BOMs);
        SyncCollection(product.ProductSuppliers ??= new List<ProductSupplier>(), ProductSuppliers);
        SyncCollection(product.ProductUoms ??= new List<ProductUom>(), ProductUoms);
        SyncCollection(product.ProductHandlingUnitTypeMappings ??= new List<ProductHandlingUnitTypeMapping>(), ProductHandlingUnitTypeMappings);
        SyncCollection(product.ProductPackagings ??= new List<ProductPackaging>(), ProductPackagings);
        SyncCollection(product.PackSpecProducts ??= new List<PackSpecProduct>(), PackSpecProducts);

        // The read-only wrappers share the private lists, so units added below and by the handlers
        // show through them, while callers cannot edit the lists.
        AvailableUoms = new(_availableUoms);
        AvailablePurchaseUoms = new(_availablePurchaseUoms);
        AvailableSalesUoms = new(_availableSalesUoms);

        // The base UOM heads all three lists. A row with the same unit adds it again, because
        // ObservableCollection keeps duplicates, and a later Remove takes out only one occurrence.
        if (product.UOM != null)
        {
            _availableUoms.Add(product.UOM);
            _availablePurchaseUoms.Add(product.UOM);
            _availableSalesUoms.Add(product.UOM);
        }

        // Each existing row is subscribed so that later flag changes reach
        // ProductUom_PropertyChanged. Example: a row for a box unit with UseInPurchase true and
        // UseInSales false goes into the available and purchase lists but not into the sales list.
        foreach (var psu in ProductUoms)
        {
            psu.PropertyChanged += ProductUom_PropertyChanged;
            _availableUoms.Add(psu.UOM);
            if (psu.UseInPurchase)
            {
                _availablePurchaseUoms.Add(psu.UOM);
            }
            if (psu.UseInSales)
            {
                _availableSalesUoms.Add(psu.UOM);
            }
        }

        // Add, Remove and Reset are handled. Replace and Move leave the unit lists and the handlers
        // as they are.
        ProductUoms.CollectionChanged += (s, e) =>
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        // Each added row gets the same subscription and list entries as a row
                        // present at construction.
                        foreach (ProductUomModel item in e.NewItems)
                        {
                            item.PropertyChanged += ProductUom_PropertyChanged;
                            _availableUoms.Add(item.UOM);
                            if (item.UseInPurchase) _availablePurchaseUoms.Add(item.UOM);
                            if (item.UseInSales) _availableSalesUoms.Add(item.UOM);
                        }
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    if (e.OldItems != null)
                    {
                        foreach (ProductUomModel item in e.OldItems)
                        {
                            // Unsubscribing stops a removed row from changing the lists later. Its
                            // unit leaves the purchase or sales list only if that flag is set now;
                            // while the row was in the collection, flag changes already kept those
                            // lists matching the current flags.
                            item.PropertyChanged -= ProductUom_PropertyChanged;
                            _availableUoms.Remove(item.UOM);
                            if (item.UseInPurchase) _availablePurchaseUoms.Remove(item.UOM);
                            if (item.UseInSales) _availableSalesUoms.Remove(item.UOM);
                        }
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    // Clear carries no old items, so each list goes back to the base UOM alone;
                    // the cleared rows' handlers are ignored in ProductUom_PropertyChanged.
                    foreach (var uoms in new[] { _availableUoms, _availablePurchaseUoms, _availableSalesUoms })
                    {
                        uoms.Clear();
                        if (product.UOM != null) uoms.Add(product.UOM);
                    }
                    break;
            }
        };
    }

    public Guid? Id => _entity.Id;
    /// <summary>
    /// Reference, Name and GTIN read and write the entity directly, so edits land on the wrapped
    /// Product at once.
    /// </summary>
    public string? Reference
    {
        get => _entity.Reference;
        set => _entity.Reference = value;
    }
    public string? Name
    {
        get => _entity.Name;
        set => _entity.Name = value;
    }
    public string? GTIN
    {
        get => _entity.GTIN;
        set => _entity.GTIN = value;
    }
    /// <summary>
    /// ExpirationDays, Barcode and the id properties below are auto-properties kept on the model;
    /// they do not read or write the entity.
    /// </summary>
    public int ExpirationDays
    {
        get;
        set;
    }
    public string? Barcode
    {
        get;
        set;
    }
    public Guid? ProductTypeId
    {
        get;
        private set;
    }
    public Guid? UOMId
    {
        get;
        private set;
    }
    public Guid? EggGradeId
    {
        get;
        private set;
    }
    public Guid? EggProductionSystemId
    {
        get;
        private set;
    }
    public Guid? EggSizeId
    {
        get;
        private set;
    }
    public Guid? EggDefectId
    {
        get;
        private set;
    }
    public Guid? StockTrackingTypeId
    {
        get;
        private set;
    }
    public Guid? ActivityStatusId
    {
        get;
        private set;
    }
    public bool HasQualityControl { get; set; }
    public bool CanBePurchased { get; set; }
    public bool CanBeSold { get; set; }
    public Guid? DefaultPurchaseUOMId
    {
        get;
        private set;
    }
    public Guid? DefaultSalesUOMId
    {
        get;
        private set;
    }
    public string? AltReference
    {
        get => _entity.AltReference;
        set => _entity.AltReference = value;
    }
    /// <summary>
    /// The requirement settings, the navigation properties and CurrentStock below are also values
    /// held on the model, not pass-throughs to the entity.
    /// </summary>
    public PropertyRequirement EggProductionSystemRequirement { get; set; }

    public PropertyRequirement EggProducerCodeRequirement { get; set; }

    public PropertyRequirement LayDateRequirement { get; set; }

    public PropertyRequirement ProductionDateRequirement { get; set; }

    public PropertyRequirement BestBeforeDateRequirement { get; set; }

    public UOM? UOM { get; set; }
    public EggGrade? EggGrade { get; set; }
    public EggProductionSystem? EggProductionSystem { get; set; }
    public EggSize? EggSize { get; set; }
    public EggDefect? EggDefect { get; set; }
    public ActivityStatus? ActivityStatus { get; set; }
    public StockTrackingType? StockTrackingType { get; set; }
    public UOM? DefaultPurchaseUOM { get; set; }
    public UOM? DefaultSalesUOM { get; set; }

    public decimal CurrentStock { get; set; }

    /// <summary>
    /// The child collections are created once and are get-only; the constructor fills them through
    /// SyncCollection.
    /// </summary>
    public ObservableCollection<BOMModel> BOMs { get; } = new();
    public ObservableCollection<ProductSupplierModel> ProductSuppliers { get; } = new();
    public ObservableCollection<ProductUomModel> ProductUoms { get; } = new();
    public ObservableCollection<ProductHandlingUnitTypeMappingModel> ProductHandlingUnitTypeMappings { get; } = new();
    public ObservableCollection<ProductPackagingModel> ProductPackagings { get; } = new();
    public ObservableCollection<PackSpecProductModel> PackSpecProducts { get; } = new();

    /// <summary>
    /// Field initializers run before the constructor body, so these lists already exist when the
    /// wrappers are built over them.
    /// </summary>
    private ObservableCollection<UOM> _availableUoms = new();
    public ReadOnlyObservableCollection<UOM> AvailableUoms { get; }
    private ObservableCollection<UOM> _availablePurchaseUoms = new();
    public ReadOnlyObservableCollection<UOM> AvailablePurchaseUoms { get; }
    private ObservableCollection<UOM> _availableSalesUoms = new();
    public ReadOnlyObservableCollection<UOM> AvailableSalesUoms { get; }

    /// <summary>
    /// Keeps the purchase and sales lists in step when a unit row's UseInPurchase or UseInSales
    /// changes. A row no longer in ProductUoms, as after Clear, is ignored.
    /// </summary>
    private void ProductUom_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The cast relies on this handler being attached only to ProductUomModel rows, which holds
        // for every subscription in this class.
        var item = (ProductUomModel)sender!;
        if (!ProductUoms.Contains(item)) return;
        // Only the two flag properties matter; other property names cause no change. Example:
        // switching UseInSales from true to false removes one copy of the row's unit from the
        // sales list, and switching it back appends the unit at the end.
        if (e.PropertyName == nameof(ProductUomModel.UseInPurchase))
        {
            if (item.UseInPurchase) _availablePurchaseUoms.Add(item.UOM); else _availablePurchaseUoms.Remove(item.UOM);
        }
        else if (e.PropertyName == nameof(ProductUomModel.UseInSales))
        {
            if (item.UseInSales) _availableSalesUoms.Add(item.UOM); else _availableSalesUoms.Remove(item.UOM);
        }
    }

    /// <summary>
    /// Applies Add and Remove in the same way as the handler attached in the constructor. It has no
    /// Reset branch, so other actions leave the lists and subscriptions unchanged.
    /// </summary>
    private void ProductUoms_CollectionChanged(object? s, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                if (e.NewItems != null)
                {
                    foreach (ProductUomModel item in e.NewItems)
                    {
                        item.PropertyChanged += ProductUom_PropertyChanged;
                        _availableUoms.Add(item.UOM);
                        if (item.UseInPurchase) _availablePurchaseUoms.Add(item.UOM);
                        if (item.UseInSales) _availableSalesUoms.Add(item.UOM);
                    }
                }
                break;
            case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                if (e.OldItems != null)
                {
                    foreach (ProductUomModel item in e.OldItems)
                    {
                        item.PropertyChanged -= ProductUom_PropertyChanged;
                        _availableUoms.Remove(item.UOM);
                        if (item.UseInPurchase) _availablePurchaseUoms.Remove(item.UOM);
                        if (item.UseInSales) _availableSalesUoms.Remove(item.UOM);
                    }
                }
                break;
        }
    }
}
