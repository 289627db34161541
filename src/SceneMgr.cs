/*
 * Loads the Main scene as soon as its object starts.
 */
using UnityEngine;

public class SceneMgr : MonoBehaviour
{
    void Start() {
        Application.LoadLevel("Main");
    }

    void Update() {
    }
}
