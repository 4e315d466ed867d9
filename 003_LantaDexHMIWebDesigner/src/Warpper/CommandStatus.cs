/*
 * Holds on/off availability flags for editor commands, all false at the start. Other instances'
 * values are copied in two separate groups: UpdateCommandStatus copies the editing and arrangement
 * flags, and UpdateUndoCommandStatus copies only the undo and redo flags.
 */
using System;

namespace LantaDex.HMI.WebDesigner.Warpper
{
	public class CommandStatus
	{
		public Boolean CanCut { get; set; } = false;

		public Boolean CanCopy { get; set; } = false;

		public Boolean CanPaste { get; set; } = false;

		public Boolean CanDelete { get; set; } = false;

		public Boolean CanSelectAll { get; set; } = false;

		public Boolean CanGroup { get; set; } = false;

		public Boolean CanUnGroup { get; set; } = false;

		public Boolean CanAlign { get; set; } = false;

		public Boolean CanDistribute { get; set; } = false;

		public Boolean CanSize { get; set; } = false;

		public Boolean CanLayer { get; set; } = false;

		public Boolean CanRotate { get; set; } = false;

		public Boolean CanShowRuler { get; set; } = false;

		public Boolean CanUndo { get; set; } = false;

		public Boolean CanRedo { get; set; } = false;


		/// <summary>
		/// Copies twelve flags. CanShowRuler, CanUndo and CanRedo are left as they are, and a null
		/// copy throws.
		/// </summary>
		public void UpdateCommandStatus(CommandStatus copy)
		{
			this.CanCut	= copy.CanCut;
			this.CanCopy = copy.CanCopy;
			this.CanPaste = copy.CanPaste;
			this.CanDelete = copy.CanDelete;
			this.CanSelectAll = copy.CanSelectAll;
			this.CanGroup = copy.CanGroup;
			this.CanUnGroup = copy.CanUnGroup;
			this.CanAlign = copy.CanAlign;
			this.CanDistribute = copy.CanDistribute;
			this.CanSize = copy.CanSize;
			this.CanLayer = copy.CanLayer;
			this.CanRotate = copy.CanRotate;
		}

        /// <summary>
        /// Internal, so only this assembly can refresh undo and redo separately from the other
        /// flags.
        /// </summary>
        internal void UpdateUndoCommandStatus(CommandStatus copy)
        {
			this.CanUndo = copy.CanUndo;
			this.CanRedo = copy.CanRedo;
		}
        public void UpdateCommandStatusByName(string name, bool status)
		{
		}
	}
}
