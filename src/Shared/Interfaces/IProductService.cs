using Shared.Common;
using Shared.Data.Common;
using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.Interfaces;

public interface IProductService
{
    /// <summary>
    /// Récupère un produit depuis la base de données en utilisant l'identifiant fourni.
    /// </summary>
    /// <param name="id">L'identifiant du produit à récupérer.</param>
    /// <param name="includes">Les relations à inclure dans le résultat.</param>
    /// <returns>Un objet Product représentant le produit récupéré.</returns>
    Task<Product> FindByIdAsync(Guid id, string[] includes = null);

    /// <summary>
    /// Récupère une liste de produits ayant été mis à jour depuis une date spécifique.
    /// </summary>
    /// <param name="dateTime">La date à partir de laquelle rechercher les produits mis à jour.</param>
    /// <param name="includes">Un tableau optionnel de chemins d'includes (relations) à charger avec les produits.</param>
    /// <param name="includeDeleted">Flag indiquant si on veut inclure les produits qui ont été supprimés.</param>
    /// <returns>Une liste de produits ayant été mis à jour depuis la date spécifiée.</returns>
    Task<List<Product>> GetUpdatedSinceAsync(DateTime dateTime, string[] includes = null,
        bool includeDeleted = false);

    /// <summary>
    /// Recherche un produit par sa référence.
    /// </summary>
    /// <param name="reference">La référence du produit à rechercher.</param>
    /// <param name="includes">Les relations à inclure lors de la récupération du produit.</param>
    /// <returns>Le produit correspondant à la référence spécifiée, ou null si aucun produit n'est trouvé.</returns>
    Task<Product> FindByReferenceAsync(string reference, string[] includes = null);

    /// <summary>
    /// Recherche un produit par son code-barres.
    /// </summary>
    /// <param name="barcode">Le code-barres du produit à rechercher.</param>
    /// <param name="includes">Les relations à inclure lors de la récupération du produit.</param>
    /// <returns>Le produit correspondant au code-barres spécifié, ou null si aucun produit n'est trouvé.</returns>
    Task<Product> FindByBarcodeAsync(string barcode, string[] includes = null);

    /// <summary>
    /// Recherche un produit par la référence fournisseur.
    /// </summary>
    /// <param name="supplierId">L'identifiant du fournisseur du produit</param>
    /// <param name="reference">La référence spécifique du produit chez le fournisseur.</param>
    /// <param name="includes">Les relations à inclure dans le résultat.</param>
    /// <returns>Retourne le produit correspondant à la référence spécifiée ou null si aucun produit n'est trouvé.</returns>
    Task<Product> FindBySupplierReferenceAsync(Guid supplierId, string reference, string[] includes = null);


    /// <summary>
    /// Recherche un produit par le GTIN fournisseur.
    /// </summary>
    /// <param name="supplierId">L'identifiant du fournisseur du produit</param>
    /// <param name="gtin">Le GTIN spécifique du produit chez le fournisseur.</param>
    /// <param name="includes">Les relations à inclure dans le résultat.</param>
    /// <returns>Retourne le produit correspondant au GTIN spécifié ou null si aucun produit n'est trouvé.</returns>
    Task<Product> FindBySupplierGTINAsync(Guid supplierId, string gtin, string[] includes = null);

    /// <summary>
    /// Recherche un produit par le GTIN d'un emballage.
    /// </summary>
    /// <param name="gtin">Le GTIN spécifique d'un emballage.</param>
    /// <param name="includes">Les relations à inclure dans le résultat.</param>
    /// <returns>Retourne le produit correspondant au GTIN spécifié ou null si aucun produit n'est trouvé.</returns>
    Task<Product> FindByPackagingGTINAsync(string gtin, string[] includes = null);

    /// <summary>
    /// Récupère tous les produits d'un type spécifique.
    /// </summary>
    /// <param name="productTypeId">L'identifiant du type de produit.</param>
    /// <param name="includes">Les entités à inclure dans le résultat.</param>
    /// <returns>Une liste de produits d'un type spécifique.</returns>
    Task<List<Product>> GetOfTypeAsync(Guid productTypeId, string[] includes = null);

    /// <summary>
    /// Récupère tous les produits.
    /// </summary>
    /// <param name="filter">Objet contenant les paramètres de filtrage pour la recherche de produit.</param>
    /// <param name="includes">Tableau de chaînes de caractères représentant les propriétés à inclure dans les résultats.</param>
    /// <returns>Liste de produits correspondant aux critères de recherche spécifiés.</returns>
    Task<List<Product>> GetAllAsync(ProductFilter filter = null, string[] includes = null);

    /// <summary>
    /// Récupère les produits en les paginant.
    /// </summary>
    /// <param name="pageNumber">Le numéro de la page de résultats que vous voulez récupérer</param>
    /// <param name="pageSize">Le nombre d'éléments à récupérer par page.</param>
    /// <param name="filter">Objet contenant les paramètres de filtrage pour la recherche de produit.</param>
    /// <param name="search">Le terme utilisé pour rechercher dans le nom.</param>
    /// <param name="includes">Un tableau de chaînes de caractères représentant les noms des propriétés à inclure dans la requête.</param>
    Task<PaginatedResult<Product>> GetPaginatedAsync(int pageNumber, int pageSize, string search = null, ProductFilter filter = null,
        string[] includes = null);

    /// <summary>
    /// Récupère le premier produit en fonction des critères spécifiés
    /// </summary>
    /// <param name="orderCriteria">Liste des critères d'ordre pour trier les produits.</param>
    /// <param name="includes">Liste des noms des propriétés à inclure dans la requête.</param>
    /// <returns>Le premier produit en fonction des critères spécifiés.</returns>
    Task<Product> GetFirstAsync(List<OrderCriterion<Product>> orderCriteria = null, string[] includes = null);

    /// <summary>
    /// Récupère le dernier objet d'une collection triée en fonction des critères d'ordre spécifiés.
    /// </summary>
    /// <param name="orderCriteria">Liste des critères d'ordre pour trier les objets.</param>
    /// <param name="includes">Liste des chemins de navigation à inclure pour charger les propriétés des objets.</param>
    /// <returns>Le dernier objet de la collection triée.</returns>
    Task<Product> GetLastAsync(List<OrderCriterion<Product>> orderCriteria = null, string[] includes = null);

    /// <summary>
    /// Récupère le produit suivant d'un produit donné.
    /// </summary>
    /// <param name="currentId">L'identifiant du produit dont on veut trouver le suivant.</param>
    /// <param name="orderCriteria">Liste des critères d'ordre pour trier les produits.</param>
    /// <param name="includes">Liste des noms des propriétés à inclure dans la requête.</param>
    /// <returns>Le produit suivant dans l'ordre spécifié.</returns>
    Task<Product> GetNextAsync(Guid currentId, List<OrderCriterion<Product>> orderCriteria = null,
        string[] includes = null);

    /// <summary>
    /// Récupère le produit précédent d'un produit donné.
    /// </summary>
    /// <param name="currentId">L'identifiant du produit dont on veut trouver le précédent.</param>
    /// <param name="orderCriteria">Liste des critères d'ordre pour trier les produits.</param>
    /// <param name="includes">Liste des noms des propriétés à inclure dans la requête.</param>
    /// <returns>Le produit précédent dans l'ordre spécifié.</returns>
    Task<Product> GetPreviousAsync(Guid currentId, List<OrderCriterion<Product>> orderCriteria = null,
        string[] includes = null);

    /// <summary>
    /// Ajoute un produit dans la base
    /// </summary>
    /// <param name="product">l'objet Product à ajouter à la base</param>
    /// <returns>Le produit ajouté.</returns>
    Task<Product> AddAsync(Product product);

    /// <summary>
    /// Met à jour un produit dans la base.
    /// </summary>
    /// <param name="product">L'objet Product à mettre à jour.</param>
    /// <returns>Un objet Product mis à jour avec les informations fournies dans <paramref name="product"/>.</returns>
    Task<Product> UpdateAsync(Product product);

    /// <summary>
    /// Enregistre un produit dans la base
    /// </summary>
    /// <param name="product">produit à sauvegarder</param>
    Task<Product> SaveAsync(Product product);

    /// <summary>
    /// Sauvegarde plusieurs produits au sein de la base de données.
    /// </summary>
    /// <param name="product">Une liste de produits à sauvegarder.</param>
    /// <returns>Un tuple contenant le nombre de produits ajoutés et modifiés.</returns>
    Task<(int added, int updated)> SaveManyAsync(List<Product> product);

    /// <summary>
    /// Supprime un produit de la base de données.
    /// </summary>
    /// <param name="product">L'objet Product à supprimer.</param>
    /// <returns>True si la suppression a réussi, False sinon.</returns>
    Task<bool> DeleteAsync(Product product);
}
