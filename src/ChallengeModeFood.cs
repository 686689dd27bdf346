/*
 * Tracks a food item made of pieces. Start sums the pieces' values as the full amount. Pieces then
 * report eaten amounts and run-outs, and the game controller is told the remaining fraction and
 * when the last piece is gone.
 */
using System.Collections.Generic;
using UnityEngine;



public class ChallengeModeFood : MonoBehaviour {
    [Header("Properties")]
    [SerializeField]
    List<GameObject> m_FoodPieces = new List<GameObject>();

    public GameObject m_FoodEatAnimPrefab;
    public Sprite m_FoodImage;

    float _FoodTotalValue;
    [HideInInspector]
    public float _CurrentFoodValue;
    int _FoodPieceCount;


    void Start()
    {
        _FoodPieceCount = m_FoodPieces.Count;
        _FoodTotalValue = 0f;
        foreach(GameObject piece in m_FoodPieces)
        {
            _FoodTotalValue += piece.GetComponent<ChallengeModeFoodPiece>().m_FoodPieceValue;
        }
        _CurrentFoodValue = _FoodTotalValue;
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void EatFood(float _Value)
    {
        _CurrentFoodValue -= _Value;
        // Reports the remaining fraction: 30 left of 120 gives 0.25.
        GlobalGameVariables.m_GameController.ChallengeModeFoodValue(_CurrentFoodValue / _FoodTotalValue);
    }

    public void FoodRunOut(GameObject _FoodPiece)
    {
        if(_FoodPieceCount == 1)
        {
            _FoodPieceCount = 0;
            GlobalGameVariables.m_GameController.ChallengeModeOutOfFood();
        }
        else
        {
            _FoodPieceCount --;
        }
    }

    public GameObject ShowMeNewFood()
    {
        GameObject bestPiece = null;
        // Picks the active piece with the highest world z. Returns null when no piece is active.
        float highestZ = float.MinValue;

        foreach (GameObject child in m_FoodPieces)
        {
            if(child.activeInHierarchy)
                if (child.transform.position.z > highestZ)
                {
                    highestZ = child.transform.position.z;
                    bestPiece = child;
                }
        }

        return bestPiece;
    }
}
