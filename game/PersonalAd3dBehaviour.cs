/*
 * Fetches one advertisement at startup, shows it as this object's texture, and opens the ad's link
 * when the object is clicked. Awake starts the LoadAds coroutine, which sends device and platform
 * details as query parameters, expects a four-line reply, and downloads the image named on its
 * second line. Until that image is applied, the collider stays a trigger and Update returns early,
 * so clicks do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Linq;

public class PersonalAd3dBehaviour : MonoBehaviour 
{
    
	public string 		    _appId	= "___set!___";
	/// <summary>
	/// Set true only after the ad image is applied to the material; Update ignores clicks until
	/// then.
	/// </summary>
	private bool 			_adLoaded = false;
	public bool 			_clickable = false;
	private Texture2D		_adImage = null;
	private string          _adLink = null;
	public float 			_adChangeTime = 20.0f;
	private float 			_timer = 20.0f;
	private Camera 			_renderingCamera = null;

    
	public void Awake()
	{
		if( _renderingCamera == null )
		{
			// Update casts click rays from this camera, so it must be set before any click is
			// handled.
			_renderingCamera = Camera.mainCamera;
		}
		_timer = _adChangeTime;
		_adLoaded = false;
		// Stays a trigger until LoadAds applies the image and turns it solid.
		collider.isTrigger = true;
		StartCoroutine( LoadAds() );
	}
	
	// Use this for initialization
	public void Start () 
	{
		
	}

	private IEnumerator LoadAds()
	{
		SystemLanguage language = Application.systemLanguage;
		string deviceModel 		= SystemInfo.deviceModel;
		string deviceName 		= SystemInfo.deviceName;
		string deviceId 		= SystemInfo.deviceUniqueIdentifier;
		int screenWidth 		= Screen.width;
		int screenHeight 		= Screen.height;
		
		string platform  = string.Empty;
		// Any platform not listed throws, which ends the coroutine before a request is sent, so no
		// ad is shown.
		switch( Application.platform )
		{
			case RuntimePlatform.Android: 
				platform = "android"; 
				break;
			case RuntimePlatform.IPhonePlayer: 
				platform = "iphone"; 
				break;
			case RuntimePlatform.WindowsEditor: 
				platform = "windows"; 
				break;
			case RuntimePlatform.WindowsPlayer: 
				platform = "windows"; 
				break;
			case RuntimePlatform.WindowsWebPlayer: 
				platform = "windowsWebPlayer"; 
				break;
			case RuntimePlatform.OSXWebPlayer: 
				platform = "osxWebPlayer"; 
				break;

			default: 
				throw new System.NotImplementedException("platform not supported!");
		}
		
		string requestAdUrl = "http://ads.example/unitytest/ads/getadd.php";
		requestAdUrl += "?appId="+ 			WWW.EscapeURL(_appId);
		requestAdUrl += "&language="+ 		WWW.EscapeURL(language.ToString());
		requestAdUrl += "&deviceModel="+ 	WWW.EscapeURL(deviceModel);
		requestAdUrl += "&deviceName="+ 	WWW.EscapeURL(deviceName);
		requestAdUrl += "&deviceId="+ 		WWW.EscapeURL(deviceId);
		requestAdUrl += "&screenWidth="+ 	screenWidth.ToString();
		requestAdUrl += "&screenHeight="+ 	screenHeight.ToString();
		requestAdUrl += "&platform="+ 		platform;
		
		WWW adRequest = new WWW(requestAdUrl);
		Debug.Log("Getting personal ad");
		// Polls the request every 0.2 seconds instead of yielding the request itself.
		while( !adRequest.isDone )
		{
            yield return new WaitForSeconds(0.2f);
		}
		Debug.Log("Got ad www request");
        if (adRequest.error != null)
        {
            Debug.LogWarning("Error getting ad");
        }
        else
        {
            // The reply is read as ASCII and split on CRLF with empty entries dropped, so
            // "link\r\nimage\r\na\r\nb\r\n" gives four entries. Any other count is rejected, and
            // only the first two entries are used.
            string answer = Encoding.ASCII.GetString(adRequest.bytes);
            string[] splitEntries = answer.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            if (splitEntries.Length != 4)
            {
                Debug.LogWarning("Invalid ad answer got: " + string.Join(", ", splitEntries));
            }
            else
            {
                _adLink = splitEntries[0];
                string adImageLink = splitEntries[1];

                WWW imageLoader = new WWW(adImageLink);
                while (!imageLoader.isDone)
                {
                    yield return new WaitForSeconds(0.2f);
                }

                if (imageLoader.error != null)
                {
                    Debug.LogWarning("Error getting image for ad: " + adImageLink);
                }
                else
                {
                    // LoadImageIntoTexture replaces the contents and size of this texture with the
                    // downloaded image, so 128 by 128 is only the starting size.
                    _adImage = new Texture2D(128, 128, TextureFormat.ARGB32, false, false);
                    imageLoader.LoadImageIntoTexture(_adImage);
                    _adImage.Apply();
                    renderer.material.mainTexture = _adImage;
                    collider.isTrigger = false;
                    _adLoaded = true;
                }
            }

            Debug.Log("finished loading ad");

	    }
    }

	
	private static bool IsWebLink( string link )
	{
		System.Uri uri;
		// True only for absolute http or https URIs, so relative links, null links and other
		// schemes are never opened.
		return System.Uri.TryCreate( link, System.UriKind.Absolute, out uri )
			&& ( uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps );
	}

	// Update is called once per frame
	public void Update() 
	{

		_timer -= Time.deltaTime;
		if( _timer < 0.0f )
		{
			_timer = _adChangeTime;

		}

		if( !_adLoaded )
		{
			return;
		}		
		
		// click on ad check.
		if( _clickable )
		{
			if( Input.GetMouseButtonDown( 0 ))
			{
				//Cast a ray to worldspace
				Ray ray = _renderingCamera.ScreenPointToRay (Input.mousePosition);
				
				// RaycastAll returns every hit along the ray, so the ad counts as clicked even
				// when another collider lies in front of it.
				RaycastHit[] hits = Physics.RaycastAll(ray);
				
				if(hits.Any(x=> x.collider.gameObject ==  this.gameObject))
				{
					// open site if it is a web link.
					if( IsWebLink( _adLink ) )
					{
						Application.OpenURL( _adLink );
					}
				}		
			}
		}
	}
}
