/*
 * Orders report records by a list of sort descriptions, comparing one property after another. The
 * constructor turns the descriptions into SortPropertyInfo entries and picks a culture-based
 * Comparer. Compare unwraps RecordEntry data and reads each property, either through the supplied
 * delegate or through the property access provider. It uses a custom comparer registered for that
 * property name when one exists. The first non-zero result, negated for descending fields, decides
 * the order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent
{
    internal class QueryableSortFieldComparer : IComparer<Object>
    {
        private Comparer _comparer;
        private SortPropertyInfo[] _fields;
        private SortDescriptionCollection _sortFields;
        private Func<Object, string, Object> propertyInfoFunc;

        Dictionary<string, IComparer<Object>> comparers;
        PropertyDescriptorCollection _pdc;

        bool hasCustomComparers = false;
        bool hasExtendedFuncExpressions = false;
        private IPropertyAccessProvider PropertyAccessProvider;
        internal QueryableSortFieldComparer(SortDescriptionCollection sortFields, PropertyDescriptorCollection pdc,
            IPropertyAccessProvider PropertyAccessProvider,Dictionary<string, IComparer<Object>> comparers, CultureInfo culture, Func<String, Object, Object> func)
        {
            this.PropertyAccessProvider = PropertyAccessProvider;
            _sortFields = sortFields;
            _pdc = pdc;
            _fields = CreatePropertyInfo(_sortFields);
            // Null or invariant culture gives Comparer.DefaultInvariant, the current culture gives
            // Comparer.Default, and any other culture gets its own Comparer, so string values sort
            // by that culture's rules.
            _comparer = (culture == null) || (culture == CultureInfo.InvariantCulture) ? Comparer.DefaultInvariant : (culture == CultureInfo.CurrentCulture) ? Comparer.Default : new Comparer(culture);
            this.comparers = comparers;
            this.hasCustomComparers = this.comparers.Count > 0;

            this.hasExtendedFuncExpressions = func != null;
            if (this.hasExtendedFuncExpressions)
            {
                // The wrapper reorders the arguments, because the supplied delegate takes the
                // property name first and the record second.
                propertyInfoFunc = (rec, propertyName) =>
                {
                    if (func != null)
                        return func.Invoke(propertyName, rec);
                    return null;
                };
            }
        }

        public int Compare(Object x, Object y)
        {
            RecordEntry recx = x as RecordEntry;
            RecordEntry recy = y as RecordEntry;

            // Objects that are not RecordEntry instances are compared as they are.
            object xData = recx != null ? recx.Data : x;
            object yData = recy != null ? recy.Data : y;

            Int32 r = 0;
            // With no sort fields the loop never runs and every pair compares equal.
            for (int i = 0; i < _fields.Length; i++)
            {
                object valx = null;
                object valy = null;

                //若application设置了属性获取方法,则使用这里来获取属性
                if (!this.hasExtendedFuncExpressions)
                {
                    valx = _fields[i].GetValue(xData);
                    valy = _fields[i].GetValue(yData);
                }
                else
                {
                    valx = propertyInfoFunc.Invoke(xData, _fields[i].propName);
                    valy = propertyInfoFunc.Invoke(yData, _fields[i].propName);
                }

                //若设置了自定义比较器,则以自定义比较为主
                if (this.hasCustomComparers)
                {
                    IComparer<Object> c = null;
                    comparers.TryGetValue(_fields[i].propName, out c);

                    // A property with no registered comparer falls back to the culture comparer;
                    // that comparer places null before any non-null value.
                    r = (c != null) ? c.Compare(valx, valy) : _comparer.Compare(valx, valy);
                }
                else
                {
                    r = _comparer.Compare(valx, valy);
                }

                // Negation happens after comparison. For example, with A ascending and B
                // descending, equal A values and B values of 3 versus 5 give -1, flipped to 1, so
                // x sorts after y.
                if (_fields[i].descending)
                    r = -r;
                if (r != 0)
                    break;
            }
            return r;
        }

        private SortPropertyInfo[] CreatePropertyInfo(SortDescriptionCollection sortFields)
        {
            SortPropertyInfo[] fields = new SortPropertyInfo[sortFields.Count];
            for (int i = 0; i < sortFields.Count; i++)
            {
                SortDescription sortField = sortFields[i];
                if (!String.IsNullOrEmpty(sortField.PropertyName) && _pdc != null)
                {
                    PropertyDescriptorExtensions.GetPropertyDescriptor(_pdc, sortField.PropertyName);
                }
                // Array elements of a struct type are written in place, so these assignments fill
                // the returned array.
                fields[i].propName = sortField.PropertyName;
                fields[i].descending = (sortField.Direction == ListSortDirection.Descending);
                fields[i].PropertyAccessProvider = PropertyAccessProvider;
            }
            return fields;
        }

        //用于属性排序时的快速属性容器
        private struct SortPropertyInfo
        {
            internal String propName;
            internal Boolean descending;
            internal IPropertyAccessProvider PropertyAccessProvider;
            internal Object GetValue(Object o)
            {
                // Without a provider the whole data object is returned, so records are compared
                // directly.
                if (PropertyAccessProvider == null) return o;
                return PropertyAccessProvider.GetValue(o,this.propName);
            }
        }
    }
}
