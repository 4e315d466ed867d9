/*
 * Declares the four kinds of alarm recipient: email, phone, WeChat and IFTTT users.
 */
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Security.Principal;
using SCADA.RTDB.Model;

namespace LantaDex.RTDB.Config.AlarmHandle.View.Common
{
    public enum UserType
    {
        EmailAlarmUser,
        PhoneAlarmUser,
        WechatAlarmUser,
        IFTTTAlarmUser
    }
}
