using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Remoting.Mqtt.View
{
    /// <summary>
    /// The settings of one MQTT publisher (MqttClientConfigViewModel): broker, sign-in, topic and
    /// TLS. OK saves through the view model, which closes the dialog once the client is kept.
    /// </summary>
    public class MqttClientConfigView : FormDialog
    {
        public MqttClientConfigView(MqttClientConfigViewModel viewModel) : base(Resource.Mqtt)
        {
            DataContext = viewModel;
            viewModel.RequsetClose = reason =>
            {
                DialogResult = reason == CloseWindowReasonCode.Save;
                return true;
            };
            AddRow(Resource.Name, Text("ProfileName"));
            AddRow(Resource.Enable, Check("Enable"));
            AddRow(Resource.BrokerAddress, Text("BrokerAddress"));
            AddRow(Resource.BrokerPort, Text("BrokerPort"));
            var clientId = new DockPanel();
            var newId = new Button { Content = Resource.New, Command = viewModel.NewClientIdCommand, Margin = new Thickness(4, 0, 0, 0) };
            DockPanel.SetDock(newId, Dock.Right);
            clientId.Children.Add(newId);
            clientId.Children.Add(Text("ClientId"));
            AddRow(Resource.ClientId, clientId);
            AddRow(Resource.ConnectTimeout, Text("ConnectTimeout"));
            AddRow(Resource.KeepAlive, Text("KeepAlive"));
            AddRow(Resource.CleanSession, Check("CleanSession"));
            AddRow(Resource.MqttVersion, Bind(new ComboBox { ItemsSource = new[] { "3.1", "3.1.1" } }, ComboBox.SelectedItemProperty, "MqttVersion"));
            AddRow(Resource.UserName, Text("UserName"));
            AddRow(Resource.Password, Text("Password"));
            AddRow(Resource.Topic, Text("Topic"));
            AddRow(Resource.QoS, Bind(new ComboBox { ItemsSource = viewModel.AllQoSNames, DisplayMemberPath = "Value", SelectedValuePath = "Key" }, ComboBox.SelectedValueProperty, "QoS"));
            AddRow(Resource.PublishInterval, Text("PublishInterval"));
            AddRow(Resource.Retain, Check("Retain"));
            AddRow(Resource.PublishWhenProjectExits, Check("PublishDataWhenProjectExit"));
            AddRow(Resource.SslTls, Check("EnableSSL"));
            AddRow(Resource.CaFile, Text("CAFile"));
            AddRow(Resource.ClientCertificate, Text("ClientCertificateFile"));
            AddRow(Resource.ClientKey, Text("ClientKeyFile"));
            AddRow(Resource.ClientKeyPassword, Text("ClientKeyPassword"));
            // The test takes its button, whose window owns the messages.
            var test = AddRow(string.Empty, new Button { Content = Resource.TestConnection, Command = viewModel.ConnetTestCommand, HorizontalAlignment = HorizontalAlignment.Left });
            test.CommandParameter = test;
            AddRow(string.Empty, Bind(new TextBlock(), TextBlock.TextProperty, "Message"));
            Accept = () =>
            {
                viewModel.SaveCommand.Execute(null);
                return false;
            };
        }

        private static TextBox Text(string path)
        {
            return Bind(new TextBox(), TextBox.TextProperty, path);
        }

        private static CheckBox Check(string path)
        {
            return Bind(new CheckBox(), CheckBox.IsCheckedProperty, path);
        }

        private static T Bind<T>(T element, DependencyProperty property, string path) where T : FrameworkElement
        {
            element.SetBinding(property, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, ValidatesOnDataErrors = true });
            return element;
        }
    }
}
