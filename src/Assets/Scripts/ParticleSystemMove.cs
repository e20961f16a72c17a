/*
 * Moves this object along with the player in Update, using the offset between them measured 1.3
 * seconds after Start. While the player is enabled and alive, the object copies the player's
 * position plus the offset and saves it; after death it stays at the saved position.
 */
using System.Collections;
using UnityEngine;

public class ParticleSystemMove : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset, saveSystemPosition, savePlayerPosition;

    void Start()
    {
        StartCoroutine(StartParticleSystem());
    }
    public IEnumerator StartParticleSystem()
    {
        yield return new WaitForSeconds(1.3f);
        offset = transform.position - player.transform.position;

    }
    void Update()
    {
        if (PlayerScript.Instance.isEnabled())
        {
            if (!GameObject.Find("Player").GetComponent<PlayerScript>().isDead)
            {
                transform.position = player.transform.position + offset;
                saveSystemPosition = transform.position;
            }
            else
            {
                transform.position = saveSystemPosition;
            }
        }
    }
}
