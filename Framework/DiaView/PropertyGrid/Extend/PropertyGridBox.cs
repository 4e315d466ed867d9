using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DiaView.PropertyGrid.Events;

namespace DiaView.PropertyGrid.Extend
{
    /// <summary>
    /// When a property grid's typed value is taken.
    /// </summary>
    public enum PropertyValueChangedSource
    {
        /// <summary>
        /// When the box loses the focus (or Enter is pressed).
        /// </summary>
        LOSTFOCUS,

        /// <summary>
        /// As it is typed.
        /// </summary>
        PROPERTYCHANGED
    }

    /// <summary>
    /// The designer's property panel: a property grid whose edits it tells by PropertyChanged (one
    /// object) or MultiPropertyChanged (several).
    /// </summary>
    public class PropertyGridBox : UserControl
    {
        public PropertyGridBox()
        {
            PropertyGrid = new PropertyGrid();
            PropertyGrid.PropertyValueChanged += (s, e) =>
            {
                if (e.NewValue is List<object>)
                {
                    MultiPropertyChanged?.Invoke(this, e);
                }
                else
                {
                    PropertyChanged?.Invoke(this, e);
                }
            };
            Content = PropertyGrid;
        }

        /// <summary>
        /// The grid.
        /// </summary>
        public PropertyGrid PropertyGrid { get; private set; }

        /// <summary>
        /// When the grid takes a typed value.
        /// </summary>
        public PropertyValueChangedSource PropertyValueChangedSource { get; set; }

        /// <summary>
        /// Raised when a value of the one shown object was set.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Raised when a value of several shown objects was set.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> MultiPropertyChanged;
    }
}
