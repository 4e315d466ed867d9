/*
 * Carries which of four line-scroll directions (up, down, left, right) an auto-scroller change
 * involves. The constructor sets all four flags at once, and the read-only public properties
 * expose them to event handlers.
 */
using System;

namespace LantaDex.ReportComponent
{
    public sealed class AutoScrollerValueChangedEventArgs : EventArgs
    {
        private bool isLineLeft;
        private bool isLineRight;
        private bool isLineUp;
        private bool isLineDown;

        /// <summary>
        /// Parameters come in the order up, down, left, right, which differs from the field order.
        /// Callers must pass the flags positionally in that order.
        /// </summary>
        public AutoScrollerValueChangedEventArgs(bool isLineUp, bool isLineDown, bool isLineLeft, bool isLineRight)
        {
            this.isLineUp = isLineUp;
            this.isLineDown = isLineDown;
            this.isLineLeft = isLineLeft;
            this.isLineRight = isLineRight;
        }

        public bool IsLineLeft
        {
            get
            {
                return this.isLineLeft;
            }

            // The private setter means a flag can only change inside this class once the instance
            // exists.
            private set
            {
                this.isLineLeft = value;
            }
        }

        public bool IsLineRight
        {
            get
            {
                return this.isLineRight;
            }

            private set
            {
                this.isLineRight = value;
            }
        }

        public bool IsLineUp
        {
            get
            {
                return this.isLineUp;
            }

            private set
            {
                this.isLineUp = value;
            }
        }

        public bool IsLineDown
        {
            get
            {
                return this.isLineDown;
            }

            private set
            {
                this.isLineDown = value;
            }
        }
    }
}
