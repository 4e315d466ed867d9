/*
 * One cell in a row: its index, an optional style number, its value text and a list of merge
 * integers.
 */
using System;
using System.Collections.Generic;

namespace LantaDex.HMI.WebDesigner.Model
{
    public class CellModel
    {
        public int Index { get; set; }
        public int? Style { get; set; }
        public string CellValue { get; set; }
        public List<int> merges = new List<int>();
    }
}
