/*
 * Makes a text field required only while the feature it belongs to is enabled. For
 * PlanItemViewModel, any decorated member is required when HasPlan is true. For
 * OeeReportGuideWindowViewModel, each of three rate names is required only when its matching
 * Display flag is on. Blank or whitespace-only text fails with NOT_BE_EMPTY.
 */
using LantaDex.IOC.BB.Resources;
using LantaDex.IOC.BB.ViewModel.SqlConfig;
using System.ComponentModel.DataAnnotations;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig.Validation
{
    /// <summary>
    /// 該欄位不能為空白
    /// </summary>
    public class CheckReuqiredAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Instances of other types go on to be tested against the next view model type.
            var vm = validationContext?.ObjectInstance as PlanItemViewModel;
            if (vm != null)
            {
                if (!vm.HasPlan)
                {
                    return ValidationResult.Success;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(value as string))
                    {
                        return new ValidationResult(Resource.NOT_BE_EMPTY);
                    }
                }

                return ValidationResult.Success;
            }
            var vmReport = validationContext?.ObjectInstance as OeeReportGuideWindowViewModel;
            if (vmReport != null)
            {
                // The case is chosen by the decorated member's name, so renaming one of these
                // properties silently turns off its check.
                switch (validationContext.MemberName)
                {
                    #region Time Vibration Rate

                    // With DisplayTimeVibrationRate false an empty name passes; with it true, "  "
                    // fails.
                    case "TimeVibrationRateName":
                        {
                            if (!vmReport.DisplayTimeVibrationRate)
                                return ValidationResult.Success;

                            if (string.IsNullOrWhiteSpace(value as string))
                            {
                                return new ValidationResult(Resource.NOT_BE_EMPTY);
                            }
                        }
                        break;

                    #endregion Time Vibration Rate

                    #region Yield Rate
                    case "YieldRateName":
                        {
                            if (!vmReport.DisplayYieldRate)
                                return ValidationResult.Success;
                            if (string.IsNullOrWhiteSpace(value as string))
                            {
                                return new ValidationResult(Resource.NOT_BE_EMPTY);
                            }
                        }
                        break;
                    #endregion Yield Rate

                    #region Performance Vibration Rate
                    case "PerformanceVibrationRateName":
                        {
                            if (!vmReport.DisplayPerformanceVibrationRate)
                                return ValidationResult.Success;

                            if (string.IsNullOrWhiteSpace(value as string))
                            {
                                return new ValidationResult(Resource.NOT_BE_EMPTY);
                            }
                        }
                        break;
                        #endregion Performance Vibration Rate

                }


            }

            // Unknown members and other instance types end here. Data-annotation validation treats
            // a null result as success, the same as ValidationResult.Success.
            return null;
        }
    }
}
