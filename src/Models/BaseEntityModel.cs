using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using Shared.Data.Entities;

namespace Shared.Common.Models;

/// <summary>
/// Base of the models that wrap an entity for editing. Setters write through to the entity and
/// raise PropertyChanged only when the value changes.
/// </summary>
public abstract class BaseEntityModel<TEntity, TModel> : ObservableObject
    where TEntity : BaseEntity
{
    protected TEntity _entity;

    protected BaseEntityModel(TEntity entity)
    {
        _entity = entity;
    }

    public TEntity GetEntity() => _entity;

    /// <summary>
    /// Creates the model through its constructor that takes the entity alone.
    /// </summary>
    public static TModel New(TEntity entity) => (TModel)Activator.CreateInstance(typeof(TModel), entity)!;

    /// <summary>
    /// Fills the models from the entity list, then mirrors adds and removes on the models into that
    /// same list. A Reset from Clear carries no items and clears the entity list.
    /// </summary>
    protected static void SyncCollection<TE, TM>(List<TE> entities, ObservableCollection<TM> models)
        where TE : BaseEntity
        where TM : BaseEntityModel<TE, TM>, IFactory<TE, TM>
    {
        models.Clear();
        foreach (var entity in entities)
        {
            models.Add(TM.New(entity));
        }

        models.CollectionChanged += (s, e) =>
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                entities.Clear();
            }

            foreach (TM item in e.NewItems ?? Array.Empty<TM>())
            {
                entities.Add(item.GetEntity());
            }

            foreach (TM item in e.OldItems ?? Array.Empty<TM>())
            {
                entities.Remove(item.GetEntity());
            }
        };
    }

    protected bool TrackAndUpdateValueField<T>(T oldValue, Action<T> setter, T newValue, [CallerMemberName] string? propertyName = null)
        => SetProperty(oldValue, newValue, setter, propertyName);

    protected bool TrackAndUpdateStringField(string? oldValue, Action<string?> setter, string? newValue, [CallerMemberName] string? propertyName = null)
        => SetProperty(oldValue, newValue, setter, propertyName);

    /// <summary>
    /// Stores the date part only.
    /// </summary>
    protected bool TrackAndUpdateProductionDateField(DateTime oldValue, Action<DateTime> setter, DateTime newValue, [CallerMemberName] string? propertyName = null)
        => SetProperty(oldValue, newValue.Date, setter, propertyName);

    protected bool TrackAndUpdateProductionDateField(DateTime? oldValue, Action<DateTime?> setter, DateTime? newValue, [CallerMemberName] string? propertyName = null)
        => SetProperty(oldValue, newValue?.Date, setter, propertyName);

    protected bool TrackAndUpdateProductionDateTimeField<T>(T oldValue, Action<T> setter, T newValue, [CallerMemberName] string? propertyName = null)
        => SetProperty(oldValue, newValue, setter, propertyName);
}
