/*
 * Builds a flat rectangular grid of copies of the Square prefab, spaced by the prefab's rendered
 * size, and maps grid positions to world coordinates. Columns grow along +X and rows along -Z.
 */
using UnityEngine;

//grid manager

public class GridManager : MonoBehaviour
{
    public GameObject Square;
    public int gridWidth; 
    public int gridHeight;
    public float objectWidth;
    public float objectHeight;

    public void setSize()
    {
        // Spacing comes from the renderer bounds on X and Z, so this must run before
        // calcWorldCoord, as Start does.
        objectWidth = Square.renderer.bounds.size.x;
        objectHeight = Square.renderer.bounds.size.z;
    }

    private Vector3 calcInitPos()
    {
        return new Vector3(0, 0, 0);
    }

    public Vector3 calcWorldCoord(Vector2 gridPos)
    {
        var initialPos = calcInitPos();
        var posX = initialPos.x + gridPos.x * objectWidth;
        // Example: with 2 by 2 tiles, grid (3, 1) maps to world (6, 0, -2).
        var posZ = initialPos.z - gridPos.y * objectHeight;
        return new Vector3(posX, 0, posZ);
    }

    private void createGrid() {
        var parentObj = new GameObject("HexGrid");
        for (float i = 0; i < gridHeight; i++) {
            for (float j = 0; j < gridWidth; j++) {
                var tile = (GameObject)Instantiate(Square);
                var hexPos = new Vector2(j, i);
                tile.transform.position = calcWorldCoord(hexPos);
                tile.transform.parent = parentObj.transform;
            }
        }
    }

    private void Start()
    {
        setSize();
        createGrid();
    }
}
