/*
 * Validation that rejects a ReportSqlConfigViewModel name already used by a different config in
 * its repository. Blank names and other object types pass, and finding the view model's own Model
 * does not count as a clash.
 */
using LantaDex.IOC.BB.Resources;
using System.ComponentModel.DataAnnotations;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class UniqueNameAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var vm = validationContext?.ObjectInstance as ReportSqlConfigViewModel;

            if (vm != null)
            {
                if (value is string name && !string.IsNullOrWhiteSpace(name))
                {
                    var m = vm.Repository.FindByName(name);
                    if (m != null && m != vm.Model)
                    {
                        return new ValidationResult(Resource.SqlConfig_Error_UniqueName);
                    }

                }
            }

            return ValidationResult.Success;
        }
    }
}
