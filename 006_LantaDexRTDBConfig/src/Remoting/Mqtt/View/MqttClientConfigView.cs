using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Remoting.Mqtt.ViewModel;

namespace LantaDex.RTDB.Config.Remoting.Mqtt.View
{
    /// <summary>
    /// The settings of one MQTT publisher (MqttClientConfigViewModel): broker, sign-in, topic and
    /// TLS. OK saves through the view model, which closes the dialog once the client is kept.
    /// </summary>
    public class MqttClientConfigView : FormDialog
    {
        public MqttClientConfigView(MqttClientConfigViewModel viewModel) : base("MQTT")
        {
            DataContext = viewModel;
            viewModel.RequsetClose = reason =>
            {
                DialogResult = reason == CloseWindowReasonCode.Save;
                return true;
            };
            AddRow("Name", Text("ProfileName"));
            AddRow("Enable", Check("Enable"));
            AddRow("Broker address", Text("BrokerAddress"));
            AddRow("Broker port", Text("BrokerPort"));
            var clientId = new DockPanel();
            var newId = new Button { Content = "New", Command = viewModel.NewClientIdCommand, Margin = new Thickness(4, 0, 0, 0) };
            DockPanel.SetDock(newId, Dock.Right);
            clientId.Children.Add(newId);
            clientId.Children.Add(Text("ClientId"));
            AddRow("Client ID", clientId);
            AddRow("Connect timeout", Text("ConnectTimeout"));
            AddRow("Keep alive", Text("KeepAlive"));
            AddRow("Clean session", Check("CleanSession"));
            AddRow("MQTT version", Bind(new ComboBox { ItemsSource = new[] { "3.1", "3.1.1" } }, ComboBox.SelectedItemProperty, "MqttVersion"));
            AddRow("User name", Text("UserName"));
            AddRow("Password", Text("Password"));
            AddRow("Topic", Text("Topic"));
            AddRow("QoS", Bind(new ComboBox { ItemsSource = viewModel.AllQoSNames, DisplayMemberPath = "Value", SelectedValuePath = "Key" }, ComboBox.SelectedValueProperty, "QoS"));
            AddRow("Publish interval", Text("PublishInterval"));
            AddRow("Retain", Check("Retain"));
            AddRow("Publish when the project exits", Check("PublishDataWhenProjectExit"));
            AddRow("SSL/TLS", Check("EnableSSL"));
            AddRow("CA file", Text("CAFile"));
            AddRow("Client certificate", Text("ClientCertificateFile"));
            AddRow("Client key", Text("ClientKeyFile"));
            AddRow("Client key password", Text("ClientKeyPassword"));
            // The test takes its button, whose window owns the messages.
            var test = AddRow(string.Empty, new Button { Content = "Test connection", Command = viewModel.ConnetTestCommand, HorizontalAlignment = HorizontalAlignment.Left });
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
