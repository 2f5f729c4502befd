// Stand-in for the Vectrosity line-drawing package: a line keeps its points and colour on an
// object named "Vector " + its name, which follows the transform it is drawn on. Nothing is rendered.
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete }

    public class VectorLine
    {
        public Vector3[] points3;
        public Color color;
        public float lineWidth;
        public LineType lineType;
        public GameObject vectorObject;

        public VectorLine(string name, Vector3[] points, Color color, Material material, float width, LineType lineType)
        {
            points3 = points;
            this.color = color;
            lineWidth = width;
            this.lineType = lineType;
            vectorObject = new GameObject("Vector " + name);
        }

        /// <summary>Fills the points with a closed circle of the given segments around origin, in the XY plane.</summary>
        public void MakeCircle(Vector3 origin, float radius, int segments)
        {
            for (int i = 0; i <= segments && i < points3.Length; i++)
            {
                float a = 2 * Mathf.PI * i / segments;
                points3[i] = origin + new Vector3(Mathf.Cos(a) * radius, Mathf.Sin(a) * radius, 0);
            }
        }

        public void Draw3DAuto(Transform transform)
        {
            vectorObject.transform.SetParent(transform, false);
        }

        public void SetColor(Color color) { this.color = color; }
    }
}
