/*
 * A hidden item that, until found, plays a mouse path at random intervals of 15 to 50 seconds. On
 * its first trigger contact it reports itself to the game controller as a found item.
 */
using UnityEngine;

public class EasterEgg : MonoBehaviour {
    [Header("Weapon")]
    public GameObject m_GameIconPrefab;
    public Sprite m_DisplayImage, m_DisplayName;
    public int m_InitialCount;

    [Header("Mouse")]
    public MousePath m_MousePathScript;

    [HideInInspector]
    public bool isActivated;
    float __MousePathTimer;

    // Use this for initialization
    void Start () {
        __MousePathTimer = Random.Range(15f, 50f);
    }
	
	// Update is called once per frame
	void Update () {
        if (!isActivated) {            
            __MousePathTimer -= Time.deltaTime;
            if (__MousePathTimer <= 0 ) {
                m_MousePathScript.PlayMousePath();
                __MousePathTimer = Random.Range(15f, 50f);
            }
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (!isActivated)
        {
            // Setting isActivated first stops both later trigger reports and the mouse timer.
            isActivated = true;
            GlobalGameVariables.m_GameController.FoundNewItem(this.gameObject, other.transform.position);
        }
    }
}
