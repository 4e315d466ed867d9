/*
 * Caches the base-style lookup so the base implementation runs once and its array is reused until
 * a style change clears it. Dispose nulls the cached entries before the base cleanup runs.
 */
namespace LantaDex.ReportComponent.GridControl
{
    public class CachedStyleInfoSubObjectIdentity : StyleInfoSubObjectIdentity
    {
        private IStyleInfo[] cachedBaseStyles;
        public CachedStyleInfoSubObjectIdentity(StyleInfoBase owner, StyleInfoProperty sip) : base(owner, sip)
        {
        }

        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            if (cachedBaseStyles == null)
            {
                // The first call's thisStyleInfo fixes the cached array, and later arguments do
                // not change it.
                cachedBaseStyles = base.GetBaseStyles(thisStyleInfo);                
            }

            return cachedBaseStyles;
        }

        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            // Clearing the cache makes the next GetBaseStyles call ask the base again.
            cachedBaseStyles = null;
        }

        public override void Dispose()
        {
            if (cachedBaseStyles != null)
            {
                for (int i = 0; i < cachedBaseStyles.Length; i++)
                {
                    cachedBaseStyles[i] = null;
                }
            }
            base.Dispose();
        }
    }
}
