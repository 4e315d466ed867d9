using System;
using System.Collections.Generic;

namespace LantaDex.IOC.BB.Model
{
    /// <summary>
    /// The settings the OEE wizard wrote onto a sheet, kept with the template.
    /// </summary>
    [Serializable]
    public class OeeReportModel
    {
        public OeeReportModel()
        {
            PlanList = new List<PlanItem>();
            UnPlanList = new List<PlanItem>();
        }

        public string DeviceName { get; set; }

        /// <summary>The formula of the total planned working time.</summary>
        public string TotalPlanWorkTime { get; set; }

        /// <summary>The planned stops.</summary>
        public List<PlanItem> PlanList { get; set; }

        /// <summary>The unplanned stops.</summary>
        public List<PlanItem> UnPlanList { get; set; }

        public string ProuctionCycle { get; set; }

        public string QuantityOfQualifiedProduct { get; set; }

        public string QuantityOfNonconformingProducts { get; set; }

        public bool DisplayTimeVibrationRate { get; set; }

        public string TimeVibrationRateName { get; set; }

        public bool DisplayYieldRate { get; set; }

        public string YieldRateName { get; set; }

        public bool DisplayPerformanceVibrationRate { get; set; }

        public string PerformanceVibrationRateName { get; set; }

        public bool DisplayAvargeOEE { get; set; }

        public string OeeName { get; set; }
    }

    /// <summary>
    /// A planned or unplanned stop of the OEE wizard.
    /// </summary>
    [Serializable]
    public class PlanItem
    {
        public bool HasPlan { get; set; }

        public string PlanName { get; set; }

        public string PlanTitle { get; set; }

        /// <summary>The formula of the stop's time.</summary>
        public string PlanTime { get; set; }
    }

    /// <summary>
    /// What the report wizard wrote onto a sheet: the cell holding its settings and the settings
    /// text, TypeName(f0,...,f11).
    /// </summary>
    [Serializable]
    public class BasicGuideModel
    {
        /// <summary>Row of the settings cell, 1-based.</summary>
        public int ResultRowIndex { get; set; }

        /// <summary>Column of the settings cell, 1-based.</summary>
        public int ResultColumnIndex { get; set; }

        /// <summary>The settings text.</summary>
        public string Config { get; set; }
    }
}
