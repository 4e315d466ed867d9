/*
 * Dialog for adding variables in bulk, bound to a BatchAddViewModel that holds the name, the start
 * index and the other inputs. OK is accepted only when the view model's name check passes and no
 * element in the logical tree reports a validation error. Closing the window clears the
 * DataContext through Dispose.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;

namespace LantaDex.RTDB.Config.Variable.View
{
    /// <summary>
    /// Interaction logic for BatchAdd.xaml
    /// </summary>
    public partial class BatchAdd : System.IDisposable
    {
        private readonly BatchAddViewModel _batchAddViewModel;

        public BatchAddViewModel BatchAddViewModel
        {
            get 
            {
                return _batchAddViewModel;
            }
        }
       
        /// <summary>
        /// 批量添加构造函数
        /// </summary>
        public BatchAdd(BatchAddViewModel batchAddViewModel)
        {
            // DataContext is set before InitializeComponent, so bindings in the XAML see the view
            // model as soon as they are created.
            _batchAddViewModel = batchAddViewModel;
            DataContext = _batchAddViewModel;
            InitializeComponent();
            // IsSelectedItem is disabled when the view model has no VariableViewModelProperty.
            if (_batchAddViewModel.VariableViewModelProperty == null) IsSelectedItem.IsEnabled = false;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if(_batchAddViewModel != null && !_batchAddViewModel.IsValidName())
            {
                // The message shows the first generated name, Name followed by StartIndex; for
                // example Name "Tag" and StartIndex 1 give "Tag1".
                MessageBox.Show(this,Resource.VariableName1 + " \"" + _batchAddViewModel.Name + _batchAddViewModel.StartIndex + "\" " +
                        Resource.AlreadyExists, Resource.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if ( !IsValid(this))
                return;
            // Setting DialogResult closes the dialog with a true result.
            DialogResult = true;
        }
        
        /// <summary>
        /// Depth-first walk of the logical tree that stops at the first element with a validation
        /// error and moves keyboard focus to it, so the user lands on the field to correct.
        /// </summary>
        private bool IsValid(DependencyObject node)
        {
            //验证有无错误数据
            if (node != null)
            {
                var isValid = !Validation.GetHasError(node);
                if (!isValid)
                {
                    if (node is IInputElement) Keyboard.Focus((IInputElement)node);
                    return false;
                }
            }

            //进行子节点的检查
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                if (subnode is DependencyObject)
                {
                    if (!IsValid((DependencyObject)subnode)) return false;
                }
            }
            return true;
        }

        private void BatchAdd_OnClosed(object sender, System.EventArgs e)
        {
            Dispose();
        }

        public void Dispose()
        {
            DataContext = null;
        }

        private void BatchAdd_OnLoaded(object sender, RoutedEventArgs e)
        {
            VariabelName.Focus();
            VariabelName.SelectAll();
        }
    }
}
