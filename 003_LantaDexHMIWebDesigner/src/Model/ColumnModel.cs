/*
 * Index and width of a single sheet column.
 */
using System;

namespace LantaDex.HMI.WebDesigner.Model
{
    public class ColumnModel
    {
        public int Index { get; set; }
        public float Width { get; set; }
    }
}
