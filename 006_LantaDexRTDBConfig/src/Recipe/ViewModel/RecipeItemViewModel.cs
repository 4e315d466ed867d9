/*
 * Wraps a RecipeItem so a recipe's item can be edited, holding its name, description and a
 * dictionary of values keyed by recipe element name. The constructor copies the model's values
 * into that dictionary and only then subscribes to it, so later additions or removals mark the
 * parent recipe as changed, as the Name and Description setters also do. A rename also moves this
 * item to its new key in the parent's ChildItemViewModels. Save and Clone write a RecipeItem
 * holding one value for each of the parent's element names, taken from the dictionary or from the
 * element's default.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DIAView.Common;
using DIAView.Common.Helpers;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.Recipe;

namespace LantaDex.RTDB.Config.Recipe.ViewModel
{
    public class RecipeItemViewModel : NotificationObject
    {
        private string _name;
        private string _description;
        private RecipeDictionary<string, object> _recipeValues;
        private RecipeItem _model;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // A rejected name is dropped silently, leaving the old value in place.
                if (_name != value && IsValidName(value)
                    && !NameValidationHelper.CheckIsKeyword(value))
                {
                    string oldValue = _name;
                    _name = value;
                    // The parent keys its child items by name, so the same object is removed under
                    // the old key and re-added under the new one.
                    if (Parent != null && Parent.ChildItemViewModels.ContainsKey(oldValue))
                    {
                        object item = Parent.ChildItemViewModels[oldValue];
                        Parent.ChildItemViewModels.Remove(oldValue);
                        Parent.ChildItemViewModels.Add(_name, item);
                    }

                    IsChanged();
                }

                // Raised even when the value was rejected or unchanged, so listeners re-read Name
                // and see the value actually kept.
                RaisePropertyChanged("Name");
            }
        }

        public RecipeDictionary<string, object> RecipeValues
        {
            get
            {
                // Created lazily, so the Model setter, which runs first in the constructor, can
                // fill it.
                return _recipeValues ?? (_recipeValues = new RecipeDictionary<string, object>());
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    IsChanged();
                }

                RaisePropertyChanged("Description");
            }
        }

        public RecipeItem Model
        {
            get
            {
                return _model;
            }
            set
            {
                // A null model is ignored, keeping the previous model and values.
                if (value == null)
                    return;
                _model = value;
                // Merges rather than replaces: keys from the model overwrite or add, and keys the
                // model lacks stay.
                foreach (KeyValuePair<string, object> keyValuePair in _model.RecipeValues)
                {
                    if (RecipeValues.ContainsKey(keyValuePair.Key))
                    {
                        RecipeValues[keyValuePair.Key] = keyValuePair.Value;
                    }
                    else
                    {
                        RecipeValues.Add(keyValuePair.Key, keyValuePair.Value);
                    }
                }

                if (Parent != null)
                {
                    foreach (RecipeElementViewModel recipeElementViewModel in Parent.RecipeElements)
                    {
                        recipeElementViewModel.ValueChangedElementName = recipeElementViewModel.Name;
                    }
                }
            }
        }

        public RecipeViewModel Parent { get; set; }

        public RecipeItemViewModel()
            : this(new RecipeItem(), null)
        {

        }

        public RecipeItemViewModel(RecipeItem recipeItem, RecipeViewModel parent)
        {
            // Parent is set before Model so the Model setter can reach the parent's elements, and
            // the handler is attached last so the initial fill does not mark the parent changed.
            Parent = parent;
            Model = recipeItem;
            // Runs after Model is set; if recipeItem was null, Model stays null and both name and
            // description become empty strings.
            Init();
            RecipeValues.CollectionChanged += _recipeValues_CollectionChanged;
        }

        private void _recipeValues_CollectionChanged(object sender, CollectionChangedArgs<string> e)
        {
            IsChanged();
        }

        private void Init()
        {
            _name = Model == null ? "" : Model.Name;
            _description = (Model != null && Model.Description != null) ? Model.Description : "";
        }

        private void IsChanged()
        {
            // Without a parent, edits are not recorded anywhere.
            if (Parent != null) Parent.IsChanged = true;
        }

        private void _CloneToRecipeItem(RecipeItem recipeItem)
        {
            if (recipeItem == null) return;

            recipeItem.Name = Name;
            recipeItem.Description = Description;
            recipeItem.RecipeValues.Clear();

            // With no parent the predicate is false for every key, so nothing is removed.
            List<string> keyList = RecipeValues.Where(recipeValue => Parent != null && !Parent.ChildItemViewModels.ContainsKey(recipeValue.Key)).Select(recipeValue => recipeValue.Key).ToList();
            foreach (string key in keyList)
            {
                RecipeValues.Remove(key);
            }

            if (Parent != null)
            {
                foreach (RecipeElementViewModel recipeElementViewModel in Parent.RecipeElements.Where(recipeElementViewModel => !RecipeValues.ContainsKey(recipeElementViewModel.Name)))
                {
                    RecipeValues.Add(recipeElementViewModel.Name, RecipeViewModel.GetDefaultRecipeValueByRecipeElement(recipeElementViewModel));
                }
            }

            foreach (KeyValuePair<string, object> keyValuePair in RecipeValues)
            {
                if (recipeItem.RecipeValues.ContainsKey(keyValuePair.Key))
                {
                    recipeItem.RecipeValues[keyValuePair.Key] = keyValuePair.Value;
                }
                else
                {
                    recipeItem.RecipeValues.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }
        }

        /// <summary>
        /// The target is cleared, then gets one entry per parent element name. Example: elements A
        /// and B with values {A:1, C:3} give {A:1, B:default}; C is dropped from the target but
        /// stays in RecipeValues. With no parent, only name and description are written and the
        /// values stay empty.
        /// </summary>
        private void CloneToRecipeItem(RecipeItem recipeItem, bool isSave)
        {
            if (recipeItem == null) return;

            recipeItem.Name = Name;
            recipeItem.Description = Description;
            recipeItem.RecipeValues.Clear();

            if (Parent != null)
            {
                foreach (RecipeElementViewModel recipeElementViewModel in Parent.RecipeElements)
                {
                    if (RecipeValues.ContainsKey(recipeElementViewModel.Name))
                        recipeItem.RecipeValues[recipeElementViewModel.Name] = RecipeValues[recipeElementViewModel.Name];
                    else
                        recipeItem.RecipeValues[recipeElementViewModel.Name] = RecipeViewModel.GetDefaultRecipeValueByRecipeElement(recipeElementViewModel);
                }
            }
        }

        public RecipeItem Clone()
        {
            // Produces a detached copy; Model is left untouched.
            RecipeItem result = new RecipeItem();
            CloneToRecipeItem(result, false);
            return result;
        }

        public void Save()
        {
            // Overwrites Model in place; when Model is null this does nothing.
            CloneToRecipeItem(Model, true);
        }

        private bool IsValidName(string name)
        {
            // Order of checks: empty is rejected first, then the parent's own rule applies when
            // there is a parent, otherwise the general identifier rule.
            if (string.IsNullOrEmpty(name))
                return false;
            if (Parent != null)
            {
                return Parent.IsValidName(name);
            }

            return NameValidationHelper.IsValidIdentifierName(name);
        }

    }
}
