/*
 * One sheet row, with an optional index and height and its cells.
 */
using System;
using System.Collections.Generic;

namespace LantaDex.HMI.WebDesigner.Model
{
    public class RowModel
    {
        public int? Index { get; set; }
        public float? Height { get; set; }
        public List<CellModel> cells = new List<CellModel>();
    }
}
