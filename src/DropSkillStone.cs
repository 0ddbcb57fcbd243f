/*
 * A MonoBehaviour component whose Start and Update methods do no work.
 */
using UnityEngine;

public class DropSkillStone : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
