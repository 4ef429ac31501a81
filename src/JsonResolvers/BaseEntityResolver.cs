using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Shared.Data.Entities;

namespace Shared.Common.JsonResolvers;

public sealed partial class BaseEntityResolver : DefaultJsonTypeInfoResolver
{
    public override JsonTypeInfo GetTypeInfo(Type type, JsonSerializerOptions options)
    {
        var info = base.GetTypeInfo(type, options);

        // Only customise when the base type is requested.
        if (type == typeof(BaseEntity))
        {
            // ??= keeps any polymorphism options that were already set. The derived types below
            // are added to them either way.
            info.PolymorphismOptions ??= new JsonPolymorphismOptions
            {
                TypeDiscriminatorPropertyName = "@type",
                UnknownDerivedTypeHandling = JsonUnknownDerivedTypeHandling.FailSerialization
            };

            // Register every concrete type derived from BaseEntity.
            foreach (var concreteType in GetConcreteDerivedTypes(typeof(BaseEntity)))
            {
                // The discriminator value is the type's full name, so renaming or moving a class
                // breaks JSON that was already stored.
                info.PolymorphismOptions.DerivedTypes.Add(
                            new JsonDerivedType(concreteType, concreteType.FullName!));
            }
        }

        return info;
    }

    /// <summary>
    /// The concrete classes of the loaded assemblies that derive from the given type.
    /// </summary>
    private static IEnumerable<Type> GetConcreteDerivedTypes(Type baseType) =>
        AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(SafeGetTypes)
            .Where(t => t != null && t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.IsSubclassOf(baseType));

    /// <summary>
    /// Returns the types that did load. Entries for types that failed to load are null, so callers
    /// have to skip them.
    /// </summary>
    private static IEnumerable<Type> SafeGetTypes(Assembly a)
    {
        try
        {
            return a.GetTypes();
        }
        catch (ReflectionTypeLoadException rtle)
        {
            // Some types could not be loaded (missing dependencies) –
            // ignore them and keep the rest.
            return rtle.Types!;
        }
    }
}
