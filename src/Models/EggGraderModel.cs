/*
 * Wraps an EggGrader entity for editing. Scalar properties read from the entity and write back
 * through the TrackAndUpdate helpers. Four observable collections are loaded from the entity's
 * lists in the constructor: products are kept as raw entities and mirrored by a local handler,
 * while the other three go through SyncCollection. TrackLaneMappings is worked out on each read
 * from TrackGroupLaneMappings and NumTracks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Shared.Common.ValueObjects;
using Shared.Data.Entities;

namespace Shared.Common.Models
{
    public partial class EggGraderModel : BaseEntityModel<EggGrader, EggGraderModel>, IFactory<EggGrader, EggGraderModel>
    {
        public EggGraderModel(EggGrader eggGrader)
            : base(eggGrader)
        {
            // Makes sure the entity list is non-null before it is synced with its observable
            // collection.
            _entity.LayingHouses ??= new();
            SyncCollection(eggGrader.LayingHouses, LayingHouses);

            _entity.EggGraderEquipments ??= new();
            SyncCollection(eggGrader.EggGraderEquipments, EggGraderEquipments);

            // Products are held as entity objects, not wrapped models. If the entity list is null,
            // the observable collection stays empty and the handler creates the list on the first
            // change.
            EggGraderProducts.Clear();
            foreach (var eggGraderProduct in (_entity.EggGraderProducts ?? new()))
            {
                EggGraderProducts.Add(eggGraderProduct);
            }
            // The handler subscribes only after loading. If it were attached first, each Add above
            // would append the same product to the entity list again while that list is being
            // enumerated.
            EggGraderProducts.CollectionChanged += EggGraderProducts_CollectionChanged;

            _entity.EggGraderProductMappings ??= new();
            SyncCollection(eggGrader.EggGraderProductMappings, EggGraderProductMappings);
        }

        /// <summary>
        /// Mirrors adds and removes on the observable collection into the entity list. Move carries
        /// the same items in both lists, so the net effect is nothing; Reset, from Clear, carries
        /// neither and clears the entity list.
        /// </summary>
        private void EggGraderProducts_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (_entity.EggGraderProducts == null)
            {
                _entity.EggGraderProducts = new List<EggGraderProduct>();
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _entity.EggGraderProducts.Clear();
            }

            // Adds go to the end of the entity list whatever their index. For a Replace of A by C
            // in [A, B], C is appended and then A is removed, giving [B, C] while the observable
            // collection holds [C, B].
            if (e.NewItems != null)
            {
                foreach (EggGraderProduct item in e.NewItems)
                {
                    _entity.EggGraderProducts.Add(item);
                }
            }

            if (e.OldItems != null)
            {
                foreach (EggGraderProduct item in e.OldItems)
                {
                    // Each removed item takes out one matching element, so a product stored twice
                    // loses only one copy.
                    _entity.EggGraderProducts.Remove(item);
                }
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

        public ulong MachineNumber
        {
            get => _entity.MachineNumber;
            set => TrackAndUpdateValueField(_entity.MachineNumber, v => _entity.MachineNumber = v, value);
        }

        public string ImportPath
        {
            get => _entity.ImportPath;
            set => TrackAndUpdateStringField(_entity.ImportPath, v => _entity.ImportPath = v, value);
        }

        public string ExportPath
        {
            get => _entity.ExportPath;
            set => TrackAndUpdateStringField(_entity.ExportPath, v => _entity.ExportPath = v, value);
        }

        public bool HasAccumulator
        {
            get => _entity.HasAccumulator;
            set => TrackAndUpdateValueField(_entity.HasAccumulator, v => _entity.HasAccumulator = v, value);
        }

        public int NumTracks
        {
            get => _entity.NumTracks;
            set => TrackAndUpdateValueField(_entity.NumTracks, v => _entity.NumTracks = v, value);
        }

        public int NumLanes
        {
            get => _entity.NumLanes;
            set => TrackAndUpdateValueField(_entity.NumLanes, v => _entity.NumLanes = v, value);
        }

        public Guid? EggGraderTypeId { get; }
        public Guid? PackingCenterLocationId { get; }

        public EggGraderType? EggGraderType
        {
            get => _entity.EggGraderType;
            set => TrackAndUpdateValueField(_entity.EggGraderType, v => _entity.EggGraderType = v, value);
        }

        public Location PackingCenterLocation
        {
            get => _entity.PackingCenterLocation;
            set => TrackAndUpdateValueField(_entity.PackingCenterLocation, v => _entity.PackingCenterLocation = v, value);
        }

        public ObservableCollection<EggGraderProduct> EggGraderProducts { get; } = new();
        public ObservableCollection<LocationModel> LayingHouses { get; } = new();
        public ObservableCollection<EggGraderEquipmentModel> EggGraderEquipments { get; } = new();
        public ObservableCollection<EggGraderProductMappingModel> EggGraderProductMappings { get; } = new();

        public Dictionary<int, List<int>> TrackGroupLaneMappings
        {
            // With no mappings on the entity, this returns a fresh empty dictionary that is not
            // stored, so entries added to it do not reach the entity.
            get => _entity.TrackGroupLaneMappings ?? new();
            set => TrackAndUpdateValueField(_entity.TrackGroupLaneMappings, v => _entity.TrackGroupLaneMappings = v, value);
        }

        public Dictionary<int, List<int>> TrackLaneMappings
        {
            // Expands track groups into track numbers: group g covers tracks 2g-1 and 2g, and both
            // share the same lane list instance. The even track is dropped when it exceeds
            // NumTracks. With NumTracks 3 and groups {1: [1,2], 2: [3,4]}, tracks 1 and 2 get
            // [1,2], track 3 gets [3,4], and track 4 is skipped. A new dictionary is built on
            // every read.
            get
            {
                var trackLaneMappings = new Dictionary<int, List<int>>();
                foreach (var (tg, lanes) in TrackGroupLaneMappings.OrderBy(m => m.Key))
                {
                    int track = (tg * 2) - 1;
                    int altTrack = track + 1;
                    trackLaneMappings[track] = lanes;

                    if (altTrack <= _entity.NumTracks)
                    {
                        trackLaneMappings[altTrack] = lanes;
                    }
                }
                return trackLaneMappings;
            }
        }

        public List<LaneGroupMapping> LaneGroupMappings { get; }
    }
}
