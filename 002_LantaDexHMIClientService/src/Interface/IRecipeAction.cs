/*
 * Public contract for recipe access: a root group, a concurrent map of recipes keyed by name, and
 * reload and lookup by recipe name.
 */
using Newtonsoft.Json.Linq;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.HistGroupStorage;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Recipe;
using LantaDex.HMI.ClientService.Service;
using System.Collections.Concurrent;

namespace LantaDex.HMI.ClientService.Interface
{
    public interface IRecipeAction
    {
        RecipeGroup RootGroup { get; }

        /// <summary>
        /// Written as Recipe.Recipe because inside this namespace the bare name Recipe resolves to
        /// the Recipe namespace, not the type.
        /// </summary>
        ConcurrentDictionary<string, Recipe.Recipe> RecipeMap { get;}

        void ReloadRecipe(string recipeName);

        Recipe.Recipe GetRecipe(string recipeName);
    }
}
