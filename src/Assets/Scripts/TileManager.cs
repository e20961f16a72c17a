/*
 * Lays the game's path. CreateTiles spawns tilesNumber tiles, each a copy of the left or right
 * prefab placed two units further in z and one unit to that side of the previous tile, with a
 * one-in-four chance of a gem one unit above it. Instance finds the scene's manager on first use.
 */
using UnityEngine;

public class TileManager : MonoBehaviour
{
    public GameObject currentTile, leftTilePrefab, rightTilePrefab, gemPrefab;
    public int tilesNumber = 400;

    private static TileManager instance;

    public static TileManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<TileManager>();
            }
            return instance;
        }
    }

    public void CreateTiles()
    {
        for (int i = 0; i < tilesNumber; i++)
        {
            SpawnTile();
        }
    }

    private void SpawnTile() // each tile overlaps the one before, one step to the left or to the right
    {
        int direction = Random.Range(0, 2);
        GameObject tile = Instantiate(direction == 0 ? leftTilePrefab : rightTilePrefab);
        // Tiles are 3 long, so each overlaps the previous one by 1 in z. From CurrentTile at (0.5,
        // 0, 2.5), a left step gives (-0.5, 0, 4.5).
        tile.transform.position = currentTile.transform.position + new Vector3(direction == 0 ? -1 : 1, 0, 2);
        if (Random.Range(0, 4) == 0) // a gem on some tiles
        {
            GameObject gem = Instantiate(gemPrefab);
            gem.transform.position = tile.transform.position + new Vector3(0, 1, 0);
        }
        currentTile = tile;
    }
}
