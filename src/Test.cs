using UnityEngine;

/// <summary>
/// Each lifecycle method only assigns a local variable, so this component changes no state.
/// </summary>
public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int a = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable() {
		int a = 1;
	}
	
	void OnDisable() {
		int a = 0;
	}
}
