using System.Drawing;
using System.Windows.Forms;

namespace DIAView.Common.Helpers.ImageSelector
{
    /// <summary>
    /// A crop area drawn over a picture box: while active, dragging inside it moves it, and dragging its
    /// lower right corner resizes it (when deforming is allowed).
    /// </summary>
    public class CropAreaRectangle
    {
        private const int CornerSize = 8;

        /// <summary>
        /// The area, in picture-box coordinates.
        /// </summary>
        public Rectangle Rect;

        private PictureBox _pictureBox;
        private Point _lastMouse;
        private bool _moving;
        private bool _resizing;
        private float _aspect = 1f;

        /// <summary>
        /// Creates the area.
        /// </summary>
        public CropAreaRectangle(Rectangle rect)
        {
            Rect = rect;
        }

        /// <summary>
        /// Whether the area is shown and can be dragged.
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Whether the area can be resized by its corner.
        /// </summary>
        public bool AllowDeformingDuringMovement { get; set; }

        /// <summary>
        /// The zoom of the picture box: its size is the image's size times this.
        /// </summary>
        public float Aspect
        {
            get { return _aspect; }
            set
            {
                _aspect = value;
                if (_pictureBox != null && _pictureBox.Image != null)
                {
                    _pictureBox.Size = new Size((int)(_pictureBox.Image.Width * value), (int)(_pictureBox.Image.Height * value));
                }
            }
        }

        /// <summary>
        /// Draws the area over that picture box and follows the mouse on it.
        /// </summary>
        public void SetPictureBox(PictureBox pictureBox)
        {
            _pictureBox = pictureBox;
            _pictureBox.Paint += PictureBox_Paint;
            _pictureBox.MouseDown += PictureBox_MouseDown;
            _pictureBox.MouseMove += PictureBox_MouseMove;
            _pictureBox.MouseUp += PictureBox_MouseUp;
        }

        /// <summary>
        /// Gives the picture box that size.
        /// </summary>
        public void SetCustomSize(int width, int height)
        {
            if (_pictureBox != null)
            {
                _pictureBox.Size = new Size(width, height);
            }
        }

        private Rectangle Corner
        {
            get { return new Rectangle(Rect.Right - CornerSize, Rect.Bottom - CornerSize, CornerSize, CornerSize); }
        }

        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (!Active)
            {
                return;
            }
            using (var pen = new Pen(Color.Red, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            {
                e.Graphics.DrawRectangle(pen, Rect);
            }
            if (AllowDeformingDuringMovement)
            {
                e.Graphics.FillRectangle(Brushes.Red, Corner);
            }
        }

        private void PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (!Active || e.Button != MouseButtons.Left)
            {
                return;
            }
            _lastMouse = e.Location;
            _resizing = AllowDeformingDuringMovement && Corner.Contains(e.Location);
            _moving = !_resizing && Rect.Contains(e.Location);
        }

        private void PictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_moving && !_resizing)
            {
                return;
            }
            int dx = e.X - _lastMouse.X;
            int dy = e.Y - _lastMouse.Y;
            _lastMouse = e.Location;
            if (_resizing)
            {
                Rect.Width = System.Math.Max(1, Rect.Width + dx);
                Rect.Height = System.Math.Max(1, Rect.Height + dy);
            }
            else
            {
                Rect.X = System.Math.Max(0, System.Math.Min(_pictureBox.Width - Rect.Width, Rect.X + dx));
                Rect.Y = System.Math.Max(0, System.Math.Min(_pictureBox.Height - Rect.Height, Rect.Y + dy));
            }
            _pictureBox.Invalidate();
        }

        private void PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            _moving = false;
            _resizing = false;
        }
    }
}
