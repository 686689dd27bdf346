using UnityEngine;

/// <summary>
/// Mouth trigger on a child of a TikusKecil, reporting food entering and leaving its reach.
/// </summary>
public class MouseMouth : MonoBehaviour
{
    private TikusKecil m_TikusScript;

    // Start is called before the first frame update
    void Start()
    {
        // The mouth must be a direct child of the object holding TikusKecil.
        m_TikusScript = transform.parent.GetComponent<TikusKecil>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Food"))
        {
            m_TikusScript.FoodDetected(other.gameObject);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Food"))
        {
            // Exit gives no object, so the parent is told only that some food left.
            m_TikusScript.FoodUndetected();
        }
    }
}
