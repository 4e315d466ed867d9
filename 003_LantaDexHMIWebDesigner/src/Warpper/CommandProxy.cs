/*
 * Forwards designer commands from the host into the page shown in a CefSharp ChromiumWebBrowser by
 * calling functions under DIAView.DEV.CmdProxy in that page. Every void command goes through
 * NotifyWebPageDoAction, which checks the browser, focuses it, Base64-encodes string arguments as
 * UTF-8 and starts the script without waiting for it or reporting a result. GetWindowJsonData and
 * SynchroSave instead evaluate a script on the focused frame and hand back the Task, so the caller
 * can read the page's answer. The availability flags inherited from CommandStatus are not changed
 * by any method here.
 */
using CefSharp.WinForms;
using LantaDex.HMI.WebDesigner.WebHMI;
using System;
using System.Text;
using System.Threading.Tasks;
using CefSharp;
using System.Windows.Controls;
using LantaDex.HMI.Core;

namespace LantaDex.HMI.WebDesigner.Warpper
{
	public class CommandProxy : CommandStatus
	{
		/// <summary>
		/// Set once by the constructor. NotifyWebPageDoAction tolerates it being null or disposed,
		/// but the two evaluating methods use it without a check.
		/// </summary>
		private ChromiumWebBrowser browser;

		public CommandProxy(ChromiumWebBrowser browser)
		{
			this.browser = browser;
		}

		private void NotifyWebPageDoAction(string actionName, params object[] args)
		{
			// If the browser is missing, disposed or being disposed, the command is dropped with
			// no error and is not queued for later.
			if (browser != null && !browser.IsDisposed && !browser.Disposing)
			{
				// For example, actionName "Open" targets the page function
				// DIAView.DEV.CmdProxy.Open.
				string funName = $"DIAView.DEV.CmdProxy.{actionName}";
				browser.Focus();
				// String arguments are replaced in the args array itself; for example, "AB"
				// becomes UTF-8 bytes 0x41 0x42 and then "QUI=", so the page side must decode
				// Base64. Booleans and other non-string values pass through unchanged.
				for (int i = 0; i < args.Length; i++)
				{
					if (args[i] is string)
					{
						args[i] =Convert.ToBase64String(Encoding.UTF8.GetBytes(args[i] as string));
					}
				}

				// ExecuteScriptAsync builds a call of funName with the arguments and does not wait
				// for it; any exception raised while starting it is swallowed, so a failed command
				// is silent.
				try
				{
					browser.ExecuteScriptAsync(funName, args);
				}

				catch (Exception)
				{

				}
			}
		}

		public void SelectControl(string type)
		{
			NotifyWebPageDoAction("SelectControl", type);
		}

        public void Open(string data)
        {
			NotifyWebPageDoAction("Open", data);
		}

		public void SetWorkDir(string path)
		{
			NotifyWebPageDoAction("SetWorkDir", "file://" + path.Replace("\\","/"));
		}

		public void ChangeWindowName(string name)
		{
			NotifyWebPageDoAction("ChangeWindowName", name);
		}

		public void Save()
		{
			NotifyWebPageDoAction("Save");
		}

		public void Cut()
		{
			NotifyWebPageDoAction("Cut");
		}

		public void Copy()
		{
			NotifyWebPageDoAction("Copy");
		}

		public void Paste()
		{
			NotifyWebPageDoAction("Paste");
		}
		/// <summary>
		/// Both strings are Base64-encoded separately and sent in the order dataType, dataStr.
		/// </summary>
		public void Paste(string dataType, string dataStr)
		{
			NotifyWebPageDoAction("Paste", dataType, dataStr);
		}

		public void AlignLeft()
		{
			NotifyWebPageDoAction("AlignLeft");
		}

		public void AlignHorizontalCenters()
		{
			NotifyWebPageDoAction("AlignHorizontalCenters");
		}

		public void AlignRight()
		{
			NotifyWebPageDoAction("AlignRight");
		}

		public void AlignTop()
		{
			NotifyWebPageDoAction("AlignTop");
		}

		public void AlignVerticalCenters()
		{
			NotifyWebPageDoAction("AlignVerticalCenters");
		}

		public void AlignBottom()
		{
			NotifyWebPageDoAction("AlignBottom");
		}

		public void DistributeVertical()
		{
			NotifyWebPageDoAction("DistributeVertical");
		}

		public void DistributeHorizontal()
		{
			NotifyWebPageDoAction("DistributeHorizontal");
		}

		public void SameCenterPoint()
		{
			NotifyWebPageDoAction("SameCenterPoint");
		}

		public void SameWidth()
		{
			NotifyWebPageDoAction("SameWidth");
		}

		public void SameHeight()
		{
			NotifyWebPageDoAction("SameHeight");
		}

		public void SameSize()
		{
			NotifyWebPageDoAction("SameSize");
		}

		public void Group()
		{
			NotifyWebPageDoAction("Group");
		}

		public void UnGroup()
		{
			NotifyWebPageDoAction("UnGroup");
		}

		public void BringForward()
		{
			NotifyWebPageDoAction("BringForward");
		}

		public void BringToFront()
		{
			NotifyWebPageDoAction("BringToFront");
		}

		public void SendBackward()
		{
			NotifyWebPageDoAction("SendBackward");
		}

		public void SendToBack()
		{
			NotifyWebPageDoAction("SendToBack");
		}

		public void ClockWiseRotate()
		{
			NotifyWebPageDoAction("ClockWiseRotate");
		}

		public void AnticlockWiseRotate()
		{
			NotifyWebPageDoAction("AnticlockWiseRotate");
		}

		public void VerticalReversal()
		{
			NotifyWebPageDoAction("VerticalReversal");
		}

		public void HorizontalReversal()
		{
			NotifyWebPageDoAction("HorizontalReversal");
		}
		/// <summary>
		/// The bool reaches the page as a plain boolean, because only strings are encoded.
		/// </summary>
		public void ShowGrid(bool state)
		{
			NotifyWebPageDoAction("ShowGrid", state);
		}

		public void EnablePan(bool state)
		{
			NotifyWebPageDoAction("EnablePan", state);
		}
		public void ShowRuler(bool state)
		{
			NotifyWebPageDoAction("ShowRuler", state);
		}
		public void EnableSnap(bool state)
		{
			NotifyWebPageDoAction("EnableSnap", state);
		}

		public void SelectAll()
		{
			NotifyWebPageDoAction("SelectAll");
		}

		public void Delete()
		{
			NotifyWebPageDoAction("Delete");
		}

		public void Redo()
		{
			NotifyWebPageDoAction("Redo");
		}

		public void Undo()
		{
			NotifyWebPageDoAction("Undo");
		}

		public void CopyFromWPF(String data)
		{
			NotifyWebPageDoAction("CopyFromWPF", data);
		}

		/// <summary>
		/// Sends namePath first and type second; both are Base64-encoded.
		/// </summary>
		public void ObjectBrowserSelect(string namePath, string type) {
			NotifyWebPageDoAction("ObjectBrowserSelect", namePath, type);
		}

		/// <summary>
		/// Skips NotifyWebPageDoAction, so there is no null or disposed check, no focusing and no
		/// Base64 encoding. The caller awaits the Task to get the JavascriptResponse.
		/// </summary>
		public Task<JavascriptResponse> GetWindowJsonData()
		{
			return browser.GetFocusedFrame().EvaluateScriptAsync("DIAView.DEV.CmdProxy.GetWindowJsonData()");
		}

		public Task<JavascriptResponse> SynchroSave()
		{
			return browser.GetFocusedFrame().EvaluateScriptAsync("DIAView.DEV.CmdProxy.SynchroSave()");
		}

		public void VariableReplacement(string data)
		{
			NotifyWebPageDoAction("VariableReplacement", data);
		}

		public void SelectGalllery(string groupInfo)
		{
			NotifyWebPageDoAction("SelectGalllery", groupInfo);
		}

		public void SetGalleryClassifications(string dataStr)
		{
			NotifyWebPageDoAction("SetGalleryClassifications", dataStr);
		}
		public void ActiveWindow()
		{
			NotifyWebPageDoAction("ActiveWindow");
		}
	}
}
