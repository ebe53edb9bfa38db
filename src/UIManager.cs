using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows one of four instruction panels chosen by explain. The panels are refreshed every frame,
/// and the value is changed by the Next and Prev button handlers.
/// </summary>
public class UIManager : MonoBehaviour
{
    //보여줄 설명
    int explain = 1;
    public GameObject explain1;
    public GameObject explain2;
    public GameObject explain3;
    public GameObject explain4;

    //버튼
    public Button next_btn, prev_btn, start_btn;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void Next()
    {
        // There is no bounds check here; a value outside 1 to 4 matches no case and leaves the
        // panels as they were.
        explain++;
    }

    public void Prev()
    {
        explain--;
    }

    public void GameStart()
    {
        SceneManager.LoadScene("Stage1");
    }

    // Update is called once per frame
    void Update()
    {
        switch(explain) //설명 GameObject 활성화
        {
            case 1:
                explain1.SetActive(true);
                explain2.SetActive(false);
                explain3.SetActive(false);
                explain4.SetActive(false);
                //버튼
                next_btn.gameObject.SetActive(true);
                // Prev is hidden only on page 1 and shown on page 2; pages 3 and 4 leave it unchanged.
                prev_btn.gameObject.SetActive(false);
                break;
            case 2:
                explain1.SetActive(false);
                explain2.SetActive(true);
                explain3.SetActive(false);
                explain4.SetActive(false);
                //버튼
                prev_btn.gameObject.SetActive(true);
                break;
            case 3:
                explain1.SetActive(false);
                explain2.SetActive(false);
                explain3.SetActive(true);
                explain4.SetActive(false);
                next_btn.gameObject.SetActive(true);
                break;
            case 4:
                explain1.SetActive(false);
                explain2.SetActive(false);
                explain3.SetActive(false);
                explain4.SetActive(true);
                //버튼
                next_btn.gameObject.SetActive(false);
                // Start appears once page 4 is reached and is never hidden again by this script.
                start_btn.gameObject.SetActive(true);
                break;

        }
    }
}
