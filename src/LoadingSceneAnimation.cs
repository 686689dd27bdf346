using UnityEngine;

/// <summary>
/// This component has empty Start and Update methods and does nothing by itself.
/// </summary>
public class LoadingSceneAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
