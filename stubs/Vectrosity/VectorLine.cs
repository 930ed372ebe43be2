// Stand-in for the Vectrosity line library (VectorLine, LineType, VectorObject). There is no renderer: a line
// keeps its points, material and width; drawing only marks it drawn. Its GameObject (vectorObject) carries a
// VectorObject component that shows the line's points in the host's object-tree print.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Vectrosity
{
    /// <summary>How the points make a line.</summary>
    public enum LineType
    {
        /// <summary>One line through all the points.</summary>
        Continuous,
        /// <summary>A segment for each pair of points.</summary>
        Discrete,
        /// <summary>A dot at each point.</summary>
        Points
    }

    /// <summary>A line through 2D screen points or 3D world points.</summary>
    public class VectorLine
    {
        /// <summary>A 2D line (screen pixels from the bottom-left).</summary>
        public VectorLine(string name, Vector2[] points, Material material, float width, LineType lineType)
            : this(name, material, width, lineType, false)
        {
            points2 = points != null ? new List<Vector2>(points) : new List<Vector2>();
        }

        /// <summary>A 3D line (world coordinates).</summary>
        public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType)
            : this(name, material, width, lineType, true)
        {
            points3 = points != null ? new List<Vector3>(points) : new List<Vector3>();
        }

        private VectorLine(string name, Material material, float width, LineType lineType, bool is3D)
        {
            this.name = name;
            this.material = material;
            lineWidth = width;
            this.lineType = lineType;
            this.is3D = is3D;
            vectorObject = new GameObject(name);
            VectorObject component = vectorObject.AddComponent<VectorObject>();
            component.vectorLine = this;
        }

        public string name { get; set; }

        /// <summary>The points of a 2D line (null for a 3D line).</summary>
        public List<Vector2> points2 { get; set; }

        /// <summary>The points of a 3D line (null for a 2D line).</summary>
        public List<Vector3> points3 { get; set; }

        public Material material { get; set; }

        public float lineWidth { get; set; }

        public LineType lineType { get; set; }

        /// <summary>The GameObject standing for the drawn line, named after it.</summary>
        public GameObject vectorObject { get; private set; }

        internal bool is3D { get; private set; }

        /// <summary>Whether Draw, Draw3D or Draw3DAuto has been called.</summary>
        internal bool drawn { get; private set; }

        /// <summary>Whether Draw3DAuto has been called (redrawn every frame in Vectrosity).</summary>
        internal bool autoDraw { get; private set; }

        /// <summary>Draws the line (nothing to render: the points stay as they are).</summary>
        public void Draw()
        {
            drawn = true;
        }

        /// <summary>Draws the line in the 3D scene (nothing to render here).</summary>
        public void Draw3D()
        {
            drawn = true;
        }

        /// <summary>Draws the line in the 3D scene every frame from now on (nothing to render here).</summary>
        public void Draw3DAuto()
        {
            drawn = true;
            autoDraw = true;
        }

        /// <summary>Replaces the points of a 2D line.</summary>
        public void Resize(Vector2[] newPoints)
        {
            points2 = newPoints != null ? new List<Vector2>(newPoints) : new List<Vector2>();
        }

        /// <summary>Replaces the points of a 3D line.</summary>
        public void Resize(Vector3[] newPoints)
        {
            points3 = newPoints != null ? new List<Vector3>(newPoints) : new List<Vector3>();
        }
    }

    /// <summary>The component on a line's GameObject, pointing back at the line.</summary>
    public class VectorObject : MonoBehaviour
    {
        public VectorLine vectorLine;

        private static string F(float v)
        {
            return v.ToString("0.00", CultureInfo.InvariantCulture);
        }

        protected override string Describe()
        {
            if (vectorLine == null) return "VectorLine (none)";
            StringBuilder sb = new StringBuilder();
            sb.Append("VectorLine \"").Append(vectorLine.name).Append("\" points=[");
            bool first = true;
            if (vectorLine.points2 != null)
            {
                foreach (Vector2 p in vectorLine.points2)
                {
                    if (!first) sb.Append(", ");
                    first = false;
                    sb.Append('(').Append(F(p.x)).Append(", ").Append(F(p.y)).Append(')');
                }
            }
            if (vectorLine.points3 != null)
            {
                foreach (Vector3 p in vectorLine.points3)
                {
                    if (!first) sb.Append(", ");
                    first = false;
                    sb.Append('(').Append(F(p.x)).Append(", ").Append(F(p.y)).Append(", ").Append(F(p.z)).Append(')');
                }
            }
            sb.Append(']');
            sb.Append(" width=").Append(F(vectorLine.lineWidth));
            sb.Append(" type=").Append(vectorLine.lineType);
            Material m = vectorLine.material;
            if (m != null) sb.Append(" material=").Append(m.name).Append(" color=").Append(m.color.ToString());
            sb.Append(vectorLine.drawn ? " drawn" : " not drawn");
            return sb.ToString();
        }
    }
}
