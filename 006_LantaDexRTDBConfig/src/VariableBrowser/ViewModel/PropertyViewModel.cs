/*
 * Plain data holder for a browsed item's name, type, type display text and description, whose
 * Display attributes take each caption from the Resource table by key and give Order 1 to 3 to the
 * last three.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Resources;

namespace LantaDex.RTDB.Config.VariableBrowser.ViewModel
{
    public class PropertyViewModel
    {
        [Display(ResourceType = typeof(Resources.Resource), Name = "Name_VariableBrowser")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(Resources.Resource), Name = "Type_VariableBrowser", Order = 1)]
        public string Type { get; set; }

        [Display(ResourceType = typeof(Resources.Resource), Name = "TypeDisplay_VariableBrowser", Order = 2)]
        public string TypeDisplay { get; set; }

        [Display(ResourceType = typeof(Resources.Resource), Name = "Description_VariableBrowser", Order = 3)]
        public string Description { get; set; }
    }
}
