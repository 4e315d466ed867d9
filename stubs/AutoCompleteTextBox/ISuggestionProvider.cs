// Stand-in for the AutoCompleteTextBox library (AutoCompleteTextBox.Editors): the suggestion
// provider interface that the designer's search history implements.
using System.Collections;

namespace AutoCompleteTextBox.Editors
{
    /// <summary>
    /// Gives the entries a text box suggests for what has been typed.
    /// </summary>
    public interface ISuggestionProvider
    {
        /// <summary>
        /// The suggestions for the typed text.
        /// </summary>
        IEnumerable GetSuggestions(string filter);
    }
}
