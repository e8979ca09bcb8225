/*
 * Collectible pickup that spins each physics step. A points pickup also drifts toward the player
 * while the player's magnetParticle is active. When an object tagged Player touches it, it
 * destroys itself and applies its effect to the PlayerController; for points this adds extra
 * speed, adds to the score totals and flings a "+N" popup. Every type then spawns the particle
 * effect.
 */
using UnityEngine;

public class PickupExtreme : MonoBehaviour {

    public enum pickupTypeEnum
    {
        POWER_JUMP,
        HEALTH,
        POINTS,
        ROCKET,
        MEGA_HAMMER,
        MAGNET
    }

	public pickupTypeEnum pickupType;
	public GameObject particle;

    public int dropChance = 100;
	public int numberOfPoints = 10;

	public TextMesh pointsPopup;

	public AudioClip pickupSound;
	public AudioClip rocketSound;
	
	private MeshAnimation animation3d;
	
	private PlayerController playerControl;
	
	void Start () {
		
		animation3d = (MeshAnimation) GetComponentInChildren(typeof(MeshAnimation)) ;
		// The player is found once, through the target of the main camera's follow script.
		playerControl = Camera.mainCamera.GetComponent<SmoothFollowCamera2DExtreme>().target.GetComponent<PlayerController>();
	}
	
	void FixedUpdate () {
		animation3d.transform.Rotate(new Vector3(0, 1, 0));
		if(pickupType == pickupTypeEnum.POINTS && playerControl != null && playerControl.magnetParticle.active){
			Vector3 distance = transform.position - playerControl.gameObject.transform.position;
			
			// distance points from the player to the pickup, so subtracting its unit vector moves
			// the pickup 0.05 units toward the player.
			transform.position = transform.position - distance.normalized* 0.05f;
			
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Player"){
			// Destroy takes effect after the current frame, so the rest of this handler still runs
			// and can read this transform.
			Die();
			
			if(pickupType == pickupTypeEnum.POWER_JUMP){
				playerControl.powerupJumpTimer = 230;
				ControlBasics.PlaySound(pickupSound);
			}
			if(pickupType == pickupTypeEnum.ROCKET){
				playerControl.SpawnRocket();
				ControlBasics.PlaySound(rocketSound);
			}
			if(pickupType == pickupTypeEnum.MAGNET){
				playerControl.SpawnMagnet();
				ControlBasics.PlaySound(pickupSound);
			}
			if(pickupType == pickupTypeEnum.MEGA_HAMMER){
				playerControl.SpawnHammer();
				ControlBasics.PlaySound(pickupSound);
			}
			if(pickupType == pickupTypeEnum.HEALTH){
			}
			if(pickupType == pickupTypeEnum.POINTS){
				playerControl.extraSpeed += 60;
				
				// Points go into both GameController totals, the overall one and the one for
				// pickups.
				GameController.pointEarned += numberOfPoints;
				GameController.pointEarnedPickups += numberOfPoints;

				TextMesh popupInstance = (TextMesh)Instantiate(pointsPopup, new Vector3(transform.position.x, transform.position.y, transform.position.z - 2), transform.rotation);

				popupInstance.text = "+" + numberOfPoints;

				// The integer overload of Random.Range excludes its upper bound, so the lift point
				// is 2 to 5 units up, and the sideways push below is -40 to 101.
				popupInstance.rigidbody.AddForceAtPosition(-transform.forward * Random.Range(1f,2f), (transform.position + transform.up * Random.Range(2,6)), ForceMode.Impulse);
				popupInstance.rigidbody.AddRelativeForce(new Vector3(Random.Range(-40,102),150,0));
				ControlBasics.PlaySound(pickupSound);
				
            }
            Instantiate(particle, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
        }
	}
	
	void Die(){
		Destroy (gameObject);
	}
}
