using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// posts to facebook and reports the result
/// </summary>
public class FacebookBehaviour : MonoBehaviour
{
    /// <summary>
    /// indicates whether the facebook api was inititalized or not
    /// </summary>
    private bool _facebookInitialized;

    /// <summary>
    /// action on success of post
    /// </summary>
    private Action _doOnSuccess;

    /// <summary>
    /// action on failure of post
    /// </summary>
    private Action _doOnFail;
    
    /// <summary>
    /// used for remote logging, i.e. your game id
    /// </summary>
	public string _logAppId = "appid";

    /// <summary>
    /// used for remote logging, category, i.e. generic, level0, player0, etc.
    /// </summary>
    public string _logCategory = "appid";

    /// <summary>
    /// set to true to log events to the remote log server
    /// </summary>
    public bool _remoteLogEvents = true;
   
	/// <summary>
	/// the text to be posted
	/// </summary>
	private string _text = "test Text";

	/// <summary>
	/// the link to be posted
	/// </summary>
	private string _link = string.Empty;

	/// <summary>
	/// name of link
	/// </summary>
	private string _linkName = string.Empty;

	/// <summary>
	/// link to the image
	/// </summary>
	private string _image = string.Empty;

	/// <summary>
	/// the caption
	/// </summary>
	private string _caption = string.Empty;

    /// <summary>
    /// Prepares the posting to Facebook
    /// </summary>
    /// <param name="caption">The caption.</param>
    /// <param name="text">The text.</param>
    /// <param name="link">The link.</param>
    /// <param name="linkName">Name of the link.</param>
    /// <param name="image">The image.</param>
    public void PreparePost(string caption,string text,string link, string linkName, string image)
    {
        _caption = caption;
        _text = text;
        _link = link;
        _linkName = linkName;
        _image = image;
    }

    /// <summary>
    /// sets the action to do on successful call to facebook
    /// </summary>
    /// <param name="action">action to perform on success.</param>
    public void SetActionOnSuccess(Action action)
    {
        _doOnSuccess = action;
    }

    /// <summary>
    /// sets the action to do when a call to facebook to post has failed
    /// </summary>
    /// <param name="action">action to perform on failure.</param>
    public void SetDoOnFail(Action action)
    {
        _doOnFail = action;
    }

    /// <summary>
    /// called to post to facebook
    /// </summary>
    public void OnTestFacebook()
    { 
		// The collider stays disabled until one of the dialog handlers below re-enables it, so a
		// second tap cannot open another dialog while one is showing.
		this.GetComponent<BoxCollider>().enabled = false;
		this.OnPostToFacebook (_caption,_image,_link,_linkName , _text);
	}

    /// <summary>
    /// adds event handler
    /// </summary>
	public void OnEnable()
	{
		// Handlers are static plugin events; unsubscribing in OnDisable keeps a disabled or
		// destroyed object from receiving callbacks.
		FacebookManager.dialogCompletedEvent += OnFacebookDialogCompleted;
		FacebookManager.dialogCompletedWithUrlEvent	+= OnFacebookDialogWithUrlCompleted	;
		FacebookManager.dialogDidNotCompleteEvent 	+= OnFacebookDialogNotCompleted;
		FacebookManager.dialogFailedEvent 			+= OnFacebookDialogFailed;
	}

    /// <summary>
    /// removes event handler.
    /// </summary>
	public void OnDisable()
	{
		FacebookManager.dialogCompletedEvent -= OnFacebookDialogCompleted;
		FacebookManager.dialogCompletedWithUrlEvent	-= OnFacebookDialogWithUrlCompleted	;
		FacebookManager.dialogDidNotCompleteEvent 	-= OnFacebookDialogNotCompleted;
		FacebookManager.dialogFailedEvent 			-= OnFacebookDialogFailed;
	}

    /// <summary>
    /// shows the facebook dialog for the prepared post
    /// </summary>
	private void PostScoreDlg()
	{
		// Values are read from the fields at call time, so PreparePost or OnPostToFacebook must
		// run first; otherwise the defaults are sent, with empty link, name, picture and caption.
		var args = new Dictionary<string,string>()
		{
			{ "link", _link},
			{ "name", _linkName},
			{ "picture", _image},
			{ "caption", _caption},
			{ "description", _text},
			{ "privacy", "{'value':'ALL_FRIENDS'}"}
		};
		
		FacebookAndroid.showDialog( "stream.publish", args );
	}

    /// <summary>
    /// called to post a message to facebook.
    /// </summary>
    /// <param name="caption">The caption.</param>
    /// <param name="image">The image.</param>
    /// <param name="link">The link.</param>
    /// <param name="linkname">The link name.</param>
    /// <param name="text">The text.</param>
	public void OnPostToFacebook(string caption, string image, string link, string linkname, string text)
	{
		// These overwrite anything set by PreparePost; OnTestFacebook passes the stored fields
		// back in, so the values survive that path.
		_caption = caption;
		_image = image;	
		_linkName = linkname;
		_link = link;        
		_text = text;
		 
		// Init runs once per component instance; the flag is never reset, so later posts skip it.
		if( !_facebookInitialized )	
		{
			FacebookAndroid.init();
			_facebookInitialized = true;
		}
        
        PostScoreDlg();		
    }


    /// <summary>
    /// called when the facebook dialog was closed.
    /// </summary>
    void OnFacebookDialogCompleted()
    {
        // This handler runs the failure action, not the success action; only the with-url event
        // with a non-empty message reaches _doOnSuccess.
        this.GetComponent<BoxCollider>().enabled = true;
        if (_doOnFail != null)
        {
            _doOnFail();
        }

        if( !_remoteLogEvents )
            return;

        RemoteEventLogger.LogEvent(_logAppId, _logCategory, "Facebook Dialog Completed", "" );
    }

    /// <summary>
    /// called when the dialog is completed with a url.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    void OnFacebookDialogWithUrlCompleted( string msg )
	{
        this.GetComponent<BoxCollider>().enabled = true;
        // An empty or null message here is treated as a cancel and routed to the failure action.
        if (string.IsNullOrEmpty(msg))
        {
            if( _remoteLogEvents  )
            RemoteEventLogger.LogEvent( _logAppId, _logCategory, "Facebook Dialog With Url Completed - Cancelled?", "");

            if (_doOnFail != null)
            {
                _doOnFail();
            }
            
        }
        else
        {

            if( _remoteLogEvents )
            RemoteEventLogger.LogEvent( _logAppId , _logCategory, "Facebook Dialog With Url Completed - Posted", msg);
            if (_doOnSuccess != null)
            {
                _doOnSuccess();
            }
        }
        
	}

    /// <summary>
    /// Called when the dialog was not completed.
    /// </summary>
    void OnFacebookDialogNotCompleted()
    {
        // Every closing path re-enables the collider before running callbacks, so a callback may
        // start a new post.
        this.GetComponent<BoxCollider>().enabled = true;
        if (_doOnFail != null)
        {
            _doOnFail();
        }
        if( !_remoteLogEvents)
            return;

        RemoteEventLogger.LogEvent(_logAppId, _logCategory, "Facebook Dialog not Completed", "" );
    }

    /// <summary>
    /// called when the dialog failed.
    /// </summary>
    /// <param name="msg">The MSG.</param>
    void OnFacebookDialogFailed(string msg)
	{
        // Callbacks run before the logging check, so turning off remote logging never suppresses
        // them.
        this.GetComponent<BoxCollider>().enabled = true;
        if (_doOnFail != null)
        {
            _doOnFail();
        }

        if (!_remoteLogEvents)
            return;
        RemoteEventLogger.LogEvent(_logAppId, _logCategory, "Facebook Dialog Failed: ", msg);
	}
}
