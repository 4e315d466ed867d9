using DIAView.Common.CrossReferenceModel.ScriptHelper;

namespace DIAView.Common.CrossReferenceModel.Model
{
    /// <summary>
    /// A name found in a text (a security area, a panel variable), with its place.
    /// </summary>
    public class TextInfo : ScriptInfo
    {
    }
}
