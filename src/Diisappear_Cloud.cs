using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Hides this platform whenever the player's y is above its own, and shows it again when the player
/// is at or below it.
/// </summary>
public class Diisappear_Cloud : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //플레이어가 발판보다 위에 있다면 발판을 끔
        if (player.transform.position.y - transform.position.y > 0)
        {
            GetComponent<Renderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
        }
        else
        {
            GetComponent<Renderer>().enabled = true;
            GetComponent<Collider2D>().enabled = true;
        }
    }
}
