/*
 * Drag scroller: moving the pointer left raises a target offset, clamped to 0 through maxDistance.
 * The shown offset eases toward it with SmoothDamp and is mapped to the object's x.
 */
using UnityEngine;

public class MoveSlider : MonoBehaviour {
	
	
	public float maxDistance = 100;
	
	private float dragStartX = 0;
	private float oldOffsetX;
	private float scrollOffsetX = 0;
	private float dragLengthX = 0;
	
	private float velocityX = 100;
	
	private bool isDragging = false;
	private bool isPressing = false;
	
	void Start () {
	}
	
        
	void Update(){

		if(Input.GetMouseButtonDown(0) && isDragging == false){
			dragStartX = -Input.mousePosition.x;
			oldOffsetX = scrollOffsetX;
			isDragging = true;
			isPressing = true;
		}
		
		if(Input.GetMouseButton (0) && isDragging == true){
			// This is the old offset plus how far the pointer has moved left. Offset 20, pressed
			// at 300 and now at 250, gives 70.
			dragLengthX = oldOffsetX - Input.mousePosition.x - dragStartX;
		}
		
		if(Input.GetMouseButtonUp(0)){
			isDragging = false;
		}
		
		if(dragLengthX < 0){
			dragLengthX = 0;
		}
		
		if(dragLengthX > maxDistance){
			dragLengthX = maxDistance;
		}
		scrollOffsetX = Mathf.SmoothDamp(scrollOffsetX,dragLengthX,ref velocityX, 0.1f);
		
        // A full maxDistance of 100 on an 800-pixel-wide screen puts x at -0.25.
        transform.position = new Vector3(-scrollOffsetX / Screen.width * 2, transform.position.y, 0);
    }
}
