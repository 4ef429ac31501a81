/*
 * Wraps a PackSpec entity with observable collections for its levels and products. Levels are
 * wrapped as PackSpecLevelModel objects, and their entities are mirrored into the entity list by a
 * local handler. Every level change renumbers the levels into a linked chain from 1 to n. Product
 * rows are loaded through SyncCollection, and a second handler keeps each row's PackSpec
 * back-reference in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Shared.Data.Entities;

namespace Shared.Common.Models
{
    public partial class PackSpecModel : BaseEntityModel<PackSpec, PackSpecModel>, IFactory<PackSpec, PackSpecModel>
    {
        public PackSpecModel(PackSpec packSpec)
            : base(packSpec)
        {
            // Levels are loaded before the handler subscribes, so these adds are not copied back
            // into the entity list they were read from.
            PackSpecLevels.Clear();
            foreach (var packSpecLevelEntity in (_entity.PackSpecLevels ?? new()))
            {
                PackSpecLevels.Add(new PackSpecLevelModel(packSpecLevelEntity));
            }

            _entity.PackSpecProducts ??= new();
            SyncCollection(packSpec.PackSpecProducts, PackSpecProducts);

            // Brings stored level numbers into a consecutive chain once on load; after that, the
            // handler renumbers on each change.
            RenumberLevels();

            PackSpecLevels.CollectionChanged += PackSpecLevels_CollectionChanged;
            PackSpecProducts.CollectionChanged += PackSpecProducts_CollectionChanged;
        }

        private void PackSpecLevels_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (_entity.PackSpecLevels == null)
            {
                _entity.PackSpecLevels = new List<PackSpecLevel>();
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _entity.PackSpecLevels.Clear();
            }

            if (e.NewItems != null)
            {
                foreach (PackSpecLevelModel item in e.NewItems)
                {
                    // Adds and removes work on the entity returned by each model's GetEntity.
                    // Removal therefore only finds the level if GetEntity gives back the object
                    // held in the entity list.
                    _entity.PackSpecLevels.Add(item.GetEntity());
                }
            }

            if (e.OldItems != null)
            {
                foreach (PackSpecLevelModel item in e.OldItems)
                {
                    _entity.PackSpecLevels.Remove(item.GetEntity());
                }
            }

            // Runs after every kind of change, including Remove, so the remaining levels stay
            // numbered consecutively from 1.
            RenumberLevels();
        }

        /// <summary>
        /// SyncCollection already mirrors the rows into the entity list; this points each added
        /// row at this pack spec and clears that on removal.
        /// </summary>
        private void PackSpecProducts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (PackSpecProductModel item in e.NewItems ?? Array.Empty<PackSpecProductModel>())
            {
                item.GetEntity().PackSpec = _entity;
            }

            // Reset from Clear carries no old items, so rows cleared that way keep their PackSpec
            // reference.
            foreach (PackSpecProductModel item in e.OldItems ?? Array.Empty<PackSpecProductModel>())
            {
                item.GetEntity().PackSpec = null;
            }
        }

        public Guid? Id => _entity.Id;

        public string? Code
        {
            get => _entity.Code;
            set => TrackAndUpdateStringField(_entity.Code, v => _entity.Code = v, value);
        }

        public string Name
        {
            get => _entity.Name;
            set => TrackAndUpdateStringField(_entity.Name, v => _entity.Name = v, value);
        }

        public bool Active
        {
            get => _entity.Active;
            set => TrackAndUpdateValueField(_entity.Active, v => _entity.Active = v, value);
        }

        public Guid? HandlingUnitTypeId { get; private set; }

        public ObservableCollection<PackSpecLevelModel> PackSpecLevels { get; } = new();
        public ObservableCollection<PackSpecProductModel> PackSpecProducts { get; } = new();

        public HandlingUnitType? HandlingUnitType
        {
            get => _entity.HandlingUnitType;
            set => TrackAndUpdateValueField(_entity.HandlingUnitType, v => _entity.HandlingUnitType = v, value);
        }

        /// <summary>
        /// Sorts by the current LevelNumber, not by position in the collection. It then rewrites
        /// the numbers as 1, 2, 3 and links each level to the one before it. OrderBy is stable, so
        /// ties keep collection order: levels numbered 2, 5, 5 become 1, 2, 3, and a new level
        /// added with LevelNumber 0 becomes level 1. The collection itself is not reordered.
        /// </summary>
        private void RenumberLevels()
        {
            var orderedLevels = PackSpecLevels.OrderBy(x => x.LevelNumber).ToList();
            PackSpecLevelModel? preceding = null;

            foreach (var level in orderedLevels)
            {
                if (preceding == null)
                {
                    level.LevelNumber = 1;
                    level.PreviousPackSpecLevel = null;
                }
                else
                {
                    level.LevelNumber = preceding.LevelNumber + 1;
                    level.PreviousPackSpecLevel = preceding;
                }

                preceding = level;
            }
        }
    }
}
