using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

public class LightBlink : MonoBehaviour
{
    public bool blink=true; //true : 밝기 증가, false : 밝기 감소
    public float maxIntencity = 5.0f; //최대 밝기
    Light2D l2d; //라이트의 intensity 값을 얻기위한 Light2D
    // Start is called before the first frame update
    void Start()
    {
        l2d = this.gameObject.GetComponent<Light2D>();    
    }

    // Update is called once per frame
    void Update()
    {
        // When a step overshoots the range, clamp to the nearest bound and reverse direction.
        // Since the rate is maxIntencity per second, one sweep from 0 to max takes about one
        // second.
        if(l2d.intensity<0 || l2d.intensity > maxIntencity) //밝기 0..maxIntencity 설정
        {
            if (l2d.intensity < 0)
                l2d.intensity = 0; //밝기 0으로 보정
            else
                l2d.intensity = maxIntencity;  //최대 밝기로 보정
            blink = !blink; //방향 전환
        }
        if(blink) 
            l2d.intensity += Time.deltaTime*maxIntencity;
        else
            l2d.intensity -= Time.deltaTime * maxIntencity;
    }
}
