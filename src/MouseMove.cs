/*
 * Moves the object away from its starting position by the mouse position, so the screen center
 * gives no offset.
 */
using UnityEngine;
public class MouseMove : MonoBehaviour {
 
    Vector3 _originalPos;
    [SerializeField]
    private float _sensitivity = 0.5f; 
	
	void Start () {
        _originalPos = transform.position;
	}
	
	void Update () {
        Vector3 _mouseP = Input.mousePosition;
        _mouseP.x /= Screen.width;
        _mouseP.y /= Screen.height;

        // Shifts the 0..1 screen fraction to -0.5..0.5, so each edge gives ±sensitivity after the
        // doubling below.
        _mouseP.x = _mouseP.x - 0.5f;
        _mouseP.y = _mouseP.y - 0.5f;

        _mouseP *= 2 * _sensitivity;

        transform.position = _originalPos + _mouseP;
	}
}
