using System;
using System.Collections.Generic;

namespace DIAView.Common.Project
{
    /// <summary>
    /// Values by recipe item (or element) name.
    /// </summary>
    [Serializable]
    public class RecipeValuesDictionary : Dictionary<string, object>
    {
        public RecipeValuesDictionary()
        {
        }

        protected RecipeValuesDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
