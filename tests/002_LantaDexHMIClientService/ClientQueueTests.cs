using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Alarm;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Recipe;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Threads;
using LantaDex.HMI.ClientService.Variable;
using Xunit;

namespace LantaDex.Tests.HMIClientService
{
    /// <summary>
    /// The client's handling of what the server pushes: paths subscribed for a window, the routing of
    /// a subscription's messages to its task, and the per-subscription queues the tasks keep.
    /// </summary>
    [Collection("HMI client singletons")]
    public class ClientQueueTests
    {
        [Theory]
        [InlineData("Var.Tank1.Level.Value", "Var.Tank1.Level")]
        [InlineData("Var.Value.Name", "Var.Value")]
        [InlineData("Alarm.Pump.HighValue", "Alarm.Pump")]
        [InlineData("IO.Dev1.Status", "IO.Dev1")]
        [InlineData("Recipe.Mix.Value", "Recipe.Mix.Value")]
        public void WindowPaths_LoseTheirTrailingPropertyByPrefix(string path, string subscribed)
        {
            // Project.SubscribeWindowObjects subscribes each bound path through ConvertPath.
            var convertPath = typeof(Project).GetMethod("ConvertPath", BindingFlags.NonPublic | BindingFlags.Instance);
            var result = new List<string>();
            System.Action<string> add = result.Add;

            convertPath.Invoke(Project.GetInstance(), new object[] { new List<string> { path }, add });

            Assert.Equal(new[] { subscribed }, result);
        }

        [Fact]
        public void VariableChanges_QueueBySubscription_AndDrainOnce()
        {
            var task = new VariableProcessTask();
            var subscription = new SubscibeItem { SubscribeId = 5 };
            foreach (var value in new object[] { 1.5, 2.5 })
            {
                var json = new Message("Var.Tank1.Level", "Value", new TransferObject<object> { Value = value }).ToString();
                task.UpdateData(task.InterceptAopGetDataValueItem(json), subscription);
            }

            var drained = task.FindItems(5u);

            Assert.Equal(new object[] { 1.5, 2.5 }, drained.Select(i => i.Value).ToArray());
            Assert.All(drained, i => Assert.Equal("Var.Tank1.Level", i.VariablePath));
            Assert.Empty(task.FindItems(5u));
            Assert.Null(task.FindItems(6u));
        }

        [Fact]
        public void Subscriptions_AreRoutedToTheTaskOfTheirFirstPathsPrefix()
        {
            var manager = DataQueueManager.GetInstance();
            manager.Dispose();
            var variables = new VariableProcessTask();
            var alarms = new AlarmProcessTask(null);
            var recipes = new RecipeProcessTask(new RecipeApplet(new VariableApplet()));
            manager.Add(variables);
            manager.Add(alarms);
            manager.Add(recipes);
            try
            {
                Assert.Same(alarms, manager.FindTask(Subscription("Alarms")));
                Assert.Same(recipes, manager.FindTask(Subscription("Recipe.Mix")));
                Assert.Same(variables, manager.FindTask(Subscription("VAR.Tank1")));
                Assert.Same(variables, manager.FindTask(Subscription("Other.Thing")));
            }
            finally
            {
                manager.Dispose();
            }
        }

        [Fact]
        public void AlarmChanges_FirstPollRegisters_ThenGroupAddReplaceRemove_UntilRemoved()
        {
            var task = new AlarmProcessTask(null);
            Assert.Null(task.FindItems(7u));

            foreach (var eventName in new[] { "Remove", "Add", "Replace", "Add" })
            {
                var json = new Message { ObjectPath = "Alarms", EventName = eventName, Value = new AlarmItem { AlarmId = 3, AlarmSource = "Var.Tank1.Level" } }.ToString();
                task.UpdateData(task.InterceptAopGetDataValueItem(json), Subscription("Alarms"));
            }

            var tables = task.FindItems(7u);

            Assert.Equal(new[] { "Add", "Replace", "Remove" }, tables.Select(t => t.EventName).ToArray());
            Assert.Equal(new[] { 2, 1, 1 }, tables.Select(t => t.Data.Rows.Count).ToArray());
            Assert.Equal("Var.Tank1.Level", tables[0].Data.Rows[0]["AlarmSource"]);
            Assert.Empty(task.FindItems(7u));
            task.RemoveItem(7u);
            Assert.Null(task.FindItems(7u));
        }

        [Fact]
        public void AlarmSnapshot_AddedForTheSubscriber_IsPolledAsAdd()
        {
            var task = new AlarmProcessTask(null) { SubscribleId = 8 };

            task.AddItems(new AlarmItem { AlarmId = 4, AlarmSource = "Var.Tank1.Level" });

            var tables = task.FindItems(8u);
            Assert.Equal(new[] { "Add" }, tables.Select(t => t.EventName).ToArray());
            Assert.Equal("Var.Tank1.Level", tables[0].Data.Rows[0]["AlarmSource"]);
        }

        [Fact]
        public void RecipeChanges_ReachTheSubscriptionsOfTheRecipeNamedInThePath()
        {
            var applet = new RecipeApplet(new VariableApplet());
            applet.IdNameDic[1] = "Mix";
            applet.IdNameDic[2] = "Paint";
            var task = new RecipeProcessTask(applet);
            Assert.Null(task.FindItems(1));
            Assert.Null(task.FindItems(2));

            task.UpdateData(new Message { ObjectPath = "Recipe.Mix.Item1", EventName = "RecipeItemRename" }, Subscription("Recipe"));
            task.UpdateData(new Message { ObjectPath = "Recipe.Mix", EventName = "EditRecipe" }, Subscription("Recipe"));

            Assert.Equal("RecipeItemRename", task.FindItems(1).EventName);
            Assert.Equal("EditRecipe", task.FindItems(1).EventName);
            Assert.Null(task.FindItems(1));
            Assert.Null(task.FindItems(2));
        }

        [Fact]
        public void AlarmDefinitions_AnEmptyOneIsSkipped()
        {
            // As AlarmApplet.Start hands it the server's alarm definitions (here none of its tree).
            var definitions = new[] { new TransferItem { TypeName = "AnalogAlarm", ObjectInfos = new[] { "", "{\"ObjectPath\":\"Alarm.Tank.LevelHigh\"}" } } };
            var initAlarmObject = typeof(AlarmApplet).GetMethod("InitAlarmObject", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Null(Record.Exception(() => initAlarmObject.Invoke(new AlarmApplet(), new object[] { definitions, new List<string>() })));
        }

        [Fact]
        public void ValuesCachedAtOnce_OfTheSamePaths_AreAllKept()
        {
            // As the receive threads and the HMI cache values side by side: each its own properties of the same paths.
            var data = new DataCenter();
            var tasks = Enumerable.Range(0, 4).Select(t => Task.Run(() =>
            {
                for (var path = 0; path < 100; path++)
                {
                    for (var p = 0; p < 50; p++)
                    {
                        data.UpdateObjectValue("Var.V" + path, "P" + t + "." + p, p);
                    }
                }
            })).ToArray();

            Assert.True(Task.WaitAll(tasks, 60000));
            Assert.Equal(100, data.DataDic.Count);
            Assert.All(data.DataDic.Values, properties => Assert.Equal(200, properties.Count));
        }

        private static SubscibeItem Subscription(string path)
        {
            return new SubscibeItem { ObjectPaths = new ConcurrentBag<string> { path } };
        }
    }
}
