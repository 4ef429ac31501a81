/*
 * Wraps a ProductionBatch entity for editing. Scalar and reference properties read from the entity
 * and write through the TrackAndUpdate helpers. Two observable collections hold batch models for
 * the production run products and supplies linked to this batch. The constructor builds one shared
 * run-product or run-supply model per Id and gives each batch model that shared model plus this
 * parent. Handlers attached after loading mirror later changes into the entity lists and raise a
 * change for AreAllSupplyBatchesConfirmed; the confirmation flags combine into read-only
 * IsAwaiting values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Shared.Data.Entities;

namespace Shared.Common.Models
{
    public partial class ProductionBatchModel : BaseEntityModel<ProductionBatch, ProductionBatchModel>, IFactory<ProductionBatch, ProductionBatchModel>
    {
        public ProductionBatchModel(ProductionBatch productionBatch)
            : base(productionBatch)
        {
            // Sets both link lists to empty when null, so the LINQ queries and loops below never
            // enumerate null.
            productionBatch.ProductionRunProductBatches ??= new();
            productionBatch.ProductionRunSupplyBatches ??= new();

            // Collects the distinct run products behind the product batches, keeping the first
            // object per Id, and wraps each one once. Batches that point at the same run product
            // Id can then share one ProductionRunProductModel instead of each getting its own
            // copy.
            var productionRunProducts = productionBatch.ProductionRunProductBatches
                .Select(b => b.ProductionRunProduct)
                .Where(r => r != null)
                .DistinctBy(r => r!.Id)
                .Select(r => new ProductionRunProductModel(r!))
                .ToList();

            ProductionRunProductBatches.Clear();
            foreach (var productionRunProductBatch in productionBatch.ProductionRunProductBatches)
            {
                // A batch with no run product gets a null model. For the rest, the shared model is
                // found by Id with a linear search for each batch.
                ProductionRunProductModel? productionRunProductModel = null;
                if (productionRunProductBatch.ProductionRunProduct != null)
                {
                    productionRunProductModel = productionRunProducts
                        .First(p => p.Id == productionRunProductBatch.ProductionRunProduct.Id);
                }
                var productionRunProductBatchModel = new ProductionRunProductBatchModel(productionRunProductBatch, productionRunProductModel, this);
                ProductionRunProductBatches.Add(productionRunProductBatchModel);
            }
            // Subscribed after loading, so the initial adds are not appended to the entity list a
            // second time.
            ProductionRunProductBatches.CollectionChanged += ProductionRunProductBatches_CollectionChanged;

            // Applies the same per-Id sharing as above to the run supplies behind the supply
            // batches.
            var productionRunSupplies = productionBatch.ProductionRunSupplyBatches
                .Select(b => b.ProductionRunSupply)
                .Where(r => r != null)
                .DistinctBy(r => r!.Id)
                .Select(rs => new ProductionRunSupplyModel(rs!))
                .ToList();

            ProductionRunSupplyBatches.Clear();
            foreach (var productionRunSupplyBatch in productionBatch.ProductionRunSupplyBatches)
            {
                ProductionRunSupplyModel? productionRunSupplyModel = null;
                if (productionRunSupplyBatch.ProductionRunSupply != null)
                {
                    productionRunSupplyModel = productionRunSupplies
                        .First(p => p.Id == productionRunSupplyBatch.ProductionRunSupply.Id);
                }
                var productionRunSupplyBatchModel = new ProductionRunSupplyBatchModel(productionRunSupplyBatch, productionRunSupplyModel, this);
                ProductionRunSupplyBatches.Add(productionRunSupplyBatchModel);
            }
            ProductionRunSupplyBatches.CollectionChanged += ProductionRunSupplyBatches_CollectionChanged;
        }

        private void ProductionRunProductBatches_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Recreates the entity list if it was set to null after construction, so the Add and
            // Remove calls below never hit null.
            if (_entity.ProductionRunProductBatches == null)
            {
                _entity.ProductionRunProductBatches = new List<ProductionRunProductBatch>();
            }

            // Adds append at the end of the entity list and removes drop the matching entity.
            // After an insert or replace, the entity list therefore matches the collection in
            // content but not always in order.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _entity.ProductionRunProductBatches.Clear();
            }

            if (e.NewItems != null)
            {
                foreach (ProductionRunProductBatchModel item in e.NewItems)
                {
                    _entity.ProductionRunProductBatches.Add(item.GetEntity());
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProductionRunProductBatchModel item in e.OldItems)
                {
                    _entity.ProductionRunProductBatches.Remove(item.GetEntity());
                }
            }

            OnPropertyChanged(nameof(AreAllSupplyBatchesConfirmed));
        }

        private void ProductionRunSupplyBatches_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (_entity.ProductionRunSupplyBatches == null)
            {
                _entity.ProductionRunSupplyBatches = new List<ProductionRunSupplyBatch>();
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _entity.ProductionRunSupplyBatches.Clear();
            }

            if (e.NewItems != null)
            {
                foreach (ProductionRunSupplyBatchModel item in e.NewItems)
                {
                    _entity.ProductionRunSupplyBatches.Add(item.GetEntity());
                }
            }

            if (e.OldItems != null)
            {
                foreach (ProductionRunSupplyBatchModel item in e.OldItems)
                {
                    _entity.ProductionRunSupplyBatches.Remove(item.GetEntity());
                }
            }

            // AreAllSupplyBatchesConfirmed reads the entity list, so it is raised only after that
            // list has been updated above.
            OnPropertyChanged(nameof(AreAllSupplyBatchesConfirmed));
        }

        public Guid? Id => _entity.Id;

        public Guid? SeriesId { get; private set; }

        public ObservableCollection<ProductionRunProductBatchModel> ProductionRunProductBatches { get; } = new();
        public ObservableCollection<ProductionRunSupplyBatchModel> ProductionRunSupplyBatches { get; } = new();

        public Guid? ProductionRunId { get; private set; }

        /// <summary>
        /// ProductionDate and BestBeforeDate go through the date helper and StartDateTime and
        /// EndDateTime through the date-time helper, while LayDate uses the plain value helper.
        /// </summary>
        public DateTime ProductionDate
        {
            get => _entity.ProductionDate;
            set => TrackAndUpdateProductionDateField(_entity.ProductionDate, v => _entity.ProductionDate = v, value);
        }

        /// <summary>
        /// LotSequenceNumber and BatchCode are stored as given; nothing in this class derives
        /// BatchCode from the lot number or the date.
        /// </summary>
        public int LotSequenceNumber
        {
            get => _entity.LotSequenceNumber;
            set => TrackAndUpdateValueField(_entity.LotSequenceNumber, v => _entity.LotSequenceNumber = v, value);
        }

        public string BatchCode
        {
            get => _entity.BatchCode;
            set => TrackAndUpdateStringField(_entity.BatchCode, v => _entity.BatchCode = v, value);
        }

        public string? TradeLotCode
        {
            get => _entity.TradeLotCode;
            set => TrackAndUpdateStringField(_entity.TradeLotCode, v => _entity.TradeLotCode = v, value);
        }

        public DateTime StartDateTime
        {
            get => _entity.StartDateTime;
            set => TrackAndUpdateProductionDateTimeField(_entity.StartDateTime, v => _entity.StartDateTime = v, value);
        }

        public DateTime? EndDateTime
        {
            get => _entity.EndDateTime;
            set => TrackAndUpdateProductionDateTimeField(_entity.EndDateTime, v => _entity.EndDateTime = v, value);
        }

        public Guid? PackingCenterLocationId { get; private set; }

        public Guid? EggProductionSystemId { get; private set; }

        public string? EggProducerCode
        {
            get => _entity.EggProducerCode;
            set => TrackAndUpdateStringField(_entity.EggProducerCode, v => _entity.EggProducerCode = v, value);
        }

        public DateTime? LayDate
        {
            get => _entity.LayDate;
            set => TrackAndUpdateValueField(_entity.LayDate, v => _entity.LayDate = v, value);
        }

        public DateTime? BestBeforeDate
        {
            get => _entity.BestBeforeDate;
            set => TrackAndUpdateProductionDateField(_entity.BestBeforeDate, v => _entity.BestBeforeDate = v, value);
        }

        public Guid? ProductionBatchDocumentId { get; private set; }

        /// <summary>
        /// The three confirmation flags below feed the IsAwaiting properties at the end.
        /// IsAwaitingConfirmation is a separate stored value and is not derived from them.
        /// </summary>
        public bool FinishedGoodsConfirmed
        {
            get => _entity.FinishedGoodsConfirmed;
            set => TrackAndUpdateValueField(_entity.FinishedGoodsConfirmed, v => _entity.FinishedGoodsConfirmed = v, value);
        }

        public bool ByproductsConfirmed
        {
            get => _entity.ByproductsConfirmed;
            set => TrackAndUpdateValueField(_entity.ByproductsConfirmed, v => _entity.ByproductsConfirmed = v, value);
        }

        public bool WasteConfirmed
        {
            get => _entity.WasteConfirmed;
            set => TrackAndUpdateValueField(_entity.WasteConfirmed, v => _entity.WasteConfirmed = v, value);
        }

        public bool IsAwaitingConfirmation
        {
            get => _entity.IsAwaitingConfirmation;
            set => TrackAndUpdateValueField(_entity.IsAwaitingConfirmation, v => _entity.IsAwaitingConfirmation = v, value);
        }

        public Series Series
        {
            get => _entity.Series;
            set => TrackAndUpdateValueField(_entity.Series, v => _entity.Series = v, value);
        }

        /// <summary>
        /// The navigation setters write only the referenced object onto the entity. The matching Id
        /// properties above keep their own values and are not changed by these setters.
        /// </summary>
        public ProductionRun ProductionRun
        {
            get => _entity.ProductionRun;
            set => TrackAndUpdateValueField(_entity.ProductionRun, v => _entity.ProductionRun = v, value);
        }

        public Location PackingCenterLocation
        {
            get => _entity.PackingCenterLocation;
            set => TrackAndUpdateValueField(_entity.PackingCenterLocation, v => _entity.PackingCenterLocation = v, value);
        }

        public EggProductionSystem? EggProductionSystem
        {
            get => _entity.EggProductionSystem;
            set => TrackAndUpdateValueField(_entity.EggProductionSystem, v => _entity.EggProductionSystem = v, value);
        }

        public Document? ProductionBatchDocument
        {
            get => _entity.ProductionBatchDocument;
            set => TrackAndUpdateValueField(_entity.ProductionBatchDocument, v => _entity.ProductionBatchDocument = v, value);
        }

        /// <summary>
        /// This checks the supply batches' IsConfirmed on the entity. It is true for an empty list.
        /// </summary>
        public bool AreAllSupplyBatchesConfirmed => !_entity.ProductionRunSupplyBatches.Where(b => !b.IsConfirmed).Any();

        /// <summary>
        /// True while any needed confirmation is missing: finished goods always, byproducts only
        /// when product batches exist, and waste only when supply batches exist. With
        /// FinishedGoodsConfirmed true, no product batches, two supply batches and WasteConfirmed
        /// false, the result is true; confirming waste makes it false. The counts come from the
        /// observable collections, not the entity lists.
        /// </summary>
        public bool IsAwaitingByproductConfirmation =>
            !FinishedGoodsConfirmed ||
            (ProductionRunProductBatches.Count != 0 && !ByproductsConfirmed) ||
            (ProductionRunSupplyBatches.Count != 0 && !WasteConfirmed);

        /// <summary>
        /// Depends only on FinishedGoodsConfirmed, so it is true whenever the first condition of
        /// IsAwaitingByproductConfirmation holds.
        /// </summary>
        public bool IsAwaitingFinishedProductsConfirmation => !FinishedGoodsConfirmed;
    }
}
