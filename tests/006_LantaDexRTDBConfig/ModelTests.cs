using System.Collections.Generic;
using System.Data;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using LantaDex.RTDB.Config.Variable.ViewModel;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using SCADA.RTDB.Model.Recipe;
using SCADA.RTDB.Model.UserScript;
using SCADA.RTDB.Model.Variable;
using Xunit;

namespace LantaDex.Tests.RtdbConfig
{
    /// <summary>
    /// The rules the configuration screens rest on: default names, name checks, recipe tables, script
    /// encryption.
    /// </summary>
    public class ModelTests
    {
        [Fact]
        public void DefaultGroupNamesSkipEveryNameInUse()
        {
            var group = new VariableGroup("Var");
            group.ChildGroups.Add(new VariableGroup("NewGroup1"));
            group.ChildVariables.Add(new AnalogVariable("newgroup2"));

            // Groups and variables share the names of a group, whatever the case.
            Assert.Equal("NewGroup3", group.GenerateChildGroupDefaultUniqueName("NewGroup"));
        }

        [Theory]
        [InlineData("Pump_1", true)]
        [InlineData("_level", true)]
        [InlineData("1Pump", false)]
        [InlineData("Pump 1", false)]
        [InlineData("", false)]
        public void IdentifierNames(string name, bool valid)
        {
            Assert.Equal(valid, NameValidationHelper.IsValidIdentifierName(name));
        }

        [Fact]
        public void ScriptKeywordsAreRefusedWhateverTheCase()
        {
            Assert.True(NameValidationHelper.CheckIsKeyword("END"));
            Assert.True(NameValidationHelper.CheckIsKeyword("sub"));
            Assert.False(NameValidationHelper.CheckIsKeyword("Pump"));
        }

        [Fact]
        public void RecipeGoesToADataTableAndBack()
        {
            var recipe = new Recipe("Cake");
            recipe.ChildRecipeElements.Add(new RecipeElement("Sugar") { VariablePath = "Var.Sugar", MinValue = 0, MaxValue = 10 });
            recipe.ChildRecipeElements.Add(new RecipeElement("Bake") { RecipeElementType = SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind });
            var small = new RecipeItem("Small");
            small.RecipeValues["Sugar"] = 2.5;
            small.RecipeValues["Bake"] = true;
            recipe.ChildRecipeItems.Add(small);

            DataTable table = recipe.SaveToDataTable();
            var copy = new Recipe(table.TableName);
            var errors = new List<string>();
            copy.UpdateRecipeFromDataTable(table, errors);

            Assert.Empty(errors);
            Assert.Equal(10, copy.ChildRecipeElements["Sugar"].MaxValue);
            Assert.Equal(2.5, copy.ChildRecipeItems["Small"].RecipeValues["Sugar"]);
            Assert.Equal(true, copy.ChildRecipeItems["Small"].RecipeValues["Bake"]);
        }

        [Fact]
        public void RecipeRowsOutOfRangeOrBadlyNamedAreRefused()
        {
            var table = new Recipe("R").SaveToDataTable();
            table.Columns.Add("Item1");
            table.Rows.Add("1Bad", "AnalogVariable", "", "", "", "", "1");
            table.Rows.Add("Level", "AnalogVariable", "", "0", "5", "", "9");
            var recipe = new Recipe("R");
            var errors = new List<string>();

            recipe.UpdateRecipeFromDataTable(table, errors);

            Assert.Equal(2, errors.Count);
            Assert.Null(recipe.ChildRecipeElements["1Bad"]);
            // A value out of range is replaced by the element's minimum.
            Assert.Equal(0d, recipe.ChildRecipeItems["Item1"].RecipeValues["Level"]);
        }

        [Fact]
        public void UserScriptEncryptionRoundTrips()
        {
            const string script = "Sub Tick()\n  Var.Count = Var.Count + 1\nEnd Sub";
            var cipher = new Encrypt().EncryptString(script, UserScript.EncryptKey, UserScript.EncryptCIV);

            Assert.NotEqual(script, cipher);
            Assert.Equal(script, new Encrypt().DecryptString(cipher, UserScript.EncryptKey, UserScript.EncryptCIV));
            // Plain text is no cipher text: the screens tell the two apart by this refusal.
            Assert.ThrowsAny<System.Exception>(() => new Encrypt().DecryptString(script, UserScript.EncryptKey, UserScript.EncryptCIV));
        }

        [Fact]
        public void TwoAlarmsWithTheSameFixedValueBothKeepItOnSave()
        {
            var first = new AnalogConditionAlarm { IsEnable = true, SettingValue = 5 };
            var second = new AnalogConditionAlarm { IsEnable = true, SettingValue = 5 };

            // Each alarm's fixed-value condition is loaded, then saved back, as the alarm screen does.
            new ConditionAlarmConfigViewModel(first).Save();
            new ConditionAlarmConfigViewModel(second).Save();

            Assert.Equal(5, first.SettingValue);
            Assert.Equal(5, second.SettingValue);
        }

        [Fact]
        public void ABadValueChoiceIsSavedWhenTheAppletHadNoSettings()
        {
            var applet = new VariableApplet { VariableParam = null };
            var viewModel = new VariableParamSettingViewModel(applet);

            viewModel.AnalogEnum = 3;
            viewModel.SaveVariableParam();

            Assert.Equal(-9999, applet.VariableParam.AnalogValue);
            Assert.True(applet.VariableParam.DigitValue);
        }

        [Fact]
        public void RenamingTheSoundFileWithoutSavingLeavesTheFormatsFileNameAsItWas()
        {
            var format = new AlarmAudioFormat { AudioFile = new AudioFile { ResourceName = "Sound", FileName = "bell.wav" } };
            var viewModel = new AlarmAudioFormatViewModel(format, null);

            viewModel.ResourceName = "Bell";

            Assert.Equal("Bell", viewModel.ResourceName);
            Assert.Equal("Sound", format.AudioFile.ResourceName);
        }
    }
}
