using UnityEngine;

/// <summary>
/// An empty component that holds no state and reacts to nothing.
/// </summary>
public class RouletteController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
