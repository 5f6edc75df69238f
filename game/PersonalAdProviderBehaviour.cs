/*
 * Fetches one text-and-image advertisement from a remote server and draws it as a clickable banner
 * in the immediate-mode GUI. Awake starts the LoadAds coroutine, which sends app and device data
 * as a query, parses a four-line reply, checks both links and downloads the picture. Only a full
 * success sets _adLoaded. Start lays out the banner, image and text rectangles in a virtual space
 * nativeScreenHeight units tall, and OnGUI scales that space onto the real screen and draws the
 * banner once _adLoaded is true. Clicking the banner or its picture opens the ad link.
 */
using UnityEngine;
using System.Collections;

public class PersonalAdProviderBehaviour : MonoBehaviour 
{
	public string       _appId                      = "___set!___";
	public float        _adChangeTime               = 20f;
	
	public enum         VerticalAlignment { TOP = 0, MIDDLE, BOTTOM }
	public enum         HorizontalAlignment { LEFT = 0, MIDDLE, RIGHT }
	public VerticalAlignment _verticalAlignment;
	public HorizontalAlignment _horizontalAlignment;

	private float       _timer                      = 20f;
	private bool        _adLoaded;
	private string      _adHeader;
	private string      _adDescription;
	/// <summary>
	/// Starts empty and is emptied again when the reply's links fail the web-URL check.
	/// </summary>
	private string      _adLink                     = string.Empty;
	
	private Rect        _adRectangle;
	private Rect        _adImageRectangle;
	private Rect        _adHeaderRectangle;
	private Rect        _adDescriptionRectangle;
	
	public Texture2D    _adBackgroundTexture;
	private Texture2D   _adImage;
	
	public GUIStyle     _adBackgroundStyle;
	public GUIStyle     _adImageStyle;
	public GUIStyle     _adHeaderStyle;
	public GUIStyle     _adDescriptionStyle;


	/// <summary>
	/// Layout values are in virtual units; nativeScreenHeight must be above zero because Start and
	/// OnGUI both divide by it. The offsets push the banner inward from the edge it is aligned to,
	/// or shift it when centred.
	/// </summary>
	public float        nativeScreenWidth;
	public float        nativeScreenHeight;
	public float        offsetX;
	public float        offsetY;
	
	// Use this for initialization
	public void Awake()
	{
		_timer = _adChangeTime;
		_adLoaded = false;
		StartCoroutine(LoadAds());
	}

	public void Start ()
	{
		// Width of the virtual screen at the real aspect ratio, e.g. nativeScreenHeight 480 on a
		// 1920x1080 screen gives 480/1080*1920 ≈ 853.3, so a centred banner gets x ≈ 426.7 - 120 +
		// offsetX.
		float screenWidth           = (nativeScreenHeight/Screen.height) * Screen.width;
		
		// The banner is a fixed 240x50 in virtual units; the switches below place it.
		_adRectangle = new Rect(0, 0, 240, 50);
		switch (_verticalAlignment) {
		case VerticalAlignment.TOP:
			_adRectangle.y          = offsetY;
			break;
		case VerticalAlignment.MIDDLE:
			_adRectangle.y          = nativeScreenHeight/2f - _adRectangle.height/2f + offsetY;
			break;
		case VerticalAlignment.BOTTOM:
			_adRectangle.y          = nativeScreenHeight - _adRectangle.height - offsetY;
			break;
		}

		switch (_horizontalAlignment) {
		case HorizontalAlignment.LEFT:
			_adRectangle.x          = offsetX;
			break;
		case HorizontalAlignment.MIDDLE:
			_adRectangle.x          = screenWidth/2f - _adRectangle.width/2f + offsetX;
			break;
		case HorizontalAlignment.RIGHT:
			_adRectangle.x          = screenWidth - _adRectangle.width - offsetX;
			break;
		}		
        
        float imageBorder           = 3f;       
        // The image is a square inset by the border on all sides: for a banner at (0,0) it becomes
        // (3,3,44,44).
        _adImageRectangle           = new Rect(_adRectangle.x + imageBorder, _adRectangle.y + imageBorder, _adRectangle.height - 2f * imageBorder, _adRectangle.height - 2f * imageBorder);
		float textAreaStart         = _adImageRectangle.x + _adImageRectangle.width + imageBorder;
		// Works out to 190 wherever the banner sits: start is x+50 and width is (x+3+240) -
		// (x+50+3).
		float textAreaWidth         = _adImageRectangle.x + _adRectangle.width - (textAreaStart + imageBorder);
		float headerHeight          = 20f;

		Debug.Log("x "+_adRectangle.x + "y" + _adRectangle.y + " textAreaWidth " + textAreaWidth + "areastart " + textAreaStart);
        _adHeaderRectangle          = new Rect(textAreaStart, _adRectangle.y + imageBorder, textAreaWidth, headerHeight);
        // The description sits under the 20-unit header, giving a height of 50 - (3+20) = 27.
        _adDescriptionRectangle     = new Rect(textAreaStart, _adRectangle.y + imageBorder + headerHeight , textAreaWidth, _adRectangle.height - (imageBorder + headerHeight));
	} 
    
	IEnumerator LoadAds()
    {
		SystemLanguage language     = Application.systemLanguage;

		string deviceModel          = SystemInfo.deviceModel;
        string deviceName           = SystemInfo.deviceName;
        string deviceId             = SystemInfo.deviceUniqueIdentifier;
        int    screenWidth          = Screen.width;
        int    screenHeight         = Screen.height;
		string platform             = string.Empty;
		// On any platform not listed, the exception is thrown before a request is made, so
		// _adLoaded stays false and nothing is drawn.
		switch (Application.platform) {
			case RuntimePlatform.Android:
				platform            = "android";
            break;
            case RuntimePlatform.IPhonePlayer:
                platform            = "iphone";
            break;
            case RuntimePlatform.WindowsPlayer:
                platform            = "windows";
            break;
            case RuntimePlatform.WindowsEditor:
                platform            = "windows";
                break;
            case RuntimePlatform.WindowsWebPlayer:
                platform            = "windowsWebPlayer";
                break;
            case RuntimePlatform.OSXWebPlayer:
                platform            = "osxWebPlayer";
                break;
			default:
				throw new System.NotImplementedException("platform not supported!");
		}
		// Free-text values are URL-escaped; platform is not, as it is always one of the fixed
		// strings above.
		string requestAdUrl         = "http://adserver.example/unitytest/ads/getadd.php";
        requestAdUrl               += "?appId="        + WWW.EscapeURL(_appId);
		requestAdUrl               += "&language="     + WWW.EscapeURL(language.ToString());
        requestAdUrl               += "&deviceModel="  + WWW.EscapeURL(deviceModel);
        requestAdUrl               += "&deviceName="   + WWW.EscapeURL(deviceName);
        requestAdUrl               += "&deviceId="     + WWW.EscapeURL(deviceId);
        requestAdUrl               += "&screenWidth="  + screenWidth.ToString();
        requestAdUrl               += "&screenHeight=" + screenHeight.ToString();
        requestAdUrl               += "&platform="     + platform;
        
        WWW adRequest = new WWW(requestAdUrl);
        
        Debug.Log("Getting personal ad");

        // Polls every 0.2 s instead of every frame until the download completes.
        while (!adRequest.isDone)
        {
            yield return new WaitForSeconds(0.2f);
        }
        
        Debug.Log("Got ad www request");
        
        // On a network error the coroutine ends with _adLoaded still false.
        if (adRequest.error != null)
        {
            Debug.LogWarning("Error getting ad");
            yield break;
        }
        
        // ASCII decoding turns any non-ASCII byte into '?', so accented header or description text
        // is lost.
        string answer = System.Text.Encoding.ASCII.GetString(adRequest.bytes);
        // The reply must be exactly four CRLF-separated lines in the order link, image link,
        // header, description; blank lines are dropped before counting.
        string[] splitEntries = answer.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        
        if (splitEntries.Length != 4)
        {
            Debug.LogWarning("Invalid ad answer got: " + string.Join(", ", splitEntries));
        }
        else
        {
            _adLink = splitEntries[0];
            string adImageLink = splitEntries[1];
            _adHeader = splitEntries[2];
            _adDescription = splitEntries[3];

            // Both links must be absolute http or https addresses before the image is fetched or
            // the link can be opened.
            if (!IsWebUrl(_adLink) || !IsWebUrl(adImageLink))
            {
                Debug.LogWarning("Invalid ad links got: " + _adLink + " " + adImageLink);
                _adLink = string.Empty;
                yield break;
            }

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
                // The 128x128 size is only a start; LoadImageIntoTexture replaces it with the
                // downloaded image's own size.
                _adImage = new Texture2D(128, 128, TextureFormat.ARGB32, false, false);
                imageLoader.LoadImageIntoTexture(_adImage);
                
                _adLoaded = true;
            }
        }
        Debug.Log("finished loading ad");
    }

    /// <summary>
    /// Returns false for relative paths, empty or null strings, and schemes other than http and
    /// https.
    /// </summary>
    private static bool IsWebUrl(string url)
    {
        System.Uri uri;
        return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
            && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
    }

    public void Update()
    {
        // Counts down from _adChangeTime and resets to it as soon as it drops below zero, so with
        // the default it wraps every 20 seconds.
        _timer -= Time.deltaTime;
        if (_timer < 0)
        {
            _timer = _adChangeTime;
        }
    }
    
    public void OnGUI()
    {
        if (_adLoaded)
        {
			// Uniform scale by Screen.height/nativeScreenHeight maps the virtual layout onto the
			// screen, e.g. 1080/480 = 2.25.
			GUI.matrix                  = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.height / nativeScreenHeight, Screen.height / nativeScreenHeight, 1));
          
            GUI.DrawTexture(_adRectangle, _adBackgroundTexture);

            // An empty button over the whole background makes the entire banner clickable; the
            // image button drawn after it sits on top.
            if (GUI.Button(_adRectangle, string.Empty, _adBackgroundStyle))
            {
                Application.OpenURL(_adLink);
            }
			if (GUI.Button(_adImageRectangle, _adImage, _adImageStyle))
            {
                Application.OpenURL(_adLink);
            }
            // TextArea's return value is dropped, so the stored text is shown again each frame.
            GUI.TextArea(_adHeaderRectangle, _adHeader, _adHeaderStyle);
            GUI.TextArea(_adDescriptionRectangle, _adDescription, _adDescriptionStyle);
            
        }
    }    
}
