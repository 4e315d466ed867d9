/*
 * Describes one recipe element: its name, the variable path it is bound to, a type string and
 * optional bounds. Setting VariablePath on an element that already has an ObjectPath sends the new
 * path to the project service and requests a recipe save before storing it locally.
 */
using System;
using DIAView.Common.Interface;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Recipe
{
    public class RecipeElement : ITransferObject
    {
        private string variablePath;

        [ScriptVisible(ScriptVisibleLevel.Basic)]
        public string Name { get; set; }

        [ScriptVisible]
        public string VariablePath
        {
            get { return variablePath; }
            set
            {
                // Only a real change on an element with an ObjectPath is pushed to the project.
                // During construction ObjectPath is still null, so the first value is only stored
                // locally.
                if (variablePath != value && !string.IsNullOrEmpty(ObjectPath))
                {
                    try
                    {
                        ProjectService.GetInstance().SetObjectValue(ObjectPath, "VariablePath", value);
                        // The save request goes out right after the property update, so the two
                        // stay in that order.
                        Service.Project.GetInstance().ProjectService.RPCInvoke(Model.CommandName.RecipeCmd.ToString(), "SaveRecipe", null);
                    }
                    catch(Exception e)
                    {
                        // A failed push is only logged; the local value below is still updated.
                        Loggers.ProxyLogger.Error(e.Message + "\r\n" + e.StackTrace);
                    }
                }
                variablePath = value;
            }
        }

        internal Recipe ParentGroup { get; set; }

        public string Description { get; set; }

        public string ObjectPath { get; set; }

        public int DataType { get; set; }

        /// <summary>
        /// The collections and edit action branch on "AnalogVariable" and "DigitalVariable" when
        /// converting values.
        /// </summary>
        public string RecipeElementType { get; set; }

        /// <summary>
        /// Both bounds are optional, and each is used for clamping only when it has a value.
        /// </summary>
        public double? MaxValue { get; set; }

        public double? MinValue { get; set; }

        public RecipeElement(string name, string description, string variablePath, Recipe recipe)
        {
            Name = name;
            Description = description;
            ParentGroup = recipe;
            VariablePath = variablePath;
        }

        internal RecipeApplet RecipeApplet
        {
            get
            {
                return Service.Project.GetInstance().RecipeApplet;
            }
        }

        public string TransferSerialize()
        {
            throw new NotImplementedException();
        }
    }
}
