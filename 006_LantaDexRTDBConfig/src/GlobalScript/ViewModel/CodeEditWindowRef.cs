/*
 * Answers code-editor lookups for global script functions: it turns a name from the editor into
 * "Module.Function" form, then returns that function's full script text or lists the places that
 * reference it. A name without a dot gets the owning module's prefix only when that module has a
 * child of that name, ignoring case. Definitions are rebuilt on each call from every module of the
 * project's GlobalScript applet, obtained through ScriptModuleViewModel.GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.CrossReferenceModel;
using DiaView.CodeEditWindow;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.GlobalScript;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{ 
	public class CodeEditWindowRef : DiaView.CodeEditWindow.CodeEditWindow.ISearchObjectData
	{
		/// <summary>
		/// Owning module; it is null after the parameterless constructor, and then bare names stay
		/// unqualified.
		/// </summary>
		private readonly ScriptModuleViewModel _scriptModuleViewModel;

		public CodeEditWindowRef()
		{
			Init();
		}

		public CodeEditWindowRef(ScriptModuleViewModel scriptModuleViewModel)
		{
			_scriptModuleViewModel = scriptModuleViewModel;
			Init();
		}

		private void Init()
		{
			GlobalScriptApplet applet = ScadaServer.GetInstance().Project.ServerApplets["GlobalScript"] as GlobalScriptApplet;
			foreach (ScriptModule module in applet.RootGroup.Modules)
			{
				ScriptModuleViewModel.GetInstance(module);
			}
		}

		private Dictionary<string, string> GetGlobalScriptDictionary()
		{
			// Keys ignore case, so "Mod.Func" and "MOD.FUNC" find one entry; Add throws if two
			// functions yield keys differing only by case.
			Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

			GlobalScriptApplet applet = ScadaServer.GetInstance().Project.ServerApplets["GlobalScript"] as GlobalScriptApplet;
			foreach (ScriptModule module in applet.RootGroup.Modules)
			{
				ScriptModuleViewModel scriptModuleViewModel = ScriptModuleViewModel.GetInstance(module);
				foreach (ScriptFunctionViewModel function in scriptModuleViewModel.Children)
				{
					result.Add(module.Name + "." + function.Name, function.FullScriptContent);    //send info will be like ModuleName.FuncName
				}
			}
			return result;
		}


		private string ModifyName(string name)
		{
			// For example "Mod . Func" becomes "Mod.Func".
			name = name.Replace(" ", string.Empty);	//in subscribe info modal there may be spaces between the items
			// With current module "Pumps" holding child "Func", input "func" becomes "Pumps.func",
			// which still matches because lookups ignore case.
			if (!name.Contains(".") && _scriptModuleViewModel != null && _scriptModuleViewModel.Children.Any(item => item.Name.ToUpperInvariant() == name.ToUpperInvariant()))		//it is current module
			{
				name = _scriptModuleViewModel.ScriptModule.Name + "." + name;
			}
			return name;
		}

		public string GetCodeDefine(string objectName)
		{
			// A known name with null content returns an empty string, while an unknown name
			// returns null.
			if (objectName == null) return null;
			objectName = ModifyName(objectName);
			Dictionary<string, string> dic = GetGlobalScriptDictionary();
			if (dic.ContainsKey(objectName))
				return dic[objectName] ?? String.Empty;
			return null;
		}

		public string[] GetCodeUsages(string objectName)
		{
			objectName = ModifyName(objectName);
			// Unlike ModifyName, any bare name is prefixed here whenever a module is set, even if
			// that module has no such child.
			if (!objectName.Contains(".") && _scriptModuleViewModel != null)		//it is current module
			{
				objectName = _scriptModuleViewModel.ScriptModule.Name + "." + objectName;
			}

			if (!objectName.Contains("."))
			{
				return new string[0];
			}
			// The split is at the last dot, so "A.B.Func" gives module "A.B" and sub "Func".
			string moduleName = objectName.Substring(0, objectName.LastIndexOf("."));
			string subName = objectName.Substring(objectName.LastIndexOf(".") + 1);

			CrossRefGlobalScript crossRefGlobalScript = new CrossRefGlobalScript();
			Dictionary<string, List<DIAView.Common.CrossReferenceModel.Model.CrossRefInfo>> dic = crossRefGlobalScript.GetRefObjDic();
			if (CrossRefGlobalScript.CheckIfScriptDefined(dic, moduleName, subName)) return new string[0];
			// Drops references whose line contains "SUB " in any case, then formats each remaining
			// reference with GetRefString.
			return dic[objectName].Where(crossRefInfo => !crossRefInfo.ScriptInfo.CurrentLine.ToUpperInvariant().Contains(@"SUB ")).Select(crossRefInfo => crossRefInfo.GetRefString()).ToArray();
		}
	}
}
