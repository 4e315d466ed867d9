/*
 * Imports recipe data from Excel into recipe view models or recipe models, and exports recipes to
 * Excel. In each sheet, every row is one recipe element. Columns 0, 1, 2 and 5 hold the element's
 * name, type, variable path and description, and each column from index 6 on is one recipe item
 * named by its header. The merge path runs MergeRecipeViewModeFromDataTable, then
 * AddNewRecipeDataFromDataRow or ModifyNewRecipeDataFromDataRow per row, then UpdateRecipeItem and
 * RefreshRecipeItem. These steps share the recipe view model's name-keyed ChildItemViewModels,
 * which holds both elements and items. GetAllDataCount checks the total against
 * MaxRecipeDataCount, and the bulk import and export run on a background delegate that reaches the
 * UI through the dispatcher.
 */
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Recipe.View;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.Common.Project;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Recipe;
using SCADA.RTDB.Model.Variable;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Threading;


namespace LantaDex.RTDB.Config.Recipe.ViewModel
{
	/// <summary>
	/// 配方帮助类
	/// </summary>
	public class RecipeHelper
	{
		/// <summary>
		/// 忙碌提示框
		/// </summary>
		private BusyIndicator busyIndicator;

		/// <summary>
		/// 获取实例
		/// </summary>
		/// <returns></returns>
		public static RecipeHelper GetInstance()
		{
			// Each call returns a new helper with its own busy indicator, so callers share no
			// state through it.
			return new RecipeHelper();
		}

        /// <summary>
        /// Upper bound for the sum over all recipes of elements times items; for example, a recipe
        /// with 100 elements and 50 items counts as 5000.
        /// </summary>
        public readonly int MaxRecipeDataCount= 1000000;

		/// <summary>
		/// 构造函数
		/// </summary>
		public RecipeHelper()
		{
			this.busyIndicator = new BusyIndicator();
		}

		/// <summary>
		/// 获取所有配方的数据量
		/// </summary>
		/// <returns>所有配方的数据量</returns>
		public int GetAllDataCount()
		{
			RecipeApplet recipeApplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Recipe"] as RecipeApplet;
			string recipeName = string.Empty;
			SCADA.RTDB.Model.Recipe.Recipe recipe = null;
			// The case-insensitive dictionary makes Add throw if two recipes' names differ only in
			// letter case.
			Dictionary<string, string> dic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		    int retCount = 0;

			foreach (SCADA.RTDB.Model.Recipe.Recipe rp in recipeApplet.RootGroup.ChildRecipes)
			{
				dic.Add(rp.Name, rp.Name);
			}

			foreach (var re in dic)
			{
				recipe = recipeApplet.RootGroup.ChildRecipes[re.Key];

				// When a recipe already has a view model, its element and item lists are counted
				// in place of the model's lists.
				RecipeViewModel recipeVM = RecipeViewModel.GetInstanceOrDefault(recipe);
				if (recipeVM == null)
				{
				    // An empty side counts as zero, so 3 elements with 0 items add 0, while 3
				    // elements with 4 items add 12.
				    retCount += recipe.ChildRecipeElements.Count == 0
				               || recipe.ChildRecipeItems.Count == 0
				        ? 0
				        : recipe.ChildRecipeItems.Count*recipe.ChildRecipeElements.Count;
				}
				else
				{
				    retCount += recipeVM.RecipeElements.Count == 0
				                || recipeVM.RecipeItems.Count == 0
				        ? 0
				        : recipeVM.RecipeElements.Count*recipeVM.RecipeItems.Count;
				}
			}
		    return retCount;
		}

		/// <summary>
		/// 从表格中合并配方视图模型
		/// </summary>
		/// <param name="recipeVM">配方</param>
		/// <param name="dt">表格</param>
		/// <param name="errorList">错误集合</param>
		public void MergeRecipeViewModeFromDataTable(RecipeViewModel recipeVM, DataTable dt, List<string> errorList)
		{
			// Once set, this flag stops the placeholder-element check from running again for the
			// rest of the rows.
			bool deleted = false;

			foreach (DataRow dr in dt.Rows)
			{

				// 更改配方元素
				if (!deleted)
				{
					// 如果配方元素数大于1 并且 有一个配方元素为“空”
					if (recipeVM.RecipeElements.Count > 1)
					{
						// The placeholder element is removed only when at least one other element
						// exists. The flag is set even if no placeholder is found, so the check
						// runs only until the first row where more than one element exists.
						var res = recipeVM.RecipeElements.Where(p => p.Name == RecipeView.TempRecipeElementName).ToList();
						if (recipeVM.RecipeElements.Count > 1 && res.Count > 0)
						{
							// 去除临时配方元素
							recipeVM.RecipeElements.Remove(res[0]);
							recipeVM.RecipeElements.Flush();
						}
						deleted = true;
					}
				}

				// 导入配方元素和配方中字段的时候，字段数量是否达到上限
				if (!recipeVM.ChildItemViewModels.ContainsKey(dr[0].ToString().Trim()))
				{
				    // A new name is added only while the total is below the cap, and every new row
				    // rescans all recipes to get that total. A name that matches an existing item
				    // column also lands in ChildItemViewModels and goes to the modify branch.
				    if (GetAllDataCount() < MaxRecipeDataCount)
				    {
				        AddNewRecipeDataFromDataRow(recipeVM, dt, dr, errorList);
				    }
				}
				else
				{
					ModifyNewRecipeDataFromDataRow(recipeVM, dt, dr, errorList);
				}
			}
		}
		/// <summary>
		/// 若名字不存在，则新建配方成分
		/// </summary> 
		/// <param name="recipeVM">配方视配模型对象</param>
		/// <param name="dt">数据集</param> 
		/// <param name="dr">行集</param>
		/// <param name="errorList">错误列表</param>
		public void AddNewRecipeDataFromDataRow(RecipeViewModel recipeVM, DataTable dt, DataRow dr, List<string> errorList)
		{

			// 检查配方元素信息
			SCADA.RTDB.Model.Recipe.RecipeElement tr = recipeVM.Model.CheckRecipeElementInfo(dt, dr, errorList);
			// CheckRecipeElementInfo validates the row and reports problems into errorList; a null
			// result skips the row entirely.
			if (tr == null)
			{
				return;
			}

			// 创建一个新的配方元素
			string recipeElementName = tr.Name;
			SCADA.RTDB.Model.Recipe.RecipeElement recipeElement = new SCADA.RTDB.Model.Recipe.RecipeElement(recipeElementName);
			// The new element view model is bound to recipeVM, but it is added to the lists only
			// further down.
			RecipeElementViewModel newRecipeElementVM = new RecipeElementViewModel(recipeElement, recipeVM);

			//更改元素类型
			newRecipeElementVM.SetVariableType(tr.RecipeElementType);

			//容器类型
			VariableViewModel varVM = VariableGroupViewModel.FindVariableViewModel(dr[2].ToString().Trim(), VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup, false));

			//如果新增的变量为空或与配方元素中的变量重复
			if ( varVM == null || 
				recipeVM.RecipeElements.Where(p => varVM.Variable.AbsolutePath.Equals(p.VariablePath, StringComparison.OrdinalIgnoreCase)).Count() > 0)
			{
				// If the variable is not found or is already bound to another element, the element
				// is still created but left with no variable.
				newRecipeElementVM.VariablePath = string.Empty;
			}
			else
			{
				newRecipeElementVM.Variable = varVM.Variable;
				newRecipeElementVM.VariablePath = dr[2].ToString().Trim();
			}

			// Only analog variables take the imported minimum and maximum; other types keep their
			// defaults.
			if (newRecipeElementVM.VariableType == "AnalogVariable")
			{
				newRecipeElementVM.MinValue = tr.MinValue;
				newRecipeElementVM.MaxValue = tr.MaxValue;
			}

			
            //修改备注
            newRecipeElementVM.Description = dr[5].ToString().Trim();
            //对新创建的配方元素模型进行相关处理
            recipeVM.RecipeElements.Add(newRecipeElementVM);
			//对字典进行操作
			//添加字典中的配方元素视配模型
			if (!recipeVM.ChildItemViewModels.ContainsKey(newRecipeElementVM.Name))
			{
				// Registering the name makes later rows with the same element name go through
				// ModifyNewRecipeDataFromDataRow.
				recipeVM.ChildItemViewModels.Add(newRecipeElementVM.Name, newRecipeElementVM);
			}
			 
			// Fills this element's value in every item column of the row and pads the remaining
			// items.
			UpdateRecipeItem(recipeVM, newRecipeElementVM, dt, dr);
		}


		/// <summary>
		/// 若名字已存在，则修改
		/// 字段中的FilterList以列序号的排序为准
		/// </summary>	
		/// <param name="recipeVM">配方视配模型对象</param>
		/// <param name="dt">数据集</param>
		/// <param name="dr">行集</param>
		/// <param name="errorList">错误列表</param>
		public void ModifyNewRecipeDataFromDataRow(RecipeViewModel recipeVM, DataTable dt, DataRow dr, List<string> errorList)
		{
			//通过dr参数获本配方的有效性配方元素名
			string empRecipeElementName = dr[0].ToString().Trim();

			// The row is validated before any change, and a failed check leaves the existing
			// element untouched.
			RecipeElement rep = recipeVM.Model.CheckRecipeElementInfo(dt, dr, errorList);

			if (rep == null)
			{
				return;
			}

			// The name may belong to an item instead of an element, and in that case the row is
			// ignored.
			RecipeElementViewModel recipeElementVM = null;
			if (recipeVM.ChildItemViewModels.ContainsKey(empRecipeElementName) && recipeVM.ChildItemViewModels[empRecipeElementName] is RecipeElementViewModel)
			{
				recipeElementVM = recipeVM.ChildItemViewModels[empRecipeElementName] as RecipeElementViewModel;
			}

			if (recipeElementVM == null)
			{
				return;
			}
			//更新配方元素中对应字段的内存
			//修改变量
			//更改元素类型

			recipeElementVM.SetVariableType(dr[1].ToString().Trim());

			VariableViewModel varVM;
			// The variable path in column 2 is looked up in the project's variable tree.
			varVM = VariableGroupViewModel.FindVariableViewModel(dr[2].ToString().Trim(), VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup, false));

			// The element itself is excluded, so re-importing its own current variable path is not
			// treated as a conflict.
			bool isContains = varVM != null && recipeVM.RecipeElements.Where(p => (p != recipeElementVM) && varVM.Variable.AbsolutePath.Equals(p.VariablePath, StringComparison.OrdinalIgnoreCase)).Count() > 0;

			if (isContains)
			{
				// The error names the element and the variable already in use, and it is followed
				// by clearing the path below.
				errorList.Add(string.Format(Resource.RecipeElementError, empRecipeElementName, Environment.NewLine, string.Format(Resource.VariableIsUsed, rep.Variable.AbsolutePath)));
			}

			if (varVM == null || isContains)
			{
				recipeElementVM.VariablePath = string.Empty;
			}
			else
			{
				recipeElementVM.Variable = varVM.Variable;
				recipeElementVM.VariablePath = dr[2].ToString().Trim();
			}

			// Raising the maximum first keeps min not above max between the two assignments. For
			// example, with an old range of 0..10 and a new range of 20..30, max becomes 30 before
			// min becomes 20.
			if (recipeElementVM.MaxValue < rep.MinValue )
			{
				recipeElementVM.MaxValue = rep.MaxValue;
			}

			recipeElementVM.MinValue = rep.MinValue;
			recipeElementVM.MaxValue = rep.MaxValue;

			//修改备注
			recipeElementVM.Description = dr[5].ToString().Trim();
			// Updates the row's item values the same way as for a new element.
			UpdateRecipeItem(recipeVM, recipeElementVM, dt, dr);
		}

		/// <summary>
		/// 更改对应的配方成分
		/// </summary>
		public void UpdateRecipeItem(RecipeViewModel recipeVM, RecipeElementViewModel recipeElementVM, DataTable dt, DataRow dr)
		{
			//如果配方中没有此配方成分，则将从第七列开始的配方成分字段添加至配方中去
			//如果配方中有配方成分，则替换相应配方里面的值
			RecipeItemViewModel recipeItemVM;
			// Each column from index 6 on is a recipe item named by its header, and headers that
			// are not valid identifiers are skipped.
			for (int i = 6; i < dt.Columns.Count; ++i)
			{
				//如果配方成分的字段名称不合法
				if (!NameValidationHelper.IsValidIdentifierName(dt.Columns[i].ColumnName))
				{
					//重新开始执行
					continue;
				}

				//配方配方名称
				string recipeItemName = dt.Columns[i].ColumnName;
				if (!recipeVM.ChildItemViewModels.ContainsKey(recipeItemName))
				{
				    // Past the cap, this return leaves the whole method, so the remaining columns
				    // and the RefreshRecipeItem padding are skipped for this row.
				    if (GetAllDataCount() > MaxRecipeDataCount)
				    {
				        return;
				    }
				    //创建新的配方成分模型
					SCADA.RTDB.Model.Recipe.RecipeItem recipeItem = new SCADA.RTDB.Model.Recipe.RecipeItem(recipeItemName);
					// The new item is added to both the item list and the name dictionary so later
					// rows reuse it.
					recipeItemVM = new RecipeItemViewModel(recipeItem, recipeVM);
					//对配方成分进行相应操作
					recipeVM.RecipeItems.Add(recipeItemVM);
					//添加字典中的配方成分视配模型
					if (!recipeVM.ChildItemViewModels.ContainsKey(recipeItemVM.Name))
					{
						recipeVM.ChildItemViewModels.Add(recipeItemVM.Name, recipeItemVM);
					}
				}
				else
				{
					//得到相应的视配模型
					recipeItemVM = recipeVM.ChildItemViewModels[recipeItemName] as RecipeItemViewModel;
				}
				// A name that maps to an element instead of an item gives null here, and that
				// column is skipped.
				if (recipeItemVM == null)
				{
					continue;
				}

				// Values are keyed by the row's element name and are converted through the
				// element's type; a value already present is overwritten.
				if (!recipeItemVM.RecipeValues.ContainsKey(dr[0].ToString().Trim()))
				{
					recipeItemVM.RecipeValues.Add(dr[0].ToString().Trim(), RecipeViewModel.GetRecipeValueByRecipeElement(recipeElementVM, dr[i]));
				}
				else
				{
					recipeItemVM.RecipeValues[dr[0].ToString().Trim()] = RecipeViewModel.GetRecipeValueByRecipeElement(recipeElementVM, dr[i]);
				}
			}

			#region
			//如果配方配方序号导入列的长度小于列的总长度，则对不够的部分进行空节点补齐
			RefreshRecipeItem(recipeVM, recipeElementVM);
			#endregion
		}

		/// <summary>
		/// 刷新配方中的配方成分列表
		/// </summary>
		/// <param name="recipeVM"></param>
		public void RefreshRecipeItem(RecipeViewModel recipeVM, RecipeElementViewModel recipeElementVM)
		{
			//遍历列
			foreach (RecipeItemViewModel recipeItem in recipeVM.RecipeItems)
			{
				//如果字段不存在，则添加
				if (!recipeItem.RecipeValues.ContainsKey(recipeElementVM.Name))
				{
					// Items that the sheet gave no value for get an empty entry, and every entry
					// is then re-converted through the element's type.
					recipeItem.RecipeValues.Add(recipeElementVM.Name, string.Empty);
				}
				//将配方中的配方成分数值补齐
				recipeItem.RecipeValues[recipeElementVM.Name] = RecipeViewModel.GetRecipeValueByRecipeElement(recipeElementVM, recipeItem.RecipeValues[recipeElementVM.Name]);
			}
		}

		/// <summary>
		/// 配方重建字典中的信息
		/// 如删除配方元素后对应的字典中的此配方元素的信息也被删除
		/// </summary>
		/// <param name="recipeVM"></param>
		public void RebuildRecipeChildItemDictionary(RecipeViewModel recipeVM)
		{
			// Elements are entered first and items second, so the dictionary again matches the
			// current lists after deletions.
			recipeVM.ChildItemViewModels.Clear();
			foreach (RecipeElementViewModel recipeElementVM in recipeVM.RecipeElements)
			{
				recipeVM.ChildItemViewModels.Add(recipeElementVM.Name, recipeElementVM);
			}
			foreach (RecipeItemViewModel recipeItemVM in recipeVM.RecipeItems)
			{
				recipeVM.ChildItemViewModels.Add(recipeItemVM.Name, recipeItemVM);
			}
		}

		/// <summary>
		/// 刷新配方值到配方成分上
		/// </summary>
		public void RefreshRecipeValuesToRecipeItem(RecipeViewModel recipeVM, RecipeItemViewModel recipeItemVM)
		{
			// The model's values are rebuilt in element order, skipping the placeholder element;
			// an element with no view-model value is converted from null.
			recipeItemVM.Model.RecipeValues.Clear();
			foreach (RecipeElementViewModel recipeElement in recipeVM.RecipeElements)
			{
				if (recipeElement.Name == RecipeView.TempRecipeElementName)
				{
					continue;
				}
				recipeItemVM.Model.RecipeValues.Add(recipeElement.Name, RecipeViewModel.GetRecipeValueByRecipeElement(recipeElement, recipeItemVM.RecipeValues.ContainsKey(recipeElement.Name) ? recipeItemVM.RecipeValues[recipeElement.Name] : null));
			} 
		}

		/// <summary>
		/// 从Excel中导入数据
		/// </summary>
		/// <param name="recipeViewModel">配方视配模型对象</param>
		/// <param name="filePath">导入的文件位置</param>
		/// <param name="dispatcher">分发处理器</param>
		/// <returns>返回配方成分条数</returns>
		public int ImportFromExcel(RecipeViewModel recipeViewModel, string filePath, Dispatcher dispatcher)
		{
			List<string> errorList = new List<string>();
			// A missing or empty path returns 0 without touching the recipe.
			if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
			{
				return 0;
			}

			DataTable dt = ImportExportExcelNew.ImportDataTableFromLargeSizeExcel(filePath);
			// Fewer than six columns cannot hold the fixed element columns 0 to 5.
			if (dt.Columns.Count < 6)
			{
				throw new Exception(Resource.ExcelNotTheSameAsRecipeContent);
			}
			//导入的数据
			recipeViewModel.Compare(dt);
			try
			{
				//转换为配方元素和配方成分数据集
                dispatcher.Invoke(() => { recipeViewModel.ConvertToRecipe(dt, errorList); }, DispatcherPriority.Send);
			    // Exceeding the cap only adds a message here, and the imported data is kept.
			    if (GetAllDataCount() > MaxRecipeDataCount)
			    {
			         errorList.Add(Resource.RecipeExceedMaxDataCount);
			    }

                if (errorList.Count > 0)
				{
					// At most the first 10 errors are shown, with "..." appended when more exist.
					bool isAdd = errorList.Count > 10;
					errorList = errorList.GetRange(0, isAdd ? (10) : errorList.Count());
					Application.Current.Dispatcher.Invoke((Action)delegate
					{
						DIAViewMessageBoxHelper.ShowErrorMessageBox(string.Join(Environment.NewLine + Environment.NewLine, errorList) + (isAdd ? "..." : ""), Application.Current.MainWindow);
					});
				}
			}
			catch (Exception)
			{
				throw;
            
			}
			// The result is the number of recipe items, meaning value columns, after the import.
			return recipeViewModel.RecipeItems.Count;
		}

		/// <summary>
		/// 导出数据到Excel
		/// </summary>
		/// <param name="recipeViewModel">配方视配模型</param>
		/// <param name="filepath">导出的文件位置</param>
		public void ExportToExcel(RecipeViewModel recipeViewModel, string filepath)
		{
			DataTable dt = recipeViewModel.ConvertToDataTable();
			// The sheet takes the recipe's name, matching the sheet-name lookup used by the bulk
			// import.
			dt.TableName = recipeViewModel.Model.Name;
			ImportExportExcelNew.ExportLargeDataToExcel(filepath, dt);
		}

		/// <summary>
		/// 从Excel中导入数据集
		/// </summary>
		/// <param name="dispatcher">分发处理器</param>
		public void ImportDataSetFromExcel(Dispatcher dispatcher)
		{
           // 导入Excel文件
			string filePath = string.Empty;
			Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog()
			{
				Filter = Resource.XlsxExcelInfo,
				Title = Resource.Import
			};
			if (dialog.ShowDialog() == true)
			{
				filePath = dialog.FileName;
				// The log line marks the start of a bulk import once a file has been picked.
				Logger.Trace("### Recipe Import from Excel Start ###");
              // 判断Excel文件是否被其他程序占用
                if (ImportExportExcel.IsUsed(filePath))
				{
					// A file held by another program is reported and not imported.
					MessageBox.Show(Application.Current.MainWindow, string.Format(Resource.FileOccupiedCannotImport, dialog.FileName));
				}
				else
				{

					// The delegate runs on a background thread, and every UI action inside it goes
					// through the dispatcher.
					Action act = delegate
					{
						// 配方视配模型
						RecipeViewModel recipeViewModel = new RecipeViewModel(null);
						// 导入Excel数据集
						DataSet ds = ImportExportExcelNew.ImportDataSetFromLargeSizeExcel(filePath);
						RecipeApplet recipeApplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Recipe"] as RecipeApplet;
						string recipeName = string.Empty;
						SCADA.RTDB.Model.Recipe.Recipe recipe = null;
						Dictionary<string, string> dic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						List<string> allErrorList = new List<string>();

						#region 验证格式的合法性
						// Every sheet is validated before anything changes; the first failing
						// sheet shows its error, and the return aborts the whole import.
						foreach (DataTable dt in ds.Tables)
						{
							try
							{
								recipeViewModel.Compare(dt);
							}
							catch (Exception ex)
							{
								dispatcher.Invoke((Action)delegate
								{
									DIAViewMessageBoxHelper.ShowErrorMessageBox((dt?.TableName ?? string.Empty) + ":" + ex.Message, Application.Current.MainWindow);
								});
								return;
							}
						}
						#endregion


						// The dictionary keeps the existing recipe order, and new sheet names are
						// appended below, so the final order is the existing recipes followed by
						// new ones in sheet order.
						foreach (SCADA.RTDB.Model.Recipe.Recipe rp in recipeApplet.RootGroup.ChildRecipes)
						{
							dic.Add(rp.Name, rp.Name);
						}
						foreach (DataTable dt in ds.Tables)
						{
							List<string> errorList = new List<string>();

							recipeName = dt.TableName;

							// A sheet matches a recipe by name, ignoring letter case.
							recipe = recipeApplet.RootGroup.ChildRecipes.Find(p => string.Compare(p.Name, recipeName, true) == 0);
							if (recipe == null)
							{
								// A new recipe is filled straight from the sheet at model level
								// and appended.
								recipe = new SCADA.RTDB.Model.Recipe.Recipe(recipeName);
								recipe.UpdateRecipeFromDataTable(dt, errorList);
								recipeApplet.RootGroup.ChildRecipes.Add(recipe);
							}
							else
							{
								// If the recipe has an open view model, the sheet is merged
								// through it on the UI thread, the view is refreshed and the
								// recipe is saved. Otherwise only the model is updated.
								RecipeViewModel rvm = RecipeViewModel.GetInstanceOrDefault(recipe);
								if (rvm == null)
								{
									recipe.UpdateRecipeFromDataTable(dt, errorList);
								}
								else
								{
									dispatcher.Invoke((Action)delegate
									{
										rvm.ConvertToRecipe(dt, errorList);
										RecipeView.UpdateViewData(rvm);
										rvm.Save(false);
									});
								}

							}

							if (!dic.ContainsKey(recipeName))
							{
								dic.Add(recipeName, recipeName);
							}


							// Each error is prefixed with its recipe name so messages from
							// different sheets can be told apart.
							errorList.ForEach(p =>
							{
								allErrorList.Add("[" + recipeName + "]" + p);
							});
						}
						// 按记录的配方名重新整理配方列表
						List<SCADA.RTDB.Model.Recipe.Recipe> recipes = new List<SCADA.RTDB.Model.Recipe.Recipe>();
						// The ordered list is rebuilt from the recorded names, and names with no
						// matching recipe are dropped.
						foreach (var sst in dic)
						{
							recipe = recipeApplet.RootGroup.ChildRecipes.Find(w => string.Compare(w.Name, sst.Key, true) == 0);
							if (recipe != null)
							{
								recipes.Add(recipe);
							}
						}

					    // The cap is checked once after all sheets are merged, and this only adds
					    // a warning.
					    if (GetAllDataCount() > MaxRecipeDataCount)
					    {
					        allErrorList.Add(Resource.RecipeExceedMaxDataCount);
					    }

                        if (allErrorList.Count > 0)
						{
							bool isAdd = allErrorList.Count > 10;
							allErrorList = allErrorList.GetRange(0, isAdd ? (10) : allErrorList.Count);

							dispatcher.Invoke((Action)delegate
							{
								DIAViewMessageBoxHelper.ShowErrorMessageBox(string.Join(Environment.NewLine + Environment.NewLine, allErrorList) + (isAdd ? "..." : ""), Application.Current.MainWindow);
							});

						}

						// Clearing and re-adding applies the order from the dictionary before
						// saving.
						recipeApplet.RootGroup.ChildRecipes.Clear();
						recipes.ForEach(p =>
						{
							recipeApplet.RootGroup.ChildRecipes.Add(p);
						});

						// 保存配方应用设置信息
						recipeApplet.OnSave();
					};
					// The completion callback closes the busy indicator first. EndInvoke then
					// rethrows any exception from the import, which is shown in a message box.
					act.BeginInvoke((p) =>
					{
						dispatcher.Invoke(new Action(() =>
						{
							this.busyIndicator.CloseBusyIndicator();
						}), DispatcherPriority.Send);
						try
						{
							act.EndInvoke(p);
						}
						catch (Exception ex)
						{
							dispatcher.Invoke((Action)delegate
							{
								DIAViewMessageBoxHelper.ShowErrorMessageBox(ex.Message, Application.Current.MainWindow);
							});
						}
					}, "ExcuteImportFromExcel");

					// The indicator is opened after the work is queued, and it is closed by the
					// callback above.
					this.busyIndicator.OpenBusyIndicator(true, Resource.ImportRecipe, AnimationTypes.StyleThree);
				}
			}
		}

		/// <summary>
		///  导出数据集到Excel
		/// </summary>
		/// <param name="dispatcher"></param>
		public void ExportExcelFromDataSet(Dispatcher dispatcher)
		{
			// This call and EndForSaveLanguage bracket the save dialog.
			MessageBoxManager.BeginForSaveLanguage();
			Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog()
			{
				Filter = Resource.XlsxExcelInfo,
				Title = Resource.Export
			};
			string filePath = string.Empty;
			if (dialog.ShowDialog() == true)
			{
				filePath = dialog.FileName;
				Action act = delegate
				{
					// Every recipe in the root group becomes one table, and each table becomes one
					// sheet.
					RecipeApplet recipeApplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Recipe"] as RecipeApplet;
					System.Data.DataSet sheets = new System.Data.DataSet();
					foreach (SCADA.RTDB.Model.Recipe.Recipe recipe in recipeApplet.RootGroup.ChildRecipes)
					{

						DataTable dt = recipe.SaveToDataTable();
						if (dt == null) continue;

						foreach (DataColumn dc in dt.Columns)
						{
							string dcn = dc.ColumnName;
							// Column names are replaced by their localized resource text, with
							// RecipeVariable looked up under the VariablePath key, and names
							// without a resource keep their text.
							if (dcn == "RecipeVariable")
							{
								dcn = "VariablePath";
							}

							dcn = Resource.ResourceManager.GetString(dcn);
							if (!string.IsNullOrEmpty(dcn))
							{
								dc.ColumnName = dcn;
							}
						}
						// dt is already non-null here because of the continue above.
						if (dt != null)
						{
							sheets.Tables.Add(dt);
						}
					}
					ImportExportExcelNew.ExportLargeDataToExcel(filePath, sheets);
				};
				// The callback only closes the busy indicator.
				act.BeginInvoke((p) =>
				{
					dispatcher.Invoke(new Action(() =>
					{
						this.busyIndicator.CloseBusyIndicator();
					}), DispatcherPriority.Send);
				}, null);

				this.busyIndicator.OpenBusyIndicator(true, Resource.ExportRecipe, AnimationTypes.StyleThree);
			}
			MessageBoxManager.EndForSaveLanguage();
		}
	}
}
