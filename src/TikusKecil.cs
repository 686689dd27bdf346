/*
 * Drives a mouse enemy along a chain of path points and then to food, eating it until hits kill
 * it. While running, it lerps between randomly offset points picked from each point's successors.
 * With no successor left, it seeks food, asking the food object for a piece each time a walk
 * finishes, and goes idle when none is returned. FoodDetected switches it to eating, and
 * FoodUndetected returns it to seeking. Hit takes life and awards points. Death launches the body
 * and destroys it two seconds later, and big mice show a life meter on the gameplay canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class TikusKecil : MonoBehaviour
{
	[Header("Mouse Properties")]
	[SerializeField] private float MouseSpeed;
	[SerializeField] private Animator m_MouseAnimator;
	[SerializeField] private Transform m_MouseMouthPos;
	[SerializeField] private MouseSize m_MouseSize;
	/// <summary>
	/// Starting life. Each hit subtracts 25 or 50, so a life of 100 takes four small-mouse hits.
	/// </summary>
	[SerializeField] private float MouseLife;
	/// <summary>
	/// Amount passed to EatFood on each bite.
	/// </summary>
	[SerializeField] private float _EatValue = 5;
	private float ActualMouseLife;	

	[Header("Life Meter")]
	[SerializeField] private GameObject m_LifeMeterPanel;

	[SerializeField] private Image m_LifeSliderImage;
	
	/// <summary>
	/// Must be set before Start, since PrepareForNextPath reads it there. Together with _PrevPoint,
	/// it sets the first walk's start and target.
	/// </summary>
	[HideInInspector]
	public GameObject m_NextPathPoint;
	[HideInInspector]
	public Vector3 _PrevPoint;
	private Vector3 _NextPoint;
	/// <summary>
	/// Start time and length of the current walk. Update's lerp fraction is the elapsed time
	/// divided by _WalkTime.
	/// </summary>
	private float _StartTime;
	private float _WalkTime;
	private float dist;
	private MouseState m_MouseState;

	private GameObject m_Food;
	private GameObject m_FoodPiece;
	private GameObject newFoodEatAnim;
	/// <summary>
	/// Countdown to the next bite while eating.
	/// </summary>
	private float _EatTimer;

	private AudioSource m_MouseAudioSource;
	private Rigidbody MouseRB;
	/// <summary>
	/// Cleared on death. This stops movement and eating in Update and keeps Hit's death steps from
	/// running twice.
	/// </summary>
	private bool isLive = true;

	private enum MouseSize
	{
		msSmall,
		msBig
	}

	private enum MouseState
	{
		msIdle,
		msWalk,
		msRun,
		msEat,
		msDead,
		msSeekForFood,
		msOutOfScreen
	}

	// Use this for initialization
	void Start()
	{
		// Needs an AudioSource and a Rigidbody on the same object.
		m_MouseAudioSource = gameObject.GetComponent<AudioSource>();
		m_MouseAudioSource.Play();

		MouseRB = gameObject.GetComponent<Rigidbody>();
		m_MouseState = MouseState.msRun;
		m_Food = GlobalGameVariables.m_GameController.m_CurrentChallengeModeFood;
		PrepareForNextPath();

		ActualMouseLife = MouseLife;
		
		if (m_MouseSize == MouseSize.msBig)
		{
			// Moves the meter under the gameplay canvas, then resets its scale and rotation.
			m_LifeMeterPanel.transform.SetParent(GlobalGameVariables.m_GameController.m_GamePlayCanvas.transform);
			m_LifeMeterPanel.transform.localScale = new Vector3(1, 1, 1);
			m_LifeMeterPanel.transform.eulerAngles = Vector3.zero;
			m_LifeSliderImage.fillAmount = 1f;            
		}
	}

	void PrepareForNextPath()
	{
		// The target is the path point shifted along its right axis by a random amount between
		// -LeftWidth and RightWidth, so mice spread across the path.
		_NextPoint = m_NextPathPoint.transform.position + m_NextPathPoint.transform.right * Random.Range(-m_NextPathPoint.GetComponent<ChallengeModeMousePathPoint>().LeftWidth, m_NextPathPoint.GetComponent<ChallengeModeMousePathPoint>().RightWidth);
		// Keeps this height for later walks toward food.
		_LastYPos = _NextPoint.y;
		transform.LookAt(_NextPoint);
		dist = Vector3.Distance(_PrevPoint, _NextPoint);
		_StartTime = Time.time;
		// Gives constant speed: 3 units at a speed of 2 takes 1.5 seconds.
		_WalkTime = dist / MouseSpeed;
	}

	private float _LastYPos;
	void Update()
	{
		if (m_MouseSize == MouseSize.msBig)
		{
			// Keeps the meter on screen 0.15 units above the mouse.
			m_LifeMeterPanel.transform.position = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y + 0.15f, transform.position.z));
		}

		if (isLive)
		{

		
		if (m_MouseState == MouseState.msRun || m_MouseState == MouseState.msSeekForFood)
			{			
				if (Time.time <= _StartTime + _WalkTime)
				{
					// 0.75 seconds into a 1.5 second walk, the fraction is 0.5, so the mouse is
					// halfway.
					transform.position = Vector3.Lerp(_PrevPoint, _NextPoint, (Time.time - _StartTime) / _WalkTime);
				}
				else
				{
					if (m_MouseState == MouseState.msRun)
					{
						ChallengeModeMousePathPoint _Point = m_NextPathPoint.GetComponent<ChallengeModeMousePathPoint>();
						// A point with no successors ends the path.
						if (_Point.m_NextPoints.Length > 0)
						{
							_PrevPoint = _NextPoint;
							// The int form of Random.Range excludes the upper bound, so every
							// index is valid.
							m_NextPathPoint = _Point.m_NextPoints[Random.Range(0, _Point.m_NextPoints.Length)];
							PrepareForNextPath();
						}
						else
						{
							// The walk time has already run out, so the next frame goes straight
							// to seeking food.
							m_MouseState = MouseState.msSeekForFood;
						}
					}
					else if (m_MouseState == MouseState.msSeekForFood)
					{
						// Asked once per finished walk, from the food captured in Start.
						m_FoodPiece = m_Food.GetComponent<ChallengeModeFood>().ShowMeNewFood();

						if (m_FoodPiece != null)
						{
							m_MouseAnimator.SetTrigger("Run");
							_PrevPoint = transform.position;
							
							// The target keeps the path height, so the mouse walks flat toward the
							// piece.
							_NextPoint = new Vector3(m_FoodPiece.transform.position.x, _LastYPos, m_FoodPiece.transform.position.z) ;
							dist = Vector3.Distance(_PrevPoint, _NextPoint);
							// Once within 0.05 of that flat point, it aims at the piece itself,
							// height included.
							if(dist <= 0.05f)
							{
								_PrevPoint = transform.position;
								_NextPoint = m_FoodPiece.transform.position;
								dist = Vector3.Distance(_PrevPoint, _NextPoint);
							}
							
							transform.LookAt(_NextPoint);
							_StartTime = Time.time;
							_WalkTime = dist / MouseSpeed;

						}
						else
						{
							m_MouseAnimator.SetTrigger("Makan");
							// Idle matches no movement branch, so the mouse stops.
							m_MouseState = MouseState.msIdle;
						}

					}
				}
			}
			else if (m_MouseState == MouseState.msEat)
			{
				// One bite every 0.5 seconds. If the piece has gone inactive, the mouse returns to
				// seeking.
				if (_EatTimer <= 0)
				{
					if (m_FoodPiece.activeInHierarchy)
					{
						m_FoodPiece.GetComponent<ChallengeModeFoodPiece>().EatFood(_EatValue);
						// Adding rather than setting carries over any time overshot below zero.
						_EatTimer += 0.5f;
					}
					else
					{
						FoodUndetected();
					}
				}
				else
				{
					_EatTimer -= Time.deltaTime;
				}
			}
		}
	}

	public void FoodUndetected()
	{
		// Hides the eating effect, if one was made, before returning to seeking.
		if (newFoodEatAnim != null)
		{
			newFoodEatAnim.SetActive(false);
		}
		m_MouseState = MouseState.msSeekForFood;
	}

	public void FoodDetected(GameObject theFoodPiece)
	{
		m_FoodPiece = theFoodPiece;
		m_MouseState = MouseState.msEat;
		// The first bite comes 0.5 seconds after detection.
		_EatTimer = 0.5f;
		if (newFoodEatAnim == null)
		{
			// The effect is made once under the mouth point, then reused by toggling it.
			newFoodEatAnim = Instantiate(m_Food.GetComponent<ChallengeModeFood>().m_FoodEatAnimPrefab, m_MouseMouthPos);
		}
		else
		{
			newFoodEatAnim.SetActive(true);
		}

		transform.LookAt(m_FoodPiece.transform.position);
		m_MouseAnimator.SetTrigger("Makan");
	}

	void MouseGone()
	{
		Destroy(gameObject);
	}

    public void Hit(Vector3 HitPoint)
    {
    		m_MouseAudioSource.Play();
    		
        switch (m_MouseSize)
        {
            case MouseSize.msSmall:
                // A small mouse gives 25 points and loses 25 life per hit, and reports 25 on
                // death.
                GlobalGameVariables.m_GameController.GrabNewPoint(25,  HitPoint);
                ActualMouseLife -= 25;
            		// isLive makes later hits on a dead mouse skip the kill report.
            		if (ActualMouseLife <= 0 && isLive)
                {
                		isLive = false;
                    m_MouseAnimator.SetBool("Mati", true);
                    GlobalGameVariables.m_GameController.ChallengeModeMouseKill(25);
                    // Turning off kinematic hands the body to physics, which throws it up and back
                    // before MouseGone destroys it.
                    GetComponent<Rigidbody>().isKinematic = false;
                    GetComponent<Rigidbody>().velocity = new Vector3(0, 2f, -0.5f);
					Invoke("MouseGone", 2f);
                }
                break;

            case MouseSize.msBig:
                GlobalGameVariables.m_GameController.GrabNewPoint(50, HitPoint);
                ActualMouseLife -= 50;
                // Shows the remaining fraction: 50 of 100 gives 0.5.
                m_LifeSliderImage.fillAmount = ActualMouseLife / MouseLife;
            		if (ActualMouseLife <= 0 && isLive)
                {
                		isLive = false;
                    m_MouseAnimator.SetBool("Mati", true);
                    GlobalGameVariables.m_GameController.ChallengeModeMouseKill(500);
                    GetComponent<Rigidbody>().isKinematic = false;
                    GetComponent<Rigidbody>().velocity = new Vector3(0, 2f, -0.5f);
					Invoke("MouseGone", 2f);
                }
                break;
        }
    }

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.CompareTag("Weapon"))
		{			
			// Only a weapon moving faster than 0.5 units per second hurts, so a resting weapon
			// doesn't.
			if(other.GetComponent<Rigidbody>().velocity.magnitude > 0.5f)
			{
				Hit(other.transform.position);
			}
		}
		else if (m_MouseState == MouseState.msSeekForFood && other.transform.CompareTag("Food"))
		{
		}
	}
	
	
	
	void OnDestroy()
	{
		// A big mouse's meter sits under the canvas, not under this object, so it is removed here.
		if(m_LifeMeterPanel != null)
			Destroy(m_LifeMeterPanel);
	}
}
