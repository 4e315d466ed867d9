/*
 * Builds the multi-language branch of the project tree. MutiLanguageNode creates five fixed
 * children that cannot be deleted: a MutiLanguageResourceNode each for string, image and sound
 * resources, a system resource node, and a font style node. It also gives itself a two-item
 * context menu. Each child opens its editor through CreateView, taking the view model from the
 * ResourceManagerment or ResourceFontStyleViewModel instances, so every view of one kind works on
 * shared data.
 */
using LantaDex.RTDB.Config;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Language.ViewModel;
using DIAView.Common.Helpers;
using DVStudio.ResourceStyle.ViewModel;
using DVStudio.ResourceStyle.View;
using ResourceType = DIAView.Common.Helpers.ResourceHelpers.ResourceType;

namespace DVStudio.ViewModel
{
    public class MutiLanguageNode : NodeBase
    {
        public MutiLanguageNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resources.Resource.MutiLanguageGlobal;
            // NodePath is set before any child is added, so the NodePath setter finds no children
            // to re-path here. Each node in this file uses its bare caption as its path.
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resources.Resource.MutiLanguage);
            // IsDeletable false keeps these fixed branches from being removed.
            Children.Add(new MutiLanguageResourceNode(this, ResourceType.String) { IsDeletable = false });
            Children.Add(new MutiLanguageResourceNode(this, ResourceType.Image) { IsDeletable = false });
            Children.Add(new MutiLanguageResourceNode(this, ResourceType.Sound) { IsDeletable = false });
            Children.Add(new MutiLanguageSystemResourceNode(this) { IsDeletable = false });
            Children.Add(new MutiLanguageResourceStyleNode(this){IsDeletable = false});
            InitContextMenu();
            ContextItemsVisibility = true;
            // The system resources are backed up once, before any edit, for their restore.
            ResourceHelper.CheckIsBakSystemResourecFilesAsync();
        }
        /// <summary>
        /// Creates the menu collection only when it is absent and then appends to it, so any items
        /// already present are kept.
        /// </summary>
        private void InitContextMenu()
        {
            if (ContextItems == null)
            {
                ContextItems = new ObservableCollection<Control>();
            }
            ContextItems.Add(new MenuItem
            {
                Header = Resources.Resource.MutiLanguageConfig,
                Command = new Delta.Windows.ControlCommon.DelegateCommand<object>(o =>
                {
                    LanguageConfig();
                }),
                Icon = new System.Windows.Controls.Image
                {
                    Source = BitmapToBitmapImage(Resources.Resource.ProjectConfig),
                    Width = 16,
                    Height = 16
                }
            });
            ContextItems.Add(new MenuItem
            {
                Header = Resources.Resource.MutiLanguageBrowser,
                Command = new Delta.Windows.ControlCommon.DelegateCommand<object>(o =>
                {
                    VisualObjectPanel();
                }),
                Icon = new System.Windows.Controls.Image
                {
                    Source = BitmapToBitmapImage(Resources.Resource.Find),
                    Width = 16,
                    Height = 16
                }
            });
        }
        private void LanguageConfig()
        {
            // Opens the resource configuration modally over the main window, working on the shared
            // ResourceManagerment instance.
            Window resourceWindow = new LantaDex.RTDB.Config.Language.View.ResourceConfigView(
                new ResourceConfigViewModel(ResourceManagerment.GetInstance()));
            resourceWindow.Owner = Application.Current.MainWindow;
            resourceWindow.ShowDialog();
            // Runs only after the modal dialog closes, so the font style view model picks up the
            // edits made in it.
            ResourceFontStyleViewModel.GetInstance(false).UpdateResource();
        }
        /// <summary>
        /// 资源引用窗口
        /// </summary>
        private void VisualObjectPanel()
        {
            // Opens the window built by ResourceRefView.CreateVisualObjectWindow and waits until
            // it is closed.
            LantaDex.RTDB.Config.RTDBCrossRef.ResourceRefView.CreateVisualObjectWindow().ShowDialog();
        }
    }
    public class MutiLanguageResourceStyleNode : NodeBase
    {
        public MutiLanguageResourceStyleNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resources.Resource.LanguageFont;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resources.Resource.LangurageFontIco);
        }
        public override object CreateView()
        {
            // Passes true to GetInstance, where LanguageConfig passes false. The view wraps the
            // shared font style view model.
            return new ResourceFontStyle(ResourceFontStyleViewModel.GetInstance(true));
        }
    }
    public class MutiLanguageResourceNode : NodeBase
    {
        public ResourceType Type { get; set; }
        public MutiLanguageResourceNode(ITreeNode parent, ResourceType type)
        {
            Parent = parent;
            // The enum value is matched by its name, ignoring case. A type other than String,
            // Image or Sound leaves the caption and image unset.
            if (type.ToString().ToUpperInvariant() == "String".ToUpperInvariant())
            {
                _caption = Resources.Resource.MutiLanguageString;
                Image = BitmapToBitmapImage(Resources.Resource.Label);
            }
            else if (type.ToString().ToUpperInvariant() == "Image".ToUpperInvariant())
            {
                _caption = Resources.Resource.MutiLanguageImage;
                Image = BitmapToBitmapImage(Resources.Resource.Image);
            }
            else if (type.ToString().ToUpperInvariant() == "Sound".ToUpperInvariant())
            {
                _caption = Resources.Resource.MutiLanguageSound;
                Image = BitmapToBitmapImage(Resources.Resource.Alarm);
            }
            // Type is kept for CreateView, which asks ResourceManagerment for the view model of
            // this resource type.
            Type = type;
            NodePath = Caption;
        }
        public override object CreateView()
        {
            return new LantaDex.RTDB.Config.Language.View.ResourceView(
                ResourceManagerment.GetInstance().GetResourceViewModelByType(Type));
        }
    }

    public class MutiLanguageSystemResourceNode : NodeBase
    {
        public MutiLanguageSystemResourceNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resources.Resource.MutiLanguageSystem;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resources.Resource.MutiLanguage);
        }
        public override object CreateView()
        {
            // The system node always shows system resources of the String type.
            return
                new LantaDex.RTDB.Config.Language.View.ResourceView(ResourceManagerment.GetInstance()
                    .GetSysResourceViewModel(ResourceType.String));
        } 
    }
}
