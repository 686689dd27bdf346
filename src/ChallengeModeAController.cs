/*
 * Holds the settings of one challenge-mode level and starts play once MainGameController has
 * copied them into the shared GameController. StartIntroAnimation runs GameStart straight away,
 * which drives the shared camera, music, player hand and game state through GlobalGameVariables,
 * so MainGameController.Start must already have filled those globals.
 */
using UnityEngine;

public class ChallengeModeAController : MonoBehaviour
{
    const int _TIME_SECONDS = 180;

    [Header("Gameplay")]
    public Transform m_InitialCameraTransform;

    [Header("Level Properties")]
    public Transform m_FoodPosition;
    public GameObject[] m_MousePathsGroup;
    public Sprite m_LooseImage;

    [Header("Level Objective(s)")]
    public string[] m_ObjectiveHint;
    public Transform m_ObjectivePos;

    [Header("Weapons")]
    public GameObject[] m_Weapons;
    public int[] m_WeaponsCount;

    private bool m_GameStart;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartIntroAnimation()
    {
        GameStart();
    }

    void GameStart()
    {
        // The camera is detached from its parent first so that the world position and rotation set
        // below are not offset by a parent transform.
        GlobalGameVariables.m_MainGameController.m_MainCamera.transform.SetParent(null);
        GlobalGameVariables.m_MainGameController.m_MainCamera.transform.localScale = new Vector3(1f, 1f, 1f);

        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.clip = GlobalGameVariables.m_GameController.m_NormalBGM;
        GlobalGameVariables.m_MainGameController.m_BGMAudioSource.Play();

        GlobalGameVariables.m_MainGameController.m_MainCamera.transform.position = m_InitialCameraTransform.transform.position;
        GlobalGameVariables.m_MainGameController.m_MainCamera.transform.rotation = m_InitialCameraTransform.transform.rotation;

        GlobalGameVariables.m_MainGameController.m_PlayerHand.SetActive(true);
        GlobalGameVariables.m_MainGameController.m_Bowo.SetActive(false);
        GlobalGameVariables.m_MainGameController.GameStart();
        // Set after MainGameController.GameStart, which resets the state to gsUndefied; in the
        // other order the state would stay undefined.
        GlobalGameVariables.m_GameController.m_GameState = GameController.GameState.gsPlayNormalTime;

        m_GameStart = true;
    }

    public void DestroyLevel()
    {
        Destroy(this.gameObject);
    }
}
