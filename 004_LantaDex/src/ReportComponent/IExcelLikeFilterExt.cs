using System.Linq;
using System.Linq.Expressions;

namespace LantaDex.ReportComponent
{
  /// <summary>
  /// Defines extensions values for IExcelLikefiltering implementation.
  /// </summary>
  public interface IExcelLikeFilterExt
  {
    /// <summary>
    /// Gets or sets type of filtering - Exceklike or Old style
    /// </summary>
    bool IsExcelLikeFilter
    {
      // Read as a plain flag choosing between the two filter styles.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets whether all the item check boxes in the filter popup are checked or not.
    /// </summary>
    bool? IsSelectAllFiltered
    {
      // Nullable, so readers must handle null as well as true and false.
      get;
      set;
    }

    /// <summary>
    /// Create the combined predicate expression from all the column filters(lambda expression)
    /// based on the underlying queryable Linq expression tree.
    /// </summary>
    /// <param name="source">The underlying query.</param>
    /// <param name="predicate">The combined lambda expression as output.</param>
    /// <param name="paramExpression">The instance of lambda parameter expression.</param>
    /// <param name="columnName">The column name in the query item.</param>
    void ExcelFilterPredicates(IQueryable source, out Expression predicate, out ParameterExpression paramExpression, string columnName);

    /// <summary>
    /// Creates the combined predicate expression from a whole column filter(lambda expression)
    /// by parsing each filter values based on the underlying queryable Linq expression tree.
    /// </summary>
    /// <param name="source">The underlying query.</param>
    /// <param name="predicate">The combined lambda expression as output.</param>
    /// <param name="paramExpression">The instance of lambda parameter expression.</param>
    /// <param name="column">The given column to parse column filter values.</param>
    void GetColumnPredicateExpression(IQueryable source, out Expression predicate, out ParameterExpression paramExpression, GridDataVisibleColumn column);
  }
}
