/*
 * Manages sound resources, where each row pairs a resource name with a sound file name kept
 * relative to the project's Sound folder. Adding or inserting a row first opens a file selector,
 * and the row is only created when the user confirms a choice. While preview is on, hovering a row
 * plays its file through a SoundPlayer held in _player. MouseLeave and Close stop and dispose that
 * player.
 */
using System;
using System.IO;
using System.Media;
using System.Windows;
using DIAView.Common.Log;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ResourceHelpers;
using LantaDex.RTDB.Config.Language.View;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Common;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    public sealed class ResSoundViewModel : ResourceViewModelBase
    {
        /// <summary>
        /// Fallback name, made unique by the resource manager, for rows added without a name.
        /// </summary>
        private const string _name = "Sound"; 
        internal ResSoundViewModel(ResourceManagerment resourceManagerment, ResourceGroup resourceGroup)
        {
            this.ResourceManagerment = resourceManagerment;
            this.Type = ResourceType.Sound;
            IsPreview = true;
            this.ResourceGroup = resourceGroup;
            // Init reads Type and ResourceGroup, so both must be assigned before this call.
            Init();
           
        }
        #region override method
        private SoundPlayer _player;

        /// <summary>
        /// Built when the object is created, so a project must already be open before any sound
        /// view model is constructed.
        /// </summary>
        private string _soundDirPath = Path.Combine(CommonInstance.Project.GetProjectDirectory(), "Sound");

        public override void AddResItem(string name)
        {
            var path = "";

            if (OpenSelectWindow(ref path))
            {
                if (string.IsNullOrEmpty(name)) name = _name;
                name = this.ResourceManagerment.GenerateUniqueName(name);
                // Fills only the name column and column 1 (the default culture) with the chosen
                // file name; the new row is last, so its index is Count - 1.
                ResourceDt.Rows.Add(name, path);
                RowNameIndex.Add(name, new ResRowMap(System.Guid.NewGuid().ToString(), ResourceDt.Rows.Count - 1));
                IsChanged = true;
            }
        }

        public override void InsertResItem(string name, int index)
        {
            var path = "";

            if (OpenSelectWindow(ref path))
            {
                if (string.IsNullOrEmpty(name)) name = _name;
                name = this.ResourceManagerment.GenerateUniqueName(name);
                var row = ResourceDt.NewRow();
                row.ItemArray = new object[] { name, path };
                ResourceDt.Rows.InsertAt(row, index);
                // Rows at or after the insertion point move down by one, so their stored indices
                // are shifted to match. For example, inserting at 2 turns indices 2 and 3 into 3
                // and 4.
                foreach (var map in RowNameIndex)
                {
                    if(map.Value.RowIndex>=index)map.Value.RowIndex++;
                }

                RowNameIndex.Add(name, new ResRowMap(System.Guid.NewGuid().ToString(), index));
                IsChanged = true;
            }
        }

        public override bool OpenSelectWindow(ref string path)
        {
            SoundSelector soundShow = new SoundSelector(_soundDirPath) { Owner = Application.Current.MainWindow };
            soundShow.SetSoundPath(path);
            soundShow.ShowDialog();
            if (soundShow.IsChanged)
            {
                // Keeps only the file name; MouseEnter joins it back onto _soundDirPath.
                path = Path.GetFileName(soundShow.ValidPath);
                return true;
            }
            return false;
        }

        internal override void MouseEnter(string path)
        {
            if (!IsPreview) return;
            var soundPath = Path.Combine(_soundDirPath, path);
            // A missing file produces no sound and no log entry.
            if (!File.Exists(soundPath)) return;
            try
            {
                _player = new SoundPlayer();
                _player.SoundLocation = soundPath;
                _player.Load();
                _player.Play();
            }
            catch (Exception exec)
            {
                Logger.Warn(exec.Message);
                _player.Dispose();
            }
        }

        internal override void MouseLeave()
        {
            // Leaving a row that never started playing does nothing.
            if (_player == null) return;
            _player.Stop();
            _player.Dispose();
            _player = null;
        }

        public override void Close()
        {
            if (_player != null) _player.Dispose();
            ResourceManagerment.ResourceViewModels.Remove(Type);
        }
        #endregion
    }
}
