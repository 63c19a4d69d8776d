/*
 * Builds a one-unit textured square mesh at runtime, coloured through vertex colours. Create makes
 * a new GameObject and calls Setup, which adds the renderer and filter and owns the generated
 * mesh. The mesh is freed again when the component is destroyed.
 */
using UnityEngine;

public class Quad : MonoBehaviour {

    private Material _material;
    private MeshFilter _meshFilter;
    private MeshRenderer _meshRenderer;
    private Color _color;

    public Quad Setup(Material material, Color color = default(Color)) {
        _material = material;

        _meshRenderer = gameObject.AddComponent<MeshRenderer>();
        _meshRenderer.sharedMaterial = _material;

        _meshFilter = gameObject.AddComponent<MeshFilter>();
        _meshFilter.sharedMesh = new Mesh();
        _meshFilter.sharedMesh.Clear();

        Vector3[] vertices = new Vector3[4];
        Vector3[] normals = new Vector3[4];
        Vector2[] uvs = new Vector2[4];
        // Corners are listed counter-clockwise from bottom-left, centred on the origin in the XY
        // plane.
        vertices[0] = new Vector3(-0.5f, -0.5f, 0);
        vertices[1] = new Vector3(0.5f, -0.5f, 0);
        vertices[2] = new Vector3(0.5f, 0.5f, 0);
        vertices[3] = new Vector3(-0.5f, 0.5f, 0);
        for (int i = 0; i < 4; i++) {
            normals[i] = Vector3.back; // 0, 0, -1
        }
        uvs[0] = new Vector2(0, 0);
        uvs[1] = new Vector2(1, 0);
        uvs[2] = new Vector2(1, 1);
        uvs[3] = new Vector2(0, 1);
        _meshFilter.sharedMesh.vertices = vertices;
        _meshFilter.sharedMesh.normals = normals;
        _meshFilter.sharedMesh.uv = uvs;

        int[] indices = new int[6];
        // Triangles (2,1,0) and (3,2,0) wind clockwise when seen from -Z, so the front face
        // matches the -Z normals.
        indices[0] = 2;
        indices[1] = 1;
        indices[2] = 0;
        indices[3] = 3;
        indices[4] = 2;
        indices[5] = 0;
        _meshFilter.sharedMesh.triangles = indices;

        _color = color;
        // default(Color) is transparent black (0,0,0,0), so a caller asking for exactly that
        // colour gets white instead.
        if (_color == default(Color)) {
            _color = Color.white;
        }
        Color[] colors = new Color[4];
        colors[0] = _color;
        colors[1] = _color;
        colors[2] = _color;
        colors[3] = _color;
        _meshFilter.sharedMesh.colors = colors;

        return this;
    }

    /// <summary>
    /// Unlike Setup, no white substitution happens here; before Setup runs, only the stored colour
    /// changes.
    /// </summary>
    public void SetColor(Color c) {
        _color = c;
        Color[] colors = new Color[4];
        colors[0] = c;
        colors[1] = c;
        colors[2] = c;
        colors[3] = c;
        if (_meshFilter != null && _meshFilter.sharedMesh != null) {
            _meshFilter.sharedMesh.colors = colors;
        }
    }

    public Color GetColor() {
        return _color;
    }

    public static Quad Create(Material material, Color color = default(Color)) {
        if (material == null) {
            return null;
        }
        GameObject go = new GameObject("Quad");
        if (color == default(Color)) {
            color = Color.white;
        }
        return go.AddComponent<Quad>().Setup(material, color);
    }

    private void OnDestroy() {
        if (_meshFilter != null) {
            // The mesh was created with new Mesh() for this quad alone, so it is destroyed here
            // rather than left behind.
            Destroy(_meshFilter.sharedMesh);
        }
    }

}
