/*
 * Produces the text for the project statistics window. That text holds the I/O point counts from
 * the device command, the license limits read from the dongle, the cross-reference statistics of
 * all variables, and whether the OPC UA server and Web API features are licensed.
 * ProjectStatisticsWindow hands a new ProjectRef to the statistics view as its
 * ICrossRefStaticticsBase source.
 */
using LantaDex.RTDB.Config.CrossReferenceView.View;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using System;
using System.Globalization;
using SCADA.SafeLock;
using System.Windows;
using LantaDex.RTDB.Config.Common;

namespace LantaDex.RTDB.Config.RTDBCrossRef
{
    public class ProjectRef : ICrossRefStaticticsBase
    {
        /// <summary>
        /// The window is owned by the application's main window and is returned without being
        /// shown; showing it is left to the caller.
        /// </summary>
        public static Window ProjectStatisticsWindow()
        {
            var projectRef = new ProjectRef();
            RefObjStatisticsView view = new RefObjStatisticsView(projectRef)
            {
                Owner = Application.Current.MainWindow,
                Title = Resources.Resource.Statistics
            };
            return view;
        }

        public string GetStatisticsInfo()
        {
            int allPoints = 0;
            int chargeIoCount = 0;
            // Without an I/O device command, both counts stay 0.
            var diaModel = CommonInstance.IoDevCommand;
            if (null != diaModel)
            {
                allPoints = diaModel.GetAllIOPoints();
                chargeIoCount = diaModel.GetChargeIOPoints();
            }

            var dongleInfo = VerifySafeLock.GetDongleInfo();
            //授权点数
            string authModelPointStr = GetAuthorizedPoints(dongleInfo);
            int actualPoints;

            // Parsing succeeds only for a plain number, and non-numeric texts such as "N/A" go to
            // the else branch. Example: 500 authorized points with 120 charged points give "380"
            // available.
            bool isParseSucc = Int32.TryParse(authModelPointStr, out actualPoints);
            string availableModelPointStr;
            if (isParseSucc)
            {
                availableModelPointStr = (actualPoints - chargeIoCount).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // A missing dongle passes "N/A" through; any other non-numeric value is shown as
                // unlimited.
                availableModelPointStr = string.Equals(authModelPointStr, "N/A") ? "N/A" : Resources.Resource.Unlimited;
            }
            //授权客户端数量
            string authClientCount = GetAuthorizedClientCount(dongleInfo);

            // The seven resource lines are joined with newlines and filled with six arguments in
            // this order: all points, charged points, uncharged points, authorized points,
            // available points and client count. For example, 1000 points with 300 charged gives
            // 700 as the third argument.
            var content = string.Format(Resources.Resource.IoAndVariableDictionaryStaticsContent_L1 + "\n" +
                                        Resources.Resource.IoAndVariableDictionaryStaticsContent_L2 + "\n" +
                                        Resources.Resource.IoAndVariableDictionaryStaticsContent_L3 + "\n" +
                                        Resources.Resource.IoAndVariableDictionaryStaticsContent_L4 + "\n" +
                Resources.Resource.AuthorizedStaticsContent_L1 + "\n" +
                Resources.Resource.AuthorizedStaticsContent_L2 + "\n" +
                Resources.Resource.AuthorizedStaticsContent_L3,
                allPoints, chargeIoCount, allPoints - chargeIoCount, authModelPointStr, availableModelPointStr, authClientCount);

            //获取统计信息
            var varRefData = new VariableRefData(null);
            var refStatistics = new RefStatistics(varRefData);
            var refContent = refStatistics.GetStatisticsInfo();

            // A feature counts as enabled only when its flag bit is set in Features; with no
            // dongle, both features are reported as disabled.
            bool isOpcUaFeaturedEnabled = dongleInfo != null &&((dongleInfo.Features & DIAViewDongleFeatures.OpcUaServer) == DIAViewDongleFeatures.OpcUaServer);
            string opcUaEnabledOrDisabled = isOpcUaFeaturedEnabled
                ? Resources.Resource.AuthorizedStaticsContent_OpcUaServer_Para_Enabled
                : Resources.Resource.AuthorizedStaticsContent_OpcUaServer_Para_Disabled;
            refContent += Environment.NewLine + string.Format(Resources.Resource.AuthorizedStaticsContent_OpcUaServer, opcUaEnabledOrDisabled);

            bool isWebApiFeaturedEnabled = dongleInfo != null && ((dongleInfo.Features & DIAViewDongleFeatures.WebApi) == DIAViewDongleFeatures.WebApi);
            string webApiEnabled = isWebApiFeaturedEnabled
                ? Resources.Resource.AuthorizedStaticsContent_WebApi_Para_Enabled
                : Resources.Resource.AuthorizedStaticsContent_WebApi_Para_Disabled;
            refContent += Environment.NewLine + string.Format(Resources.Resource.AuthorizedStaticsContent_WebApi, webApiEnabled);

            // The counts block comes first, followed by the cross-reference statistics with the
            // two feature lines appended.
            return String.Format("{0}{1}{2}", content, Environment.NewLine, refContent);
        }


        /// <summary>
        /// 获取授权的点数量
        /// </summary>
        private string GetAuthorizedPoints(DIAViewDongleInfo dongleInfo)
        {
            if (dongleInfo == null)
                return "N/A";

            // VerifySafeLock decides whether an I/O count means unlimited; the raw number is shown
            // only when it does not.
            if (VerifySafeLock.IsUnlimitedIoCount(dongleInfo.IoCount))
            {
                return Resources.Resource.Unlimited;
            }
            return dongleInfo.IoCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns "N/A" without a dongle, the standalone text for a DiaViewLicenseV2 dongle, and
        /// the dongle's client count for any other version.
        /// </summary>
        private string GetAuthorizedClientCount(DIAViewDongleInfo dongleInfo)
        {
            if (dongleInfo == null)
                return "N/A";

            if (dongleInfo.Version == DiaViewVersion.DiaViewLicenseV2)
            {
                return Resources.Resource.Standalone;
            }
            return dongleInfo.ClientCount.ToString(CultureInfo.InvariantCulture);
        }
    }
}
