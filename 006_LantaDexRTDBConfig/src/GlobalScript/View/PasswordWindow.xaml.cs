/*
 * Dialog that sets, changes, clears or checks the password of a ScriptModule, in one of three
 * modes chosen by PwdType. The mode fixed in the constructor drives both Init, which hides the
 * password grids that mode does not use, and OK_OnClick, which validates the boxes for that mode.
 * Valid input writes ScriptModule.Password where the mode needs it and closes with a true result.
 * Invalid input leaves the window open with a message in TipTextBlock, which is cleared again when
 * a password box gets focus.
 */
using SCADA.RTDB.Model.GlobalScript;
using System.Windows;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.GlobalScriptHelpers;

namespace LantaDex.RTDB.Config.GlobalScript.View
{
    /// <summary>
    /// PasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PasswordWindow : Window
    {
        private ScriptModule _scriptModule;
        private PwdType _type;
        //先判断是否加密过，如果未加密则为输入新密码的情况，如果加密过则为修改密码的情况
        public PasswordWindow(ScriptModule scriptModule)
        {
            InitializeComponent();
            _scriptModule = scriptModule;
            // With no password yet, the dialog sets a first one; with one already set, it asks for
            // the old one before changing it. AskPassword is reached only through the other
            // constructor.
            if (!PwdHelper.IsEncrypted(_scriptModule.Password))
            {
                _type = PwdType.NeedPassword;
            }
            else
            {
                _type = PwdType.NeedNewPassword;
            }
            Init(_type);
        }

        public PasswordWindow(ScriptModule scriptModule,PwdType type)
        {
            InitializeComponent();
            _scriptModule = scriptModule;
            _type = type;
            Init(type);
        }

        //初始化
        private void Init(PwdType type)
        {
            switch (type)
            {
                case PwdType.NeedPassword:
                    //初次设置
                    EnterPwdGrid.Visibility = Visibility.Collapsed;
                    OldPwdGrid.Visibility = Visibility.Collapsed;
                    break;
                case PwdType.NeedNewPassword:
                    //修改密码
                    EnterPwdGrid.Visibility = Visibility.Collapsed;
                    break;
                case PwdType.AskPassword:
                    // Only the single entry box stays visible; it is checked against the stored
                    // password, and the module is not changed.
                    EnterPwdGrid.Visibility = Visibility.Visible;
                    OldPwdGrid.Visibility = Visibility.Collapsed;
                    NewPwdGrid.Visibility = Visibility.Collapsed;
                    NewPwdGrid1.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        //点击确定，验证输入合法性
        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            switch (_type)
            {
                case PwdType.AskPassword:
                    if (!_scriptModule.CheckPassword(EnterPswBox.Password))
                    {
                        TipTextBlock.Text =Config.Resources.Resource.PasswordError;
                    }
                    else
                    {
                        DialogResult = true;
                    }
                    break;
                case PwdType.NeedPassword:
                    // The two boxes are compared before the length rule, so a mismatch is reported
                    // first even when both entries are too short.
                    if (NewPwdBox.Password != NewPwdBox1.Password)
                    {
                        TipTextBlock.Text = Config.Resources.Resource.PasswordInconsistencies;

                    }
                    else
                    {
                        // A password rejected by IsVolidPassword with the limit 4 leaves the
                        // module unchanged and shows the too-short message.
                        if (!NameValidationHelper.IsVolidPassword(NewPwdBox.Password,4))
                        {
                            TipTextBlock.Text =Config.Resources.Resource.PasswordNumberLessThan4Bits;
                        }
                        else
                        {
                            _scriptModule.Password = NewPwdBox.Password;
                            DialogResult = true;
                        }
                    }
                    break;
                case PwdType.NeedNewPassword:
                    // The old password must match first; only then are the new boxes looked at.
                    if (!_scriptModule.CheckPassword(OldPwdBox.Password))
                    {
                        TipTextBlock.Text =Config.Resources.Resource.PasswordError;
                    }
                    else
                    {
                        if (NewPwdBox.Password != NewPwdBox1.Password)
                        {
                            TipTextBlock.Text = Config.Resources.Resource.PasswordInconsistencies;
                        }
                        else
                        {
                            // Leaving both new boxes empty stores PwdHelper.GetUnencrypted rather
                            // than a password and skips the length rule.
                            if (string.IsNullOrEmpty(NewPwdBox.Password))
                            {
                                _scriptModule.Password = PwdHelper.GetUnencrypted();
                                DialogResult = true;
                            }
                            else
                            {
                                if (!NameValidationHelper.IsVolidPassword(NewPwdBox.Password,4))
                                {
                                    TipTextBlock.Text =Config.Resources.Resource.PasswordNumberLessThan4Bits;
                                }
                                else
                                {
                                    _scriptModule.Password = NewPwdBox.Password;
                                    DialogResult = true;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        //获取焦点后就清空tip消息为空
        private void Pwd_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clearing on focus keeps an earlier error from showing while the user retypes.
            TipTextBlock.Text = string.Empty;
        }
    }
}
