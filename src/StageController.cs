/*
 * On a collision with the assigned player object, loads the next scene by stage: 1 goes to
 * TileScene, 2 goes to TileScene2, and any other value goes to ClearScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageController : MonoBehaviour
{
    public int stage;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Collisions with any other object change nothing.
        if (collision.gameObject == player)
        {
            switch(stage)
            {
                case 1:
                    SceneManager.LoadScene("TileScene");
                    break;
                case 2:
                    SceneManager.LoadScene("TileScene2");
                    break;
                default :
                    SceneManager.LoadScene("ClearScene");
                    break;
            }
        }
    }
}
