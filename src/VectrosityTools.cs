/*
 * Builds a Vectrosity circle line named Orbit Ring around a new anchor object, placed and rotated
 * as given and optionally parented, and returns the line.
 */
using UnityEngine;
using Vectrosity;

public class VectrosityTools
{
    public static VectorLine MakeCircle(Vector3 pos, Vector3 rot, Color color, int lineSegments, float radius, GameObject parent =null)
    {
        var anchor = new GameObject();

        anchor.transform.position = pos;
        anchor.transform.Rotate(rot);
        if (parent != null)
            anchor.transform.parent = parent.transform;
        // A continuous line with n segments has n + 1 points, so this array fits the lineSegments
        // count passed to MakeCircle.
        Vector3[] vecarr = new Vector3[lineSegments + 1];

        var line = new VectorLine("Orbit Ring", vecarr, color, null, 2.0f, LineType.Continuous);

        line.MakeCircle(new Vector3(0, 0, 0), radius, lineSegments);
        // The circle is built around the anchor's local origin and drawn through its transform, so
        // moving or rotating the anchor moves the ring.
        line.Draw3DAuto(anchor.transform);

        return line;

    }
}
