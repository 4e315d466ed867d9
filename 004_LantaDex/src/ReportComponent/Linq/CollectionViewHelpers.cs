using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.Linq
{
    /// <summary>
    /// A column filter: the values of the column a record must hold to be shown (none: all).
    /// </summary>
    public interface IFilterDefinition
    {
        string MappingName { get; }

        IList<object> FilterValues { get; }
    }

    /// <summary>
    /// A source shown page by page.
    /// </summary>
    public class PagedCollectionView
    {
        public PagedCollectionView(IEnumerable source)
        {
            SourceCollection = source;
        }

        public IEnumerable SourceCollection { get; private set; }
    }

    /// <summary>
    /// Gives a source as a sequence of its item type.
    /// </summary>
    public static class CollectionViewHelper
    {
        /// <summary>
        /// The source as a sequence of sourceType (null: the type its items declare or hold);
        /// null when no type can be told, as for an empty untyped list.
        /// </summary>
        public static IEnumerable ToTypedSource(IEnumerable source, Type sourceType)
        {
            Type type = sourceType ?? ElementType(source);
            if (type == null)
            {
                return null;
            }
            if (typeof(IEnumerable<>).MakeGenericType(type).IsInstanceOfType(source))
            {
                return source;
            }
            return (IEnumerable)typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(type).Invoke(null, new object[] { source });
        }

        private static Type ElementType(IEnumerable source)
        {
            Type generic = source.GetType().GetInterfaces().Concat(new[] { source.GetType() })
                .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            if (generic != null && generic.GetGenericArguments()[0] != typeof(object))
            {
                return generic.GetGenericArguments()[0];
            }
            object first = source.Cast<object>().FirstOrDefault();
            return first == null ? null : first.GetType();
        }
    }

    /// <summary>
    /// Tells the record properties shown as columns from those holding child tables.
    /// </summary>
    public static class ListUtil
    {
        public static bool IsComplexType(PropertyDescriptor pd)
        {
            return IsComplexType(pd.PropertyType);
        }

        /// <summary>True for a type that is not a simple value (number, text, date, enum...).</summary>
        public static bool IsComplexType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(object));
        }

        /// <summary>The relation a DataView property leads through (null: a plain column).</summary>
        public static DataRelation GetDataRelation(PropertyDescriptor pd)
        {
            PropertyInfo relation = pd.GetType().GetProperty("Relation", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return relation == null ? null : relation.GetValue(pd, null) as DataRelation;
        }
    }

    /// <summary>
    /// Reads the members of dynamic records.
    /// </summary>
    public static class DynamicHelper
    {
        /// <summary>True for the members a script runtime adds to its objects ("__class__"...).</summary>
        public static bool IsPythonType(string member)
        {
            return member.StartsWith("__", StringComparison.Ordinal);
        }

        /// <summary>True when the member holds a collection other than text.</summary>
        public static bool IsComplexCollection(IDynamicMetaObjectProvider record, string member)
        {
            IDictionary<string, object> members = record as IDictionary<string, object>;
            object value;
            return members != null && members.TryGetValue(member, out value) && value is IEnumerable && !(value is string);
        }
    }

    /// <summary>
    /// Enumerable helpers.
    /// </summary>
    public static class Extensions
    {
        /// <summary>The items of source that are TResult.</summary>
        public static List<TResult> OfType<TResult, TSource>(IEnumerable<TSource> source)
        {
            return source.OfType<TResult>().ToList();
        }

        /// <summary>The attributes as a list of T.</summary>
        public static List<T> ToList<T>(this AttributeCollection attributes)
        {
            return attributes.Cast<T>().ToList();
        }
    }

    /// <summary>
    /// The view of a data grid over a list of objects.
    /// </summary>
    public class GridDataQueryableCollectionViewWrapper : CollectionViewAdv, IUnboundExpressionFunc
    {
        public GridDataQueryableCollectionViewWrapper(IEnumerable source, GridDataTableModel model, Func<object, ICollectionViewAdv, RecordEntry> recordFactory)
            : base(source, recordFactory)
        {
            Model = model;
        }

        /// <summary>The model the view serves.</summary>
        public GridDataTableModel Model { get; private set; }

        /// <summary>Queries run in parallel.</summary>
        public bool UsePLINQ { get; set; }

        /// <summary>Changes of nested properties redraw the columns bound below them.</summary>
        public bool NotifyComplexPropertyChanges { get; set; }

        /// <summary>Sets the type of the records.</summary>
        public void InternalSetSourceType(Type sourceType)
        {
            SourceType = sourceType;
        }

        /// <summary>Shows another source.</summary>
        public void SetViewSource(IEnumerable source)
        {
            SetSource(source);
        }
    }
}
