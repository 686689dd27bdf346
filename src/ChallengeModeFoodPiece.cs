/*
 * A food piece loses value when eaten and passes the eaten amount to its parent ChallengeModeFood.
 * When emptied, it reports a run-out, frees its listed child pieces as physics bodies, and
 * deactivates.
 */
using UnityEngine;



public class ChallengeModeFoodPiece : MonoBehaviour {
    [Header("Properties")]
    public float m_FoodPieceValue;
    [SerializeField]
    GameObject m_FoodParent;
    [SerializeField]
    GameObject[] m_FoodChilds;

    ChallengeModeFood ChallengeModeFoodScript;

	// Use this for initialization
	void Start () {
        ChallengeModeFoodScript = m_FoodParent.GetComponent<ChallengeModeFood>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BreakConnection()
    {
        transform.SetParent(m_FoodParent.transform);
        GetComponent<Rigidbody>().isKinematic = false;
    }

    public void EatFood(float _Value)
    {
        // The parent is charged at most the remaining value: a bite of 5 on a piece holding 3
        // lowers the total by 3.
        ChallengeModeFoodScript.EatFood(Mathf.Min(m_FoodPieceValue, _Value));
        m_FoodPieceValue -= _Value;

        if (m_FoodPieceValue <= 0f)
        {
            ChallengeModeFoodScript.FoodRunOut(this.gameObject);
            foreach (GameObject Child in m_FoodChilds)
            {
                Child.GetComponent<ChallengeModeFoodPiece>().BreakConnection();
            }
            this.gameObject.SetActive(false);
        }
    }
}
