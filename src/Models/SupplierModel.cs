/*
 * Wraps a Supplier entity for editing and passes most of its scalar properties straight through to
 * it. Laying-house rows are synced into model objects. Product-type rows are kept as the entity
 * objects themselves in an observable collection, and one handler mirrors that collection's
 * changes onto the entity's own list.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;

namespace Shared.Common.Models;

public partial class SupplierModel : BaseEntityModel<Supplier, SupplierModel>,
    IFactory<Supplier, SupplierModel>
{
    public SupplierModel(Supplier supplier) : base(supplier)
    {
        // `??=` gives the entity a non-null list before SyncCollection runs.
        SyncCollection(supplier.SupplierLayingHouses ??= new List<SupplierLayingHouse>(), SupplierLayingHouses);

        // Fill the collection from the entity's SupplierProductTypes
        SupplierProductTypes.Clear();
        // The handler is attached only after this loop, so filling the collection does not add
        // each item to the entity's list a second time.
        foreach (var spt in _entity.SupplierProductTypes ?? new List<SupplierProductType>())
        {
            SupplierProductTypes.Add(spt);
        }

        // Mirror changes back to the entity's SupplierProductTypes
        SupplierProductTypes.CollectionChanged += SupplierProductTypes_CollectionChanged;
    }

    /// <summary>
    /// NewItems and OldItems are applied. A Reset from Clear() carries neither and clears the
    /// entity's list. A Replace removes the old item and adds the new one.
    /// </summary>
    private void SupplierProductTypes_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // The entity's list is created on the first change if it is absent, so the handler never
        // writes into null.
        if (_entity.SupplierProductTypes == null)
        {
            _entity.SupplierProductTypes = new List<SupplierProductType>();
        }

        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            _entity.SupplierProductTypes.Clear();
        }

        // Adds run before removes. Example: replacing A with B adds B and then removes A, so B's
        // place in the entity's list need not match its index here.
        if (e.NewItems != null)
        {
            foreach (SupplierProductType newItem in e.NewItems)
            {
                _entity.SupplierProductTypes.Add(newItem);
            }
        }

        if (e.OldItems != null)
        {
            foreach (SupplierProductType oldItem in e.OldItems)
            {
                _entity.SupplierProductTypes.Remove(oldItem);
            }
        }
    }

    public Guid? Id => _entity.Id;
    /// <summary>
    /// Code through Active read and write the entity directly.
    /// </summary>
    public string? Code
    {
        get => _entity.Code;
        set => _entity.Code = value;
    }
    public string? VatNumber
    {
        get => _entity.VatNumber;
        set => _entity.VatNumber = value;
    }
    public string? Name
    {
        get => _entity.Name;
        set => _entity.Name = value;
    }
    public string? Address
    {
        get => _entity.Address;
        set => _entity.Address = value;
    }
    public string? Address2
    {
        get => _entity.Address2;
        set => _entity.Address2 = value;
    }
    public string? City
    {
        get => _entity.City;
        set => _entity.City = value;
    }
    public string PostalCode
    {
        get => _entity.PostalCode;
        set => _entity.PostalCode = value;
    }
    public Guid? CountryId { get; }
    public string? Phone
    {
        get => _entity.Phone;
        set => _entity.Phone = value;
    }
    public string? Mobile
    {
        get => _entity.Mobile;
        set => _entity.Mobile = value;
    }
    public string? Email
    {
        get => _entity.Email;
        set => _entity.Email = value;
    }
    public string? CAE
    {
        get => _entity.CAE;
        set => _entity.CAE = value;
    }
    public bool Active
    {
        get => _entity.Active;
        set => _entity.Active = value;
    }
    /// <summary>
    /// Country is held on the model only and is not written to the entity.
    /// </summary>
    public Country? Country { get; set; }
    /// <summary>
    /// Holds the entity's SupplierProductType objects themselves rather than wrapper models, so
    /// removing one here removes that same instance from the entity.
    /// </summary>
    public ObservableCollection<SupplierProductType> SupplierProductTypes { get; } = new();
    public ObservableCollection<SupplierLayingHouseModel> SupplierLayingHouses { get; } = new();
}
