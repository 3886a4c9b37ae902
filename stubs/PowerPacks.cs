// Stand-in for Microsoft.VisualBasic.PowerPacks (LineShape, ShapeContainer), which no package
// registry serves: a small working replacement with the members Module1 calls. A ShapeContainer
// holds its lines in drawing order and is invalidated when one changes.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks {
    public class ShapeContainer : UserControl {
        internal readonly List<LineShape> Shapes = new List<LineShape>();
    }

    public class LineShape {
        private ShapeContainer parent;
        private bool visible = true;
        private int borderWidth = 1;
        private Color borderColor = Color.Black;
        private DashStyle borderStyle = DashStyle.Solid;

        public ShapeContainer Parent {
            get { return parent; }
            set {
                parent?.Shapes.Remove(this);
                parent = value;
                parent?.Shapes.Add(this);
                Changed();
            }
        }

        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public int BorderWidth { get { return borderWidth; } set { borderWidth = value; Changed(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Changed(); } }
        public DashStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; Changed(); } }

        /// <summary>Drawn last, so it lies over the other lines.</summary>
        public void BringToFront() {
            if (parent != null && parent.Shapes.Remove(this)) {
                parent.Shapes.Add(this);
                Changed();
            }
        }

        public void SendToBack() {
            if (parent != null && parent.Shapes.Remove(this)) {
                parent.Shapes.Insert(0, this);
                Changed();
            }
        }

        private void Changed() {
            parent?.Invalidate();
        }
    }
}
