/*
 * Pairs one cell with a chain so the cell can be resolved later by calling Process.
 */
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.Model;
namespace LantaDex.ReportComponent.ResolveTag
{
    public class ResolveProcess
    {
        ResolveChain chain; CellInfo cell;
        public ResolveProcess(CellInfo info, ResolveChain _chain)
        {
            cell = info; chain = _chain;
        }
        /// <summary>
        /// The chain's true or false result is discarded here.
        /// </summary>
        public void Process()
        {
            chain.DoResolve(cell);
        }
    }
}
