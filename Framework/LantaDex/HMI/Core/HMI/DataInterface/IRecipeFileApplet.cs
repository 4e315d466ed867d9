using System.Collections.Generic;
using System.Data;
using LantaDex.HMI.Core.HMI.Core.CustomType;

namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's recipes.
    /// </summary>
    public interface IRecipeFileApplet
    {
        DataTable GetRecipeDataTable(string recipeName);

        List<RecipeElementTypeInfo> GetRecipeElementNamesByRecipeName(string name);
    }
}
