/*
 * Turns a screen tap into a shot: taps are dropped while disabled or when a ray from the GUI
 * camera hits something, otherwise, while shots remain, a main-camera ray picks the hit object
 * with the smallest world z (skipping "TestLevel") and calls its GetShot, then a random shot clip
 * plays.
 */
using UnityEngine;

public class Gun : MonoBehaviour {

	public int _maxCount = 6;
	public Camera _guiCamera;
	public AudioClip[] _soundShot;
	public AudioClip _genericHit;

	private int _shotCount;
	private bool _isEnabled;
	public void Awake(){
		// With the default of 6, the shot check in OnTap passes from the start.
		_shotCount = _maxCount;
	}

	public void SetEnabled(bool enable){
		_isEnabled = enable;
	}

	public void OnTap(Vector3 pos) {
		if (!_isEnabled){
			return;
		}
		Ray guiRay = _guiCamera.ScreenPointToRay(pos);
		// Any hit here means the tap landed on interface, so no shot fires.
		if (Physics.Raycast(guiRay)){
			return;
		}
		if (_shotCount>0) {
			Ray ray = Camera.main.ScreenPointToRay (pos);

			RaycastHit[] hits = Physics.RaycastAll(ray);
			if (hits.Length > 0) {
				int nearest = -1;
				float nearestZ = 0f;
				for (int i=0; i<hits.Length; i++){
					if (hits[i].collider.gameObject.name!="TestLevel"){
						if (nearest>=0){
							// The nearest hit is chosen by the collider's transform z, not by ray
							// distance; for colliders at z 5 and z 3, the one at z 3 wins.
							if (nearestZ>hits[i].collider.transform.position.z){
								//it's closer
								nearest=i;
								nearestZ=hits[i].collider.transform.position.z;
							}
						}else{
							nearest=i;
							nearestZ=hits[i].collider.transform.position.z;
						}
					}
				}
				if (nearest>=0){
					RaycastHit nearestHit = hits[nearest];
					
					ShootableBehaviour shootable = nearestHit.collider.gameObject.GetComponent<ShootableBehaviour>();
					if (shootable!=null){
						shootable.GetShot(nearestHit.point);
					}
				}
			}
			// The clip plays at the world origin even when nothing was hit.
			AudioSource.PlayClipAtPoint(_soundShot[Random.Range(0, _soundShot.Length)],Vector3.zero, VolumeControllerBehaviour._soundVolume);

		} else {
			//no bullets
		}
	}

	// Update is called once per frame
	public void Update () {
	
	}
}
