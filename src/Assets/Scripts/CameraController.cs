/*
 * Keeps the camera trailing the player at a fixed offset. Start builds the tiles, then after a
 * 1.3-second wait records the camera-to-player offset and starts the player. From then on
 * LateUpdate follows the player, and holds the last saved position once the player is dead.
 */
using System.Collections;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset, saveCameraPosition, savePlayerPosition;

    void Start()
    {
        TileManager.Instance.CreateTiles();
        StartCoroutine(StartCamera());
    }
    public IEnumerator StartCamera()
    {
        yield return new WaitForSeconds(1.3f);
        offset = transform.position - player.transform.position;
        PlayerScript.Instance.StartPlayer();

    }
    void LateUpdate()
    {
        if (PlayerScript.Instance.isEnabled())
        {
            if (!GameObject.Find("Player").GetComponent<PlayerScript>().isDead)
            {
                transform.position = player.transform.position + offset;
                saveCameraPosition = transform.position;
            }
            else
            {
                transform.position = saveCameraPosition;
            }
        }
    }
}
