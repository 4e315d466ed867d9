/*
 * Supplies autocomplete entries for a text box from a list of earlier inputs. A blank filter gives
 * no suggestions; otherwise every history entry that starts with the filter, ignoring case under
 * the current culture, is returned as a new list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AutoCompleteTextBox.Editors;

namespace DVStudio.WindowSearchAndReplace.WindowControl.Model
{
    public class TextSuggestionProvider : ISuggestionProvider
    {
        public TextSuggestionProvider()
        {
            ListOfHistory = new List<string> { };
        }

        public IEnumerable<string> ListOfHistory
        {
            get;
            set;
        }

        public IEnumerable GetSuggestions(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
            {
                return null;
            }

            return (from state in this.ListOfHistory where state.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase) select state).ToList();
        }
    }
}
