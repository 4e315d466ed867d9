using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DIAViewServer;
using LantaDex.HMI.ClientService.Alarm;
using LantaDex.HMI.ClientService.FileManageServiceReference;
using LantaDex.HMI.ClientService.Login;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Recipe;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Threads;
using LantaDex.HMI.ClientService.Variable;
using LantaDex.HMI.Core.Core;
using Xunit;

namespace LantaDex.Tests.HMIClientService
{
    /// <summary>
    /// The client's jobs against the SCADA server stand-in (stubs/DIAViewServer, its own process, one per test).
    /// </summary>
    [Collection("HMI client singletons")]
    public class StandInServerTests
    {
        private const int Port = 18000;
        private const string Address = "127.0.0.1:18000";

        static StandInServerTests()
        {
            // Under Mono, which has no WPF, the project settings' colours load from the PresentationCore stand-in.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var standIn = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mono", new System.Reflection.AssemblyName(e.Name).Name + ".dll");
                return System.IO.File.Exists(standIn) ? System.Reflection.Assembly.LoadFrom(standIn) : null;
            };
        }

        private static ServerLauncher StartServer()
        {
            var server = ServerLauncher.Start(AppDomain.CurrentDomain.BaseDirectory, Port);
            ProjectService.GetInstance().OnInit(Address, "test-client");
            return server;
        }

        [Fact]
        public void Login_RefusesAWrongPassword_AndConnectsWithTheServersOne()
        {
            using (ServerLauncher.Start(AppDomain.CurrentDomain.BaseDirectory, Port))
            {
                var login = LoginManager.GetInstance();
                login.ErrorConTimes = 1;
                string message;
                try
                {
                    Assert.False(login.Login("127.0.0.1", Port.ToString(), "wrong", out message));
                    Assert.Equal(LantaDex.HMI.ClientService.Resources.Resource.UserPasswordAuthenticationFailed, message);
                    Assert.False(Project.GetInstance().ConStatus);

                    Assert.True(login.Login("127.0.0.1", Port.ToString(), "admin", out message));
                    Assert.True(Project.GetInstance().ConStatus);
                }
                finally
                {
                    Project.GetInstance().ConStatus = false;
                }
            }
        }

        [Fact]
        public void Variables_SubscribeWriteAndReadBack()
        {
            using (StartServer())
            {
                var data = DataCenter.GetInstance();
                data.SubscribeId = 0;
                Assert.Equal(2, data.AddSubscribe(new List<string> { "Var.Level", "Var.Pump" }).Count);
                // Subscribing refreshes the values the client holds.
                Assert.Equal(20.0, data.GetObjectValue("Var.Level", "Value"));

                ProjectService.GetInstance().SetObjectValue("Var.Level", "Value", 85.0);
                new ReceiveCurrentServiceApplet(new AutoResetEvent(false)).ExcuteThreadAction(null);

                Assert.Equal(85.0, data.GetObjectValue("Var.Level", "Value"));
                Assert.Equal(false, data.GetObjectValue("Var.Pump", "Value"));
                Assert.Equal(85.0, ProjectService.GetInstance().GetObjectValue("Var.Level", "Value"));
            }
        }

        [Fact]
        public void Alarms_CrossingALimitListsTheAlarm_AcknowledgeReplacesIt()
        {
            using (StartServer())
            {
                var queues = DataQueueManager.GetInstance();
                queues.Dispose();
                var task = new AlarmProcessTask(null);
                queues.Add(task);
                var receiver = new ReceiveProccesServiceApplet(new AutoResetEvent(false));
                var alarmList = new SubscibeItem { ObjectPaths = new ConcurrentBag<string> { "Alarms" } };
                receiver.AddTask(alarmList);
                Assert.Null(task.FindItems(alarmList.SubscribeId));

                ProjectService.GetInstance().SetObjectValue("Var.Level", "Value", 90.0);
                receiver.ExcuteThreadAction(null);
                var added = task.FindItems(alarmList.SubscribeId).Single();

                Assert.Equal("Add", added.EventName);
                Assert.Equal("Alarm.Tank.LevelHigh", added.Data.Rows[0]["AlarmPath"]);
                Assert.Equal(90.0, added.Data.Rows[0]["AlarmValue"]);

                Assert.True(new AlarmApplet().ResponseAlarm("Alarm.Tank.LevelHigh", ServerProject.AlarmTypeHigh));
                receiver.ExcuteThreadAction(null);
                var acknowledged = task.FindItems(alarmList.SubscribeId).Single();

                Assert.Equal("Replace", acknowledged.EventName);
                Assert.NotEqual(DBNull.Value, acknowledged.Data.Rows[0]["AckTime"]);
                Assert.False(new AlarmApplet().ResponseAlarm("Alarm.Tank.Unknown", ServerProject.AlarmTypeHigh));
                queues.Dispose();
            }
        }

        [Fact]
        public void AlarmCount_OfTheProjectAndTheGroup_WhileAnAlarmIsRaised()
        {
            using (StartServer())
            {
                var alarms = new AlarmApplet();
                alarms.Start();
                ProjectService.GetInstance().SetObjectValue("Var.Level", "Value", 90.0);
                alarms.UpdateAlarmCount();
                var group = alarms.FindAlarmGroup("Alarm.Tank");
                alarms.Stop();

                Assert.Equal(1, alarms.AlarmCount);
                Assert.Equal(0, alarms.AckedAlarmCount);
                Assert.Equal(1, group.AlarmCount);
                DataQueueManager.GetInstance().Dispose();
            }
        }

        [Fact]
        public void Recipe_ReadsItsItems_AndLoadingAnItemWritesItsVariables()
        {
            using (StartServer())
            {
                var recipes = new RecipeApplet(new VariableApplet());
                recipes.Start();

                Assert.Equal(new[] { "Fill", "Drain" }, recipes.GetRecipeItemList("Mix"));
                Assert.Equal(60.0, recipes.GetRecipeItemValue("Mix", "Fill", "Level"));

                recipes.LoadRecipeItem("Mix", "Fill");

                Assert.Equal(60.0, ProjectService.GetInstance().GetObjectValue("Var.Level", "Value"));
                Assert.Equal(true, ProjectService.GetInstance().GetObjectValue("Var.Pump", "Value"));
                recipes.Stop();
            }
        }

        [Fact]
        public void Upload_TheServerTakes_IsReportedAsSuccess()
        {
            // The stand-in's file service in this process: Mono's client cannot send a message-contract stream.
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
            var field = typeof(FileManagerService).GetField("_fileManageService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var files = FileManagerService.GetInstance();
            var client = field.GetValue(files);
            field.SetValue(files, new FileManageServiceHost(folder));
            var bytes = System.Text.Encoding.UTF8.GetBytes("level;60");
            bool isSuccess;
            string message;
            try
            {
                var path = files.UpLoadFile("Uploaded.csv", bytes.Length, new System.IO.MemoryStream(bytes), out isSuccess, out message);

                Assert.True(isSuccess);
                Assert.Equal("Uploaded.csv", path);
            }
            finally
            {
                field.SetValue(files, client);
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Resync_WhoseDownloadFailed_DownloadsTheFileOnTheNextResync()
        {
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mirror-" + Guid.NewGuid().ToString("N"));
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var clientField = typeof(FileManagerService).GetField("_fileManageService", flags);
            var folderField = typeof(FileManagerService).GetField("_clientProjectDirectory", flags);
            var files = FileManagerService.GetInstance();
            var client = clientField.GetValue(files);
            var clientFolder = folderField.GetValue(files);
            files.OnInit(Address, "test-client");
            var server = new PageFileService();
            clientField.SetValue(files, server);
            folderField.SetValue(files, folder);
            try
            {
                server.Delivers = false;
                files.UpdateDownLoadFiles();
                server.Delivers = true;
                files.UpdateDownLoadFiles();

                Assert.Equal("<Page/>", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "Main.xaml")));
            }
            finally
            {
                clientField.SetValue(files, client);
                folderField.SetValue(files, clientFolder);
                if (System.IO.Directory.Exists(folder))
                {
                    System.IO.Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// A file service holding one page, whose download fails while Delivers is false.
        /// </summary>
        private class PageFileService : FileManageService
        {
            public bool Delivers;

            public string[] GetFilesHashCode()
            {
                return new[] { "Main.xaml", "page-hash" };
            }

            public DownFileResult DownLoadFile(DownFile request)
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes("<Page/>");
                return Delivers
                    ? new DownFileResult(bytes.Length, true, string.Empty, request.FilePath, new System.IO.MemoryStream(bytes))
                    : new DownFileResult(0, false, "File is busy: " + request.FilePath, string.Empty, new System.IO.MemoryStream());
            }

            public System.IO.Stream DownloadFiles(string[] files)
            {
                return new System.IO.MemoryStream();
            }

            public UpFileResult UpLoadFile(UpFile request)
            {
                return new UpFileResult(string.Empty, false, string.Empty);
            }

            public DownFileResult DownloadFaceRecognitionFile(DownloadFaceRecognitionFileRequset request)
            {
                return new DownFileResult(0, false, string.Empty, string.Empty, new System.IO.MemoryStream());
            }

            public UpFileResult UploadUserIdPhotoFile(UploadUserIdPhotoFileRequset request)
            {
                return new UpFileResult(string.Empty, false, string.Empty);
            }
        }

        [Fact]
        public void Heartbeat_RaisesTheReconnectNotice_WhenTheServerStops()
        {
            var notices = new List<bool>();
            EventHandler<ReConnectEventArgs> listen = (sender, e) => notices.Add(e.IsOpenWindow);
            HmiManager.GetInstance().ReConnectChanged += listen;
            try
            {
                var server = StartServer();
                // As Connect leaves them: the server's address for the utility service's new clients.
                Project.GetInstance().ConnectionStr = Address;
                UtilitiyService.GetInstance().OnInit(Address, "test-client");
                var heartbeat = new HeartBeatServiceApplet(new AutoResetEvent(false));

                heartbeat.ExcuteThreadAction(null);
                Assert.Empty(notices);

                server.Dispose();
                heartbeat.ExcuteThreadAction(null);

                Assert.Equal(new[] { true }, notices);
            }
            finally
            {
                HmiManager.GetInstance().ReConnectChanged -= listen;
            }
        }

        [Fact]
        public void Reconnect_AfterAMissedHeartbeat_EndsConnected()
        {
            var notices = new List<bool>();
            EventHandler<ReConnectEventArgs> listen = (sender, e) => notices.Add(e.IsOpenWindow);
            HmiManager.GetInstance().ReConnectChanged += listen;
            try
            {
                using (ServerLauncher.Start(AppDomain.CurrentDomain.BaseDirectory, Port))
                {
                    string message;
                    Assert.True(LoginManager.GetInstance().Login("127.0.0.1", Port.ToString(), "admin", out message));
                    Project.GetInstance().GetProjectInfo();
                    // The beat goes where nothing answers, and is missed; the next one goes to the server again.
                    UtilitiyService.GetInstance().OnInit("127.0.0.1:18990", "test-client");
                    new HeartBeatServiceApplet(new AutoResetEvent(false)).ExcuteThreadAction(null);

                    ReConnectHelper.GetInstance().StartReconnect();

                    Assert.True(SpinWait.SpinUntil(() => Project.GetInstance().ConStatus, 20000));
                    Assert.Equal(new[] { true, false }, notices);
                }
            }
            finally
            {
                HmiManager.GetInstance().ReConnectChanged -= listen;
                Project.GetInstance().ConStatus = false;
            }
        }
    }
}
