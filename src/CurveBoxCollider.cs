/*
 * Covers a curve with box colliders. Create walks the curve's points and merges consecutive
 * segments while they stay nearly straight and short, and GenerateBox places one thin box child
 * for each merged span. Each box is centered between its two ends, rotated so its x axis follows
 * the span, and offset downward so its top face lies on the curve.
 */
using UnityEngine;

public struct CurvePoint
{
    public Vector3 position;
    public Vector3 normal;

    public CurvePoint(Vector3 position, Vector3 normal)
    {
        this.position = position;
        this.normal = normal;
    }
}

public class CurveBoxCollider : MonoBehaviour
{
    private const float _colliderDepth = 5.0f;

    // Colliders are merged together until the segment gets angled enough or too long.
    static void GenerateBox(Curve curve, Vector3 va, Vector3 vb)
    {
        GameObject boxArea = new GameObject("c");

        //Setup the box
        Vector3 diff = (vb - va);

        boxArea.layer = 10; //Ground
        boxArea.transform.parent = curve.transform;
        boxArea.tag = "GroundCollider";
        boxArea.transform.localPosition = Vector3.Lerp(va, vb, 0.5f);
        boxArea.transform.localRotation = Quaternion.FromToRotation(Vector3.right, diff);

        //Collider
        var boxCollider = boxArea.AddComponent<BoxCollider>();
        // The x size is the span length, y is the fixed depth, and z is a width of 10.
        boxCollider.size = new Vector3(diff.magnitude, _colliderDepth, 10);
        boxCollider.center = new Vector3(0, -_colliderDepth * .5f, 0);
        boxCollider.material = BikePhysics.Instance.Ground;
    }

    public static void Create(Curve curve)
    {
        var segments = curve.GetPoints();

        var curPoint = segments.GetEnumerator();
        // The first two points seed the open span.
        curPoint.MoveNext();
        Vector3 va = curPoint.Current.position;

        curPoint.MoveNext();
        Vector3 vb = curPoint.Current.position;

        //Smoothing data...
        float totalAngleChange = 0.0f;
        float mergedLength = 0.0f;

        while (curPoint.MoveNext())
        {
            var nextPoint = curPoint.Current.position;

            Vector3 segDir = (vb - va).normalized;
            Vector3 nextDir = (nextPoint - vb).normalized;

            float dot = Vector3.Dot(segDir, nextDir);
            // 1 - dot grows with the bend: a straight continuation adds 0 and a 90 degree turn
            // adds 1, and the sum across merged points is compared with 0.002.
            totalAngleChange += (1.0f - dot);
            mergedLength += (nextPoint - vb).magnitude;

            // The box closes at vb, before the point that tipped either limit, and a merged length
            // over 5 units also forces a split.
            if (totalAngleChange > 0.002f || mergedLength > _colliderDepth)
            {
                GenerateBox(curve, va, vb);
                va = vb;
                vb = nextPoint;
                totalAngleChange = 0;
                mergedLength = 0;
            }
            else
            {
                vb = nextPoint;
            }
        }

        //Generate the last box
        GenerateBox(curve, va, vb);
    }
}
