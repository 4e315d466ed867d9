using System;
using System.Collections.Generic;
using LantaDex.ReportComponent.Commands;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// An undoable change of a grid model. Execute makes the change and pushes the command that
    /// takes it back.
    /// </summary>
    public abstract class GridModelCommand
    {
        protected GridModelCommand(GridModel grid)
        {
            Grid = grid;
        }

        /// <summary>The model changed.</summary>
        public GridModel Grid { get; private set; }

        /// <summary>Text naming the change.</summary>
        public string Description { get; set; }

        /// <summary>Makes the change.</summary>
        public abstract void Execute();
    }

    /// <summary>
    /// Several commands done and undone as one.
    /// </summary>
    public class GridTransactionCommand : GridModelCommand
    {
        private readonly List<GridModelCommand> commands = new List<GridModelCommand>();

        public GridTransactionCommand(GridModel grid, string description)
            : base(grid)
        {
            Description = description;
        }

        /// <summary>The commands, in the order they were pushed.</summary>
        public IList<GridModelCommand> Commands
        {
            get { return commands; }
        }

        /// <summary>
        /// Runs the commands last first, collecting the commands they push into one transaction.
        /// </summary>
        public override void Execute()
        {
            Grid.CommandStack.BeginTrans(Description);
            for (int i = commands.Count - 1; i >= 0; i--)
            {
                commands[i].Execute();
            }
            Grid.CommandStack.CommitTrans();
        }
    }

    /// <summary>
    /// Sets the styles of a range of cells; the styles are given row by row.
    /// </summary>
    public class GridChangeCellsCommand : GridModelCommand
    {
        private readonly GridRangeInfo range;
        private readonly GridStyleInfo[] cellsInfo;
        private readonly StyleModifyType modifyType;

        public GridChangeCellsCommand(GridModel grid, GridRangeInfo range, GridStyleInfo[] cellsInfo, StyleModifyType modifyType)
            : base(grid)
        {
            this.range = range;
            this.cellsInfo = cellsInfo;
            this.modifyType = modifyType;
        }

        /// <summary>
        /// Pushes the current styles of the range, then applies the given ones.
        /// </summary>
        public override void Execute()
        {
            GridModel grid = Grid;
            if (grid.CommandStack.ShouldGenerateUndoInfo)
            {
                grid.CommandStack.Push(new GridChangeCellsCommand(grid, range, grid.GetCellsInfo(range), StyleModifyType.Copy));
            }
            bool suspended = grid.CommandStack.SuspendUndo;
            grid.CommandStack.SuspendUndo = true;
            try
            {
                grid.SetCellsInfo(range, cellsInfo, modifyType);
            }
            finally
            {
                grid.CommandStack.SuspendUndo = suspended;
            }
            grid.InvalidateCell(range);
        }
    }

    /// <summary>
    /// Hides or shows rows.
    /// </summary>
    public class GridModelSetRowHideCommand : GridModelCommand
    {
        private readonly int from;
        private readonly int to;
        private readonly bool hide;

        public GridModelSetRowHideCommand(GridModel grid, int from, int to, bool hide)
            : base(grid)
        {
            this.from = from;
            this.to = to;
            this.hide = hide;
        }

        public override void Execute()
        {
            if (Grid.CommandStack.ShouldGenerateUndoInfo)
            {
                Grid.CommandStack.Push(new GridModelSetRowHideCommand(Grid, from, to, !hide));
            }
            Grid.RowHeights.SetHidden(from, to, hide);
            Grid.InvalidateCell(GridRangeInfo.Rows(from, to));
        }
    }

    /// <summary>
    /// Hides or shows columns.
    /// </summary>
    public class GridModelSetColumnHideCommand : GridModelCommand
    {
        private readonly int from;
        private readonly int to;
        private readonly bool hide;

        public GridModelSetColumnHideCommand(GridModel grid, int from, int to, bool hide)
            : base(grid)
        {
            this.from = from;
            this.to = to;
            this.hide = hide;
        }

        public override void Execute()
        {
            if (Grid.CommandStack.ShouldGenerateUndoInfo)
            {
                Grid.CommandStack.Push(new GridModelSetColumnHideCommand(Grid, from, to, !hide));
            }
            Grid.ColumnWidths.SetHidden(from, to, hide);
            Grid.InvalidateCell(GridRangeInfo.Cols(from, to));
        }
    }

    /// <summary>
    /// Whether the command stack is doing, undoing or redoing.
    /// </summary>
    public enum GridCommandStackMode
    {
        Do,
        Undo,
        Redo
    }

    /// <summary>
    /// The undo and redo stacks of a grid model. A command pushed while undoing goes to the redo
    /// stack; any other push goes to the undo stack (and a new change clears the redo stack).
    /// </summary>
    public class GridModelCommandManager
    {
        private readonly GridModel grid;
        private readonly Stack<GridTransactionCommand> transactions = new Stack<GridTransactionCommand>();

        public GridModelCommandManager(GridModel grid)
        {
            this.grid = grid;
            UndoStack = new Stack<GridModelCommand>();
            RedoStack = new Stack<GridModelCommand>();
            Enabled = true;
        }

        /// <summary>The commands that undo the changes made, last change on top.</summary>
        public Stack<GridModelCommand> UndoStack { get; private set; }

        /// <summary>The commands that redo the changes undone.</summary>
        public Stack<GridModelCommand> RedoStack { get; private set; }

        /// <summary>False turns undo off.</summary>
        public bool Enabled { get; set; }

        /// <summary>True stops commands from being recorded for a while.</summary>
        public bool SuspendUndo { get; set; }

        /// <summary>What the stack is doing.</summary>
        public GridCommandStackMode Mode { get; private set; }

        /// <summary>True when a change should push the command that takes it back.</summary>
        public bool ShouldGenerateUndoInfo
        {
            get { return Enabled && !SuspendUndo; }
        }

        /// <summary>True while a transaction collects commands.</summary>
        public bool InTransaction
        {
            get { return transactions.Count > 0; }
        }

        /// <summary>
        /// Records a command (inside a transaction: into the transaction).
        /// </summary>
        public void Push(GridModelCommand command)
        {
            if (command == null || !ShouldGenerateUndoInfo)
            {
                return;
            }
            if (transactions.Count > 0)
            {
                transactions.Peek().Commands.Add(command);
                return;
            }
            if (Mode == GridCommandStackMode.Undo)
            {
                RedoStack.Push(command);
            }
            else
            {
                UndoStack.Push(command);
                if (Mode == GridCommandStackMode.Do)
                {
                    RedoStack.Clear();
                }
            }
        }

        /// <summary>
        /// Records a command; the second argument is not used.
        /// </summary>
        public void Push(GridModelCommand command, object state)
        {
            Push(command);
        }

        /// <summary>
        /// Starts collecting the pushed commands into one.
        /// </summary>
        public void BeginTrans(string description)
        {
            transactions.Push(new GridTransactionCommand(grid, description));
        }

        /// <summary>
        /// Ends the transaction and records it when it holds any command.
        /// </summary>
        public void CommitTrans()
        {
            if (transactions.Count == 0)
            {
                return;
            }
            GridTransactionCommand transaction = transactions.Pop();
            if (transaction.Commands.Count > 0)
            {
                Push(transaction);
            }
        }

        /// <summary>
        /// Drops the transaction and its commands.
        /// </summary>
        public void Rollback()
        {
            if (transactions.Count > 0)
            {
                transactions.Pop();
            }
        }

        /// <summary>
        /// Takes back the last change.
        /// </summary>
        public void Undo()
        {
            Run(UndoStack, GridCommandStackMode.Undo);
        }

        /// <summary>
        /// Makes the last change undone again.
        /// </summary>
        public void Redo()
        {
            Run(RedoStack, GridCommandStackMode.Redo);
        }

        private void Run(Stack<GridModelCommand> stack, GridCommandStackMode mode)
        {
            if (stack.Count == 0)
            {
                return;
            }
            GridModelCommand command = stack.Pop();
            GridCommandStackMode saved = Mode;
            Mode = mode;
            try
            {
                command.Execute();
            }
            finally
            {
                Mode = saved;
            }
        }

        /// <summary>
        /// Forgets every recorded change.
        /// </summary>
        public void Clear()
        {
            UndoStack.Clear();
            RedoStack.Clear();
            transactions.Clear();
        }
    }
}
