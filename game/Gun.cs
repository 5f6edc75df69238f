using UnityEngine;

public class Gun : MonoBehaviour {

	public int _maxCount = 6;
	public Camera _guiCamera;
	public AudioClip[] _soundShot;
	public AudioClip _genericHit;

	private int _shotCount;
	private bool _isEnabled;
	public void Awake(){
		_shotCount = _maxCount;
	}

	public void SetEnabled(bool enable){
		_isEnabled = enable;
	}

	public void OnTap(Vector3 pos) {
		if (!_isEnabled){
			return;
		}
		Ray r = _guiCamera.ScreenPointToRay(pos);
		// Any collider hit through the GUI camera counts as a tap on the interface, and no shot is
		// fired.
		if (Physics.Raycast(r)){
			return;
		}
		if (_shotCount>0) {
			Ray ray = UnityEngine.Camera.main.ScreenPointToRay (pos);

			RaycastHit[] hit = Physics.RaycastAll(ray);
			if (hit.Length > 0) {
				int lowest = -1;
				float lowestl = 0f;
				string test = string.Empty;
				for (int i=0; i<hit.Length; i++){
					test+=hit[i].collider.gameObject.name;
					test += "(" + hit[i].collider.transform.position.z + ") ";
					if (hit[i].collider.gameObject.name!="TestLevel"){
						if (lowest>=0){
							// Nearness is judged by the collider's transform z rather than ray hit
							// distance, so the smallest z wins, and ties keep the earlier hit.
							if (lowestl>hit[i].collider.transform.position.z){
								//it's closer
								lowest=i;
								lowestl=hit[i].collider.transform.position.z;
							}
						}else{
							lowest=i;
							lowestl=hit[i].collider.transform.position.z;
						}
					}
				}
				if (lowest>=0){
					RaycastHit myhit = hit[lowest];
					
					ShootableBehaviour sb = myhit.collider.gameObject.GetComponent<ShootableBehaviour>();
					if (sb!=null){
						sb.GetShot(myhit.point);
					}else{
					}
				}
			}
			// Plays even when nothing was hit. The integer Random.Range excludes its max, so every
			// clip can be picked, but an empty array throws.
			AudioSource.PlayClipAtPoint(_soundShot[Random.Range(0, _soundShot.Length)],Vector3.zero, VolumeControllerBehaviour._soundVolume);

		} else {
			//no bullets
		}
	}

	// Update is called once per frame
	public void Update () {
	
	}
}
