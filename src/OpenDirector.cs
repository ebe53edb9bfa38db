using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenDirector : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // A left mouse click on the title screen opens the instruction scene.
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("ExplainScene");
        }
    }
}
