/*
 * Exposes recipe operations to scripts by forwarding each call to the RecipeApplet given at
 * construction. Most methods pass their arguments straight through and return the applet's result.
 * The two load methods first check the names and that the recipe and item exist, and on any
 * failure they log a warning and return without loading. SigLoadRecipeItem also validates a
 * signature type and runs an electronic signature check before it loads. The Xls methods are not
 * script-visible and call their Excel counterparts with a fixed version string.
 */
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Loggers;
using System.Collections.Generic;
using DIAView.ElectronicSignature;

namespace LantaDex.HMI.ClientService.Recipe
{
    public class RecipeCommand
    {
        /// <summary>
        /// Every member delegates to this applet; it is set once in the constructor and never
        /// reassigned here.
        /// </summary>
        private RecipeApplet _recipeApplet;

        public RecipeCommand(RecipeApplet applet)
        {
            _recipeApplet = applet;
        }

        [ScriptVisible]
        public bool AddRecipe(string recipeName, string description)
        {
            return _recipeApplet.AddRecipe(recipeName, description);
        }

        [ScriptVisible]
        public bool RemoveRecipe(string recipeName)
        {
            return _recipeApplet.RemoveRecipe(recipeName);
        }

        [ScriptVisible]
        public bool AddRecipeItem(string recipeName, string recipeItemName, string description)
        {
            return _recipeApplet.AddRecipeItem(recipeName, recipeItemName, description);
        }

        [ScriptVisible]
        public bool RemoveRecipeItem(string recipeName, string recipeItemName)
        {
            return _recipeApplet.RemoveRecipeItem(recipeName, recipeItemName);
        }

        [ScriptVisible]
        public bool AddRecipeElement(string recipeName, string recipeElementName, string description)
        {
            return _recipeApplet.AddRecipeElement(recipeName, recipeElementName, description);
        }

        [ScriptVisible]
        public bool RemoveRecipeElement(string recipeName, string recipeElementName)
        {
            return _recipeApplet.RemoveRecipeElement(recipeName, recipeElementName);
        }

        [ScriptVisible]
        public void LoadRecipeItem(string recipeName, string recipeItemName)
        {
            // A null or empty name ends the call with only a log warning, so the script gets no
            // exception and no return value telling it the load did not happen.
            if (string.IsNullOrEmpty(recipeName) || string.IsNullOrEmpty(recipeItemName))
            {
                ProxyLogger.Warn("recipeName or recipeItemName is null.");
                return;
            }
            // The lookup uses a prefixed path while the load at the end uses the bare name: for
            // "Mix", GetRecipe receives "Recipe.Mix" and LoadRecipeItem receives "Mix".
            var recipe = _recipeApplet.GetRecipe("Recipe." + recipeName);
            if (recipe == null)
            {
                ProxyLogger.Warn("recipeName " + recipeName + " does not exist.");
                return;
            }
            // The item counts as missing when the ChildRecipeItems indexer yields null for that
            // name.
            if (recipe.ChildRecipeItems[recipeItemName] == null)
            {
                ProxyLogger.Warn("recipeItemName " + recipeItemName + " does not exist.");
                return;
            }
            // The load is reached only after both names pass the empty check and both lookups
            // succeed.
            _recipeApplet.LoadRecipeItem(recipeName, recipeItemName);
        }

        [ScriptVisible]
        public void SigLoadRecipeItem(string recipeName, string recipeItemName, object type)
        {
            // Same validation as LoadRecipeItem, done before any signature prompt so invalid names
            // never reach the signature check.
            if (string.IsNullOrEmpty(recipeName) || string.IsNullOrEmpty(recipeItemName))
            {
                ProxyLogger.Warn("recipeName or recipeItemName is null.");
                return;
            }
            var recipe = _recipeApplet.GetRecipe("Recipe." + recipeName);
            if (recipe == null)
            {
                ProxyLogger.Warn("recipeName " + recipeName + " does not exist.");
                return;
            }
            if (recipe.ChildRecipeItems[recipeItemName] == null)
            {
                ProxyLogger.Warn("recipeItemName " + recipeItemName + " does not exist.");
                return;
            }

            //检查类型是否正确
            int typeValue;
            // The untyped script argument is converted to an int here; the error text names 0, 1
            // and 2 as the accepted values.
            if (!ElectrionicSignManager.Instance.CheckSignTypeValid(type, out typeValue))
            {
                ElectrionicSignManager.Instance.ShowSignTypeErrorMessaeg("RecipeCmd.SigLoadRecipeItem", "type", "0、1、2");
                return;
            }

            //转换操作要求类型
            SignConfirmType confirmType = ElectrionicSignManager.Instance.ConvertIniToSignConfirmType(typeValue);

            // TargetName joins recipe and item with a backslash, e.g. "Mix\Batch1"; before and
            // after values are fixed to "N/A" for this load operation.
            SignTarget signTarget = new SignTarget
            {
                TargetName = recipeName + "\\" + recipeItemName,
                Description = DIAView.ElectronicSignature.Resources.Resource.OpType_ReceipWrite,
                OperateType = SignOperateType.RecipeFlow,
                ConfirmType = confirmType,
                BeforeValue = "N/A",
                AfterValue = "N/A",
                Target = this
            };

            var result = ElectrionicSignManager.Instance.SignCheck(signTarget);
            // The load runs when signing succeeds or when confirmation is disabled; any other
            // result skips the load with no log entry from this method.
            if (result == SignConfirmResult.Successful ||
                result == SignConfirmResult.ConfirmFunctionDisabled)
            {
                _recipeApplet.LoadRecipeItem(recipeName, recipeItemName);
            }
        }

        [ScriptVisible]
        public void SaveToRecipeItem(string recipeName, string recipeItemName)
        {
            // Unlike the load methods, this passes names through without checking that they are
            // empty or exist.
            _recipeApplet.SaveToRecipeItem(recipeName,recipeItemName);
        }

        [ScriptVisible]
        public string GetCurrentRecipeItem(string recipeName)
        {
            return _recipeApplet.GetCurrentRecipeItem(recipeName);
        }

        [ScriptVisible]
        public bool SetRecipeItemValue(string recipeName, string recipeItemName, string recipeElementName, object value)
        {
            return _recipeApplet.SetRecipeItemValue(recipeName, recipeItemName, recipeElementName, value);
        }

        [ScriptVisible]
        public object GetRecipeItemValue(string recipeName, string recipeItemName, string recipeElementName)
        {
            return _recipeApplet.GetRecipeItemValue(recipeName, recipeItemName, recipeElementName);
        }

        public bool ExportRecipeToXls(string recipeName, string filePath)
        {
            // Not script-visible; it fixes the version to "Excel97to2003" and returns whatever
            // ExportRecipeToExcel returns.
            return ExportRecipeToExcel(recipeName, filePath, "Excel97to2003");
        }

        [ScriptVisible]
        public bool ExportRecipeToExcel(string recipeName, string filePath, string excelVersion)
        {
            return _recipeApplet.ExportRecipeToExcel(recipeName, filePath, excelVersion);
        }

        public bool ImportRecipeFromXls(string filePath,string recipeName)
        {
            // The parameter order here is file path first, then recipe name, which is the reverse
            // of the export methods.
            return ImportRecipeFromExcel(filePath, recipeName, "Excel97to2003");
        }

        [ScriptVisible]
        public bool ImportRecipeFromExcel(string filePath, string recipeName, string excelVersion)
        {
            return _recipeApplet.ImportRecipeFromExcel(filePath, recipeName, excelVersion);
        }

        [ScriptVisible]
        public void Save()
        {
            _recipeApplet.SaveRecipe();
        }

        [ScriptVisible]
        public List<string> GetRecipeNameList()
        {
            return _recipeApplet.GetRecipeNameList();
        }

        [ScriptVisible]
        public List<string> GetRecipeItemList(string recipeName)
        {
            return _recipeApplet.GetRecipeItemList(recipeName);
        }

        [ScriptVisible]
        public List<string> GetRecipeElementList(string recipeName)
        {
            return _recipeApplet.GetRecipeElementList(recipeName);
        }
    }
}
