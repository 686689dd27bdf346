using UnityEngine;
using UnityEngine.UI;

public class BlinkingScript : MonoBehaviour
{
    Image BlinkingImage;

    // Use this for initialization
    void Start()
    {
        BlinkingImage = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha cycles 0 to 1 to 0 over two seconds; RGB is kept.
        BlinkingImage.color = new Color(BlinkingImage.color.r, BlinkingImage.color.g, BlinkingImage.color.b, Mathf.PingPong(Time.time, 1));
    }
}
