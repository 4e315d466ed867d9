using System;

namespace LantaDex.IOC.BB.Commands.MenuConfig
{
    /// <summary>
    /// Enum
    /// </summary>
    enum  InsertDeleteRowColumnEnum
    {
        /// <summary>
        /// InsertRows
        /// </summary>
        InsertRows,

        /// <summary>
        /// InsertColumns
        /// </summary>
        InsertColumns,

        /// <summary>
        /// DeleteRows
        /// </summary>
        DeleteRows,

        /// <summary>
        /// DeleteColumns
        /// </summary>
        DeleteColumns
    }
}
