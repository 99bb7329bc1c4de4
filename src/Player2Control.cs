/*
 * Turns presses of U, I, O, P, J, K and L into punch and guard commands on the InputCommond
 * component of the same object, checking every key once per frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player2Control : MonoBehaviour {

    private InputCommond _inputCommond;

    private void Awake() {
        _inputCommond = transform.GetComponent<InputCommond>();
    }

	// Update is called once per frame
	void Update () {
        // Without an InputCommond found in Awake, every key press is ignored.
        if (_inputCommond != null) {
            if (Input.GetKeyDown(KeyCode.U)) {
                _inputCommond.AddInputCommond(CommondType.CrossLeft);
            }
            if (Input.GetKeyDown(KeyCode.I)) {
                _inputCommond.AddInputCommond(CommondType.CrossRight);
            }
            if (Input.GetKeyDown(KeyCode.O)) {
                _inputCommond.AddInputCommond(CommondType.HookLeft);
            }
            if (Input.GetKeyDown(KeyCode.P)) {
                _inputCommond.AddInputCommond(CommondType.HookRight);
            }
            if (Input.GetKeyDown(KeyCode.J)) {
                _inputCommond.AddInputCommond(CommondType.UpHookLeft);
            }
            if (Input.GetKeyDown(KeyCode.K)) {
                _inputCommond.AddInputCommond(CommondType.UpHookRight);
            }
            // L is the only key read while held, opening the guard on press and closing it on
            // release; the else-if keeps one frame from queuing both.
            if (Input.GetKeyDown(KeyCode.L)) {
                _inputCommond.AddInputCommond(CommondType.GuardOpen);
            } else if (Input.GetKeyUp(KeyCode.L)) {
                _inputCommond.AddInputCommond(CommondType.GuardClose);
            }
        }
    }
}
