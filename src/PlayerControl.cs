/*
 * Reads the first player's keys each frame and queues the matching punch, movement, dodge and
 * guard commands on the InputCommond attached to the same object. Keyboard input is dropped on any
 * frame where the pointer is over a UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour {

    private InputCommond _inputCommond;

    private void Awake() {
        _inputCommond = transform.GetComponent<InputCommond>();
    }

    // Update is called once per frame
    void Update () {
		// Needs an EventSystem in the scene; while the pointer is over UI nothing is queued,
		// including a GuardClose from releasing Space.
		if (EventSystem.current.IsPointerOverGameObject()) {
            return;
        }

        // Each key is checked on its own, so several keys pressed in one frame queue several
        // commands in the order they are listed here.
        if (_inputCommond != null) {
            if (Input.GetKeyDown(KeyCode.Q)) {
                _inputCommond.AddInputCommond(CommondType.CrossLeft);
            }
            if (Input.GetKeyDown(KeyCode.W)) {
                _inputCommond.AddInputCommond(CommondType.CrossRight);
            }
            if (Input.GetKeyDown(KeyCode.S)) {
                _inputCommond.AddInputCommond(CommondType.MoveBehind);
            }
            if (Input.GetKeyDown(KeyCode.A)) {
                _inputCommond.AddInputCommond(CommondType.MoveLeft);
            }
            if (Input.GetKeyDown(KeyCode.D)) {
                _inputCommond.AddInputCommond(CommondType.MoveRight);
            }
            if (Input.GetKeyDown(KeyCode.E)) {
                _inputCommond.AddInputCommond(CommondType.HookLeft);
            }
            if (Input.GetKeyDown(KeyCode.R)) {
                _inputCommond.AddInputCommond(CommondType.HookRight);
            }
            if (Input.GetKeyDown(KeyCode.T)) {
                _inputCommond.AddInputCommond(CommondType.UpHookLeft);
            }
            if (Input.GetKeyDown(KeyCode.Y)) {
                _inputCommond.AddInputCommond(CommondType.UpHookRight);
            }
            if (Input.GetKeyDown(KeyCode.X)) {
                _inputCommond.AddInputCommond(CommondType.Dodge);
            }
            // Space pairs GuardOpen on press with GuardClose on release, as two separate checks.
            if (Input.GetKeyDown(KeyCode.Space)) {
                _inputCommond.AddInputCommond(CommondType.GuardOpen);
            }
            if (Input.GetKeyUp(KeyCode.Space)) {
                _inputCommond.AddInputCommond(CommondType.GuardClose);
            }
        }
    }
}
