using UnityEngine;
using UnityEngine.SceneManagement;

public class ExplainDirector : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // A left mouse click on the instruction screen starts the first stage.
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("Stage1");
        }
    }
}
