/*
 * Routes edits from the event, extended-property and animation editors into the HMI designer's
 * view model. It also sends toolbox picks to either the desktop HMI designer or the web designer,
 * carries web-screen renames through the solution tree, the applet folders and the open tabs, and
 * answers start-page project requests. Every editor handler first calls BeforeRedoProcessResult,
 * which blocks forwarding when no design control exists or while the designer is undoing. The
 * extended-property handlers then refresh the animation editor when the edited object is the
 * current selection and is a group. The toolbox handler picks its branch from the ribbon's active
 * view, and the rename handler touches tabs only after both applet saves succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using Delta.Windows.ControlCommon;
using Delta.Windows.Tools.Controls;
using LantaDex.HMI.AnimationEditor.Events;
using LantaDex.HMI.Core;
using LantaDex.HMI.Core.HMI.Animation;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.Common;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.Designer.ViewModel;
using LantaDex.HMI.ExtendPropertyEditor.View;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Event;
using LantaDex.HMI.WebDesigner.View;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.StartPage.Model;
using Microsoft.Win32;
using Newtonsoft.Json;
using SCADA.HMI.Windows;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.RTDB.Framework;
using DVStudio.View;
using SCADA.HMI.Windows.HMIWindows.WindowFunction;

namespace DVStudio.ViewModel
{
	public partial class MainViewModel : Delta.Windows.ControlCommon.NotificationObject
	{
		#region Animation
		/// <summary>
		/// Forwards a changed window-function collection for the selected object to the desktop
		/// designer, passing both the new and the old collection; if selectedObject is not an
		/// HMIElement, the designer receives null as the element.
		/// </summary>
		void EventEditorViewModelOnWindowFunctionChanged(object selectedObject, WindowFunctionEventArgs eventArgs)
		{
			// The null check comes before the undo guard, so a null argument never consumes a
			// pending Undoing state.
			if (eventArgs == null)
			{
				return;
			}
			if (BeforeRedoProcessResult() == false)
			{
				return;
			}
			HMIWindowFunctionCollection newValue = eventArgs.NewWindowFunctions;
			HMIWindowFunctionCollection oldValue = eventArgs.OldWindowFunctions;
			// The design control must be an HMIDesignControl with a view model; if either is
			// missing, the change is dropped without notice.
			var temp = this.DesignControl as HMIDesignControl;
			if (temp != null && temp.ViewModel != null)
			{
				temp.ViewModel.HMIWindowFunctionChange((selectedObject as HMIElement), newValue, oldValue);
			}
		}

		/// <summary>
		/// Re-points the animation editor at the object, but only when it is still the current
		/// selection and is an HMIGroup; for any other element type or a stale selection nothing
		/// happens.
		/// </summary>
		void RefreshAnimationView(object selectedObj)
		{
			if (selectedObj != null && selectedObj == this._currentSelectObj)
			{
				if (selectedObj is HMIGroup)
				{
					AnimationEditorObject.SelectedObject = selectedObj;
				}
			}
		}
		#endregion

		#region ExtendProperty
		/// <summary>
		/// Adds an extended property to the selected object through the designer view model, then
		/// lets RefreshAnimationView show a selected group again.
		/// </summary>
		void ExtendPropertyEditorViewModelOnExtendPropertyAdd(object selectedObject, ExtendProperty extendProperty)
		{
			if (extendProperty == null)
			{
				return;
			}
			if (BeforeRedoProcessResult() == false)
			{
				return;
			}
			(_designControl.ViewModel as HMIDesignerViewModel).HMIExtendPropertyAdd(selectedObject, extendProperty);

			RefreshAnimationView(selectedObject);
		}

		/// <summary>
		/// Delete counterpart of the add handler, with the same order of checks: a null property
		/// first, then the undo guard, then the designer call and the refresh.
		/// </summary>
		void ExtendPropertyEditorViewModelOnExtendPropertyDelete(object selectedObject, ExtendProperty extendProperty)
		{

			if (extendProperty == null)
			{
				return;
			}
			if (BeforeRedoProcessResult() == false)
			{
				return;
			}
			(_designControl.ViewModel as HMIDesignerViewModel).HMIExtendPropertyDelete(selectedObject, extendProperty);
			RefreshAnimationView(selectedObject);
		}

		/// <summary>
		/// Unlike add and delete, the change handler casts selectedObject to HMIElement, so a
		/// non-element selection reaches the designer as null.
		/// </summary>
		void ExtendPropertyEditorViewModelOnExtendPropertyChanged(object selectedObject, ExtendPropertyEventArgs eventArgs)
		{
			if (eventArgs == null)
			{
				return;
			}
			if (BeforeRedoProcessResult() == false)
			{
				return;
			}
			(_designControl.ViewModel as HMIDesignerViewModel).HMIExtendPropertyChange(selectedObject as HMIElement, eventArgs);
			RefreshAnimationView(selectedObject);
		}
		#endregion

		#region Animatioin
		/// <summary>
		/// Passes the event's OriginModelOldValue with the animation name to the designer's delete;
		/// neither animation handler refreshes the animation view.
		/// </summary>
		void AnimationViewModelOnDeleteAnimation(object selectedObject, AnimationEventArgs eventArgs)
		{
			if (eventArgs == null)
			{
				return;
			}
			if (BeforeRedoProcessResult() == false)
			{
				return;
			}
			HMIAnimation newValue = eventArgs.OriginModelOldValue;
			String propertyName = eventArgs.AnimationName;
			(this.DesignControl.ViewModel as HMIDesignerViewModel).HMIElementAnimationDelete(selectedObject as HMIElement, newValue, propertyName);
		}

		/// <summary>
		/// Passes the event's OriginModelNewValue with the animation name to the designer's add.
		/// </summary>
		void AnimationOnAddAnimation(object selectedObject, AnimationEventArgs eventArgs)
		{
			if (eventArgs == null)
			{
				return;
			}
			if (BeforeRedoProcessResult() == false)
			{
				return;
			}
			HMIAnimation newValue = eventArgs.OriginModelNewValue;
			String propertyName = eventArgs.AnimationName;
			(this.DesignControl.ViewModel as HMIDesignerViewModel).HMIElementAnimationAdd(selectedObject as HMIElement, newValue, propertyName);
		}

		#endregion

		/// <summary>
		/// Returns false when there is no design control, and also while the designer's
		/// ChangedState is Undoing; otherwise returns true so the caller forwards its change.
		/// </summary>
		private bool BeforeRedoProcessResult()
		{
			if (this.DesignControl == null)
			{
				return false;
			}
			// This query resets the state to None, so one editor event is dropped per undo: called
			// twice in a row during an undo it returns false, then true.
			if (this.DesignControl.ViewModel.ChangedState == State.Undoing)
			{
				this.DesignControl.ViewModel.ChangedState = State.None;
				return false;
			}
			return true;
		}
		#region 活动ToolBoxControl中绘制对象的函数
		/// <summary>
		/// Applies a toolbox pick. The active view decides the branch: the desktop designer gets a
		/// ToolEnum and the web designer gets an element name string; for any other view the pick
		/// is ignored.
		/// </summary>
		private void ToolBoxControlObjOnSelectedChanged(string item)
		{
			if (_ribbonMenuViewModel.ActiveView is HMIElementDesigner)
			{
				// Any string not listed below leaves None, so an unknown or mobile item clears the
				// drawing tool rather than keeping the previous one.
				ToolEnum drawingObjectState = ToolEnum.None;
				// Choosing any toolbox item turns default panning off and unselects the ribbon's
				// pan button.
				DesignDefaultMode.CanPan = false;
				_ribbonMenu.PanBtn.IsSelected = DesignDefaultMode.CanPan;
				switch (item)
				{
					case "BasicPointer":
						drawingObjectState = ToolEnum.BasicPointer;
						break;
					case "BasicLine":
						drawingObjectState = ToolEnum.BasicLine;
						break;
					case "BasicRect":
						drawingObjectState = ToolEnum.BasicRect;
						break;
					case "BasicRoundedRect":
						drawingObjectState = ToolEnum.BasicRoundedRect;
						break;
					case "BasicEllipse":
						drawingObjectState = ToolEnum.BasicEllipse;
						break;
					case "BasicFoldLine":
						drawingObjectState = ToolEnum.BasicFoldLine;
						break;
					case "BasicPolygon":
						drawingObjectState = ToolEnum.BasicPolygon;
						break;
					case "BasicArc":
						drawingObjectState = ToolEnum.BasicArc;
						break;
					case "BasicPie":
						drawingObjectState = ToolEnum.BasicPie;
						break;
					case "BasicPipe":
						drawingObjectState = ToolEnum.BasicPipe;
						break;
					case "BasicLabel":
						drawingObjectState = ToolEnum.BasicLabel;
						break;
					case "BasicArch":
						drawingObjectState = ToolEnum.BasicArch;
						break;
					case "BasicBezierCurve":
						drawingObjectState = ToolEnum.BasicBezierCurve;
						break;
					case "BasicClosedCurve":
						drawingObjectState = ToolEnum.BasicClosedCurve;
						break;
					case "WindowPointer":
						drawingObjectState = ToolEnum.WindowPointer;
						break;
					case "WindowButton":
						drawingObjectState = ToolEnum.WindowButton;
						break;
					case "WindowTextBox":
						drawingObjectState = ToolEnum.WindowTextBox;
						break;
					case "WindowLabel":
						drawingObjectState = ToolEnum.WindowLabel;
						break;
					case "WindowComboBox":
						drawingObjectState = ToolEnum.WindowComboBox;
						break;
					case "WindowCalendar":
						drawingObjectState = ToolEnum.WindowCalendar;
						break;
					case "WindowDatePicker":
						drawingObjectState = ToolEnum.WindowDatePicker;
						break;
					case "WindowDateTimePicker":
						drawingObjectState = ToolEnum.WindowDateTimePicker;
						break;
					case "WindowImage":
						drawingObjectState = ToolEnum.WindowImage;
						break;
					case "WindowMedia":
						drawingObjectState = ToolEnum.WindowMedia;
						break;
					case "WindowPasswordBox":
						drawingObjectState = ToolEnum.WindowPasswordBox;
						break;
					case "WindowCheckBox":
						drawingObjectState = ToolEnum.WindowCheckBox;
						break;
					case "WindowGifImage":
						drawingObjectState = ToolEnum.WindowGifImage;
						break;
					case "WindowDigital":
						drawingObjectState = ToolEnum.WindowDigital;
						break;
					case "WindowCurvedRuler":
						drawingObjectState = ToolEnum.WindowCurvedRuler;
						break;
					case "WindowTable":
						drawingObjectState = ToolEnum.WindowTable;
						break;
					case "WindowUniBarcode":
						drawingObjectState = ToolEnum.WindowUniBarcode;
						break;
					case "WindowQRCode":
						drawingObjectState = ToolEnum.WindowQRCode;
						break;
					case "WindowAppHost":
						drawingObjectState = ToolEnum.WindowAppHost;
						break;
					case "WindowFaceplate":
						drawingObjectState = ToolEnum.WindowFaceplate;
						break;
					case "WindowDiscreteIndicator":
						drawingObjectState = ToolEnum.WindowDiscreteIndicator;
						break;
					case "WindowAnalogIndicator":
						drawingObjectState = ToolEnum.WindowAnalogIndicator;
						break;
					case "ExtendPointer":
						drawingObjectState = ToolEnum.ExtendPointer;
						break;
					// Some item strings differ from their enum names, e.g. "ExtendRealTimeCurve2"
					// maps to ExtendRealTimeCurve, "ExtendQhReport" to ExtendReport and
					// "QuickSetONButton" to QuickSetON, so the toolbox must send exactly these
					// strings.
					case "ExtendRealTimeCurve2":
						drawingObjectState = ToolEnum.ExtendRealTimeCurve;
						break;
					case "ExtendHistoryCurve1":
						drawingObjectState = ToolEnum.ExtendHistoryCurve;
						break;
					case "ExtendTrendChart":
						drawingObjectState = ToolEnum.ExtendTrendChart;
						break;
					case "ExtendRtXyChart":
						drawingObjectState = ToolEnum.ExtendRtXyChart;
						break;
					case "ExtendCustomCurve":
						drawingObjectState = ToolEnum.ExtendCustomCurve;
						break;
					case "ExtendPieChart":
						drawingObjectState = ToolEnum.ExtendPieChart;
						break;
					case "ExtendRtPieChart3D":
						drawingObjectState = ToolEnum.ExtendRtPieChart3D;
						break;
					case "ExtendRtColumnChart":
						drawingObjectState = ToolEnum.ExtendRtColumnChart;
						break;
					case "ExtendHtColumnChart":
						drawingObjectState = ToolEnum.ExtendHtColumnChart;
						break;
					case "ExtendRecordBox":
						drawingObjectState = ToolEnum.ExtendRecordBox;
						break;
					case "ExtendAdvancedAlarmWindow":
						drawingObjectState = ToolEnum.ExtendAdvancedAlarmWindow;
						break;
					case "ExtendScrollAlarm":
						drawingObjectState = ToolEnum.ExtendScrollAlarm;
						break;
					case "ExtendQhReport":
						drawingObjectState = ToolEnum.ExtendReport;
						break;
					case "ExtendAdvancedRecipeBrowser":
						drawingObjectState = ToolEnum.ExtendAdvancedRecipeBrowser;
						break;
					case "ExtendLineGauge":
						drawingObjectState = ToolEnum.ExtendLineGauge;
						break;
					case "ExtendCircleGauge":
						drawingObjectState = ToolEnum.ExtendCircleGauge;
						break;
					case "ExtendWebBrowser":
						drawingObjectState = ToolEnum.ExtendWebBrowser;
						break;
					case "ExtendVideoBrowser":
						drawingObjectState = ToolEnum.ExtendVideoBrowser;
						break;
					case "ExtendRtspVideoBrowser":
						drawingObjectState = ToolEnum.ExtendRtspVideoBrowser;
						break;
					case "QuickMomentaryButton":
						drawingObjectState = ToolEnum.QuickMomentaryButton;
						break;
					case "QuickMaintainedButton":
						drawingObjectState = ToolEnum.QuickMaintainedButton;
						break;
					case "QuickSetONButton":
						drawingObjectState = ToolEnum.QuickSetON;
						break;
					case "QuickSetOFFButton":
						drawingObjectState = ToolEnum.QuickSetOFF;
						break;
					case "QuickPlusValueButton":
						drawingObjectState = ToolEnum.QuickPlusValue;
						break;
					case "QuickMinusValueButton":
						drawingObjectState = ToolEnum.QuickMinusValue;
						break;
					case "QuickPersistentButton":
						drawingObjectState = ToolEnum.QuickPersistentValue;
						break;
					default:
						break;
				}
				// The chosen tool is stored on DesignDefaultMode before the pointer case below is
				// handled.
				DesignDefaultMode.DesignerEnum = drawingObjectState;
				// For the basic pointer, panning on the design control itself is also switched
				// off, but only if it was on; DesignDefaultMode.CanPan is already false from
				// above.
				if (drawingObjectState == ToolEnum.BasicPointer)
				{
					if (_designControl.CanPan)
					{
						DesignDefaultMode.CanPan = false;
						_designControl.CanPan = false;
						_ribbonMenu.PanBtn.IsSelected = false;
					}
				}
			}
			else if (_ribbonMenuViewModel.ActiveView is WEBHMIDesignControl)
			{
				if (_webHMIDesignControl == null) return;
				// element stays empty for any item not listed here, such as "WindowCalendar" or
				// "QuickMomentaryButton", and that empty string is still sent to SelectControl.
				string element = string.Empty;
				switch (item)
				{
					// All four pointer items, desktop and mobile, map to the one web "Pointer"
					// element.
					case "BasicPointer":
					case "WindowPointer":
					case "ExtendPointer":
					case "MobilePointer":
						element = "Pointer";
						break;
					case "BasicLine":
						element = "Line";
						break;
					case "BasicRect":
						element = "Rectangle";
						break;
					case "BasicRoundedRect":
						element = "RoundRectangle";
						break;
					case "BasicEllipse":
						element = "Ellipse";
						break;
					case "BasicFoldLine":
						element = "PolyLine";
						break;
					case "BasicPolygon":
						element = "Polygon";
						break;
					case "BasicBezierCurve":
						element = "BezierCurve";
						break;
					case "BasicClosedCurve":
						element = "ClosedCurve";
						break;
					case "BasicArc":
						element = "Arc";
						break;
					case "BasicArch":
						element = "Arch";
						break;
					case "BasicPie":
						element = "Pie";
						break;
					case "BasicPipe":
						element = "Pipe";
						break;
					case "BasicLabel":
						element = "Text";
						break;
					case "WindowButton":
						element = "Button";
						break;
					case "WindowLabel":
						element = "Label";
						break;
					case "WindowTextBox":
						element = "TextBox";
						break;
					case "WindowCheckBox":
						element = "CheckBox";
						break;
					case "WindowComboBox":
						element = "ComboBox";
						break;
					case "WindowDateTimePicker":
						element = "DateTimePicker";
						break;
					case "WindowDatePicker":
						element = "DatePicker";
						break;
					case "WindowDigital":
						element = "NixieTube";
						break;
					case "WindowPasswordBox":
						element = "Password";
						break;
					case "WindowImage":
						element = "Image";
						break;
					case "ExtendRtXyChart":
						element = "XYChart";
						break;
					case "ExtendCustomCurve":
						element = "CustomChart";
						break;
					case "ExtendTrendChart":
						element = "TrendChart";
						break;
					case "ExtendPieChart":
						element = "PieChart";
						break;
					case "ExtendAdvancedAlarmWindow":
						element = "AlarmWindow";
						break;
					case "ExtendQhReport":
						element = "Report";
						break;
					case "ExtendRtColumnChart":
						element = "ColumnChart";
						break;
					case "ExtendCircleGauge":
						element = "CircularGauge";
						break;
					case "ExtendWebBrowser":
						element = "Iframe";
						break;
					case "MobileCheckBox":
						element = "MobileCheckBox";
						break;
					case "MobileComboBox":
						element = "MobileComboBox";
						break;
					case "MobileDatePicker":
						element = "MobileDatePicker";
						break;
					case "MobileDateTimePicker":
						element = "MobileDateTimePicker";
						break;
				}
				// Any exception thrown while the web designer selects the control is caught and
				// discarded, so a failed pick leaves this handler without effect.
				try
				{
					_webHMIDesignControl.ViewModel.CommandProxy.SelectControl(element);
				}
				catch
				{ }
			}
		}
		#endregion

		/// <summary>
		/// A selection change in the designer is handled the same way as a board mode change.
		/// </summary>
		private void ViewModel_SelectChangedEvent()
		{
			BoardOnModeChangedEvent();
		}

		#region 节点名与Tab名字节变化响应函数
		/// <summary>
		/// 节点名改变事件的响应函数
		/// </summary>
		/// <param name="oldNodePath">节点旧名</param>
		/// <param name="newNodePath">节点的新名</param>
		void ViewModel_NodeNameChangedEvent(string oldNodePath, string newNodePath)
		{
			// Nothing happens when the old and new paths are equal under ordinal, case-sensitive
			// comparison.
			if (string.Equals(oldNodePath, newNodePath) == false)
			{
				SolutionExplorerViewModel solutionexplorerVM = _solutionExplorerView.DataContext as SolutionExplorerViewModel;
				if (solutionexplorerVM != null)
				{
					// Each root model's direct children are scanned for web window group nodes,
					// and the old path is resolved downwards from each one found.
					foreach (var node in solutionexplorerVM.Models)
					{
						//在解决方案资源管理器视图中找出web画面组节点
						foreach (var childNode in node.Children)
						{
							if (childNode is WebWindowGroupNode)
							{
								var bWinGroupNode = childNode;
								string[] nodeNameArray = oldNodePath.Split('\\');
								// Segment 0 is skipped, so matching starts under the group.
								// Example: "Web\Area\Screen1" splits into three segments; i=1
								// looks for a child captioned "Area" and descends if it is a
								// group, then i=2 finds "Screen1" among Area's children.
								for (int i = 1; i < nodeNameArray.Length; i++)
								{
									ITreeNode matchedNode = null;
									if (bWinGroupNode.Children != null)
									{
										// Children are matched by Caption only, and the first
										// child with that caption wins.
										matchedNode = bWinGroupNode.Children.ToList().Find(o => (o.Caption == nodeNameArray[i]));
										if (matchedNode != null)
										{
											if (matchedNode is WebWindowGroupNode)
											{
												// Only group matches move the search down; a
												// non-group match leaves the search at the same
												// group for later segments.
												bWinGroupNode = matchedNode;
											}
											else
											{
												var webWindowNode = matchedNode as WebWindowNode;

												// NodePath is set on any non-group match, before the
												// code knows whether it is a web window node or
												// whether the saves below succeed.
												matchedNode.NodePath = newNodePath;
												if (webWindowNode != null)
												{
													// This builds the Name of the screen's open tab.
													// Backslashes and dots become underscores, then
													// every character that is not CJK, a digit, an ASCII
													// letter or an underscore is stripped. For example,
													// "Web\Line-1.a" becomes "Web_Line-1_a" and then
													// "Web_Line1_a". The new path gets the same
													// conversion below so that the tab can be found
													// again on a later rename.
													string oldName = oldNodePath.Replace('\\', '_').Replace('.', '_');
													oldName = Regex.Replace(oldName, @"[^\u4e00-\u9fa5\da-zA-Z_]", string.Empty);
													string[] nodePathArray = oldNodePath.Split('\\');
													// The last segment of each path is the screen's
													// folder name, e.g. "Screen1" for
													// "Web\Area\Screen1".
													var folderName = nodePathArray[nodePathArray.Length - 1];
													string[] npNewArray = newNodePath.Split('\\');
													var newFolderName = npNewArray[npNewArray.Length - 1];

													webWindowNode.SetCaption(newFolderName);

													var bWinGroupNode1 = webWindowNode.Parent as WebWindowGroupNode;
													// Both folder paths sit under the parent group's
													// WebAppletNdoePath, so the rename stays inside the
													// same parent folder.
													string oldFolderPath = Path.Combine(bWinGroupNode1.WebAppletNdoePath, folderName);
													string newFolderPath = Path.Combine(bWinGroupNode1.WebAppletNdoePath, newFolderName);

													// The web applet is renamed only if the applet save
													// returns true, because && short-circuits; tabs are
													// renamed only when both saves return true.
													if (webWindowNode.SaveReNameNodesToApplet(oldNodePath, newNodePath) && webWindowNode.SaveReNameNodesToWebApplet(oldFolderPath, newFolderPath))
													{
														// Open tabs are docking children whose Name is the
														// converted old path; only the first match gets the
														// new Name and the new folder name as its header.
														List<ContentControl> results = _dockingManager.Children.Cast<ContentControl>().Where(element => element.Name == oldName).ToList();
														if (results.Any())
														{
															string newName = newNodePath.Replace('\\', '_').Replace('.', '_');
															newName = Regex.Replace(newName, @"[^\u4e00-\u9fa5\da-zA-Z_]", string.Empty); ;
															results[0].Name = newName;
															Delta.Windows.Tools.Controls.DockingManager.SetHeader(results[0], newFolderName);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region StartPage的文件打开事件的响应函数
		/// <summary>
		/// Dispatches start-page project requests. Opening an existing project passes false and
		/// opening a newly created one passes true to CloseOldAndOpenNew, both with the project
		/// description.
		/// </summary>
		private void ProjectRecordeListOnOperateProjectEvent(object sender, OperateProjectEventArgs e)
		{
			// The project manager instance is only read by the two delete cases, to check which
			// project is open.
			ProjectManager objPM = ProjectManager.CreateInstance();
			switch (e.Operate)
			{
				case Operate.OpenProject:
					CloseOldAndOpenNew(e.ProjectPath, false, e.ProjectDescription);
					break;
				case Operate.OpenCreateProject:
					CloseOldAndOpenNew(e.ProjectPath, true, e.ProjectDescription);
					break;
				case Operate.DeleteLatestProject:
					// Removing a recent entry closes the project only when it is the one open now,
					// compared by exact ordinal path; Yes is passed here and No for the remove-all
					// case.
					if (objPM.CurrentProject != null && string.CompareOrdinal(e.ProjectPath, objPM.ProjectPath) == 0)
					{
						CloseProjectProcess(MessageBoxResult.Yes);
					}
					break;
				case Operate.DeleteAllLatestProject:
					if (objPM.CurrentProject != null && string.CompareOrdinal(e.ProjectPath, objPM.ProjectPath) == 0)
					{
						CloseProjectProcess(MessageBoxResult.No);
					}
					break;
				case Operate.OpenStartProject:
					// Starting a project hands its path to StartSCADAServer without closing or
					// checking the open project.
					StartSCADAServer(e.ProjectPath);
					break;

			}
		}
		#endregion
	}
}
