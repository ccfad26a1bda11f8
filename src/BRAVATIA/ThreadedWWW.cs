using UnityEngine;
using System;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Security;
using System.Security.Permissions;
using BRAVATIA;

namespace BRAVATIA
{
	/// <summary>
	/// Holder for completion callbacks. Dispose unsubscribes every one of them.
	/// </summary>
	public class DownloadHandler : IDisposable
	{
		/// <summary>
		/// The OnDownloadComplete is fired on whatever thread the WWW happens to be downloading on so don't assume it is on the main thread.
		/// </summary>
		public Action OnDownloadComplete;


		public void Dispose()
		{
			if( OnDownloadComplete == null )
				return;

			// Removes each subscriber in turn, leaving the delegate null.
			foreach( var del in OnDownloadComplete.GetInvocationList() )
				OnDownloadComplete -= del as Action;
		}
	}
}


namespace BRAVATIA
{
	public class UploadHandler : IDisposable
	{
		/// <summary>
		/// The OnUploadComplete is fired on whatever thread the WWW happens to be downloading on so don't assume it is on the main thread.
		/// </summary>
		public Action OnUploadComplete;


		public void Dispose()
		{
			if( OnUploadComplete == null )
				return;

			foreach( var del in OnUploadComplete.GetInvocationList() )
				OnUploadComplete -= del as Action;
		}
	}
}


[Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
public sealed class ThreadedWWW : IDisposable
{
	/// <summary>
	/// Selects which WebClient call Send uses for GET. Texture, AudioClip and AssetBundle all get
	/// the plain byte download.
	/// </summary>
	internal enum OptimizeFor
	{
		Bytes,
		Text,
		FileDownload,
		Texture,
		AudioClip,
		AssetBundle
	}


	#region various Http accepted types


	public const string kHttpVerbGET = "GET";
	public const string kHttpVerbPOST = "POST";
	public const string kHttpVerbPUT = "PUT";
	public const string kHttpVerbDELETE = "DELETE";
	public const string kHttpVerbCREATE = "CREATE";
	public const string kHttpVerbHEAD = "HEAD";
	#endregion


	#region properties


	/// <summary>
	/// get or set the HTTP method
	/// </summary>
	/// <value>The method.</value>
	public string method { get; set; }


	/// <summary>
	/// returns an error message if there was an error during the request
	/// </summary>
	/// <value>The error.</value>
	public string error { get; private set; }


	/// <summary>
	/// get or set whether the "Expect 100-continue" value will be set in the header
	/// </summary>
	/// <value><c>true</c> if use HTTP continue; otherwise, <c>false</c>.</value>
	public bool useHttpContinue { get; set; }


	/// <summary>
	/// The url that will be used with the WWW request
	/// </summary>
	public string url { get; set; }


	/// <summary>
	/// Retrieves the response code from the last request
	/// </summary>
	public int responseCode { get; private set; }


	/// <summary>
	/// Gets the upload progress.
	/// </summary>
	public float uploadProgress { get; private set; }


	/// <summary>
	/// No HttpRequest operation if this bool is false. If true DO NOT modify
	/// any of the properties of ThreadedWWW as it would wreak havoc on the current request
	/// </summary>
	/// <value>The is modifiable.</value>
	public bool isModifiable
	{
		// True from Send until the completion handler has run.
		get { return lockObject; }
	}


	/// <summary>
	/// true if the HttpRequest has finished
	/// </summary>
	/// <returns></returns>
	public bool isDone
	{
		// False before Send, because no WebClient exists yet.
		get { return( webClient != null && !webClient.IsBusy ); }
	}


	public bool isError
	{
		get { return !string.IsNullOrEmpty( error ); }
	}


	public float downloadProgress { get; private set; }

	public ulong uploadedBytes { get; private set; }
	public ulong downloadedBytes { get; private set; }
	public ulong totalBytesToReceive { get; private set; }


	/// <summary>
	/// Gets or sets the maximum number of redirects encountered in the HTTP response that the client should follow.
	/// </summary>
	/// <value>The redirect limit.</value>
	public int redirectLimit { get; set; }


	/// <summary>
	/// Gets or sets a Boolean value that indicates whether content in the HTTP response is broken into fragments.
	/// </summary>
	/// <value><c>true</c> if chunked transfer; otherwise, <c>false</c>.</value>
	public bool chunkedTransfer { get; set; }


	/// <summary>
	/// Gets or sets the number of milliseconds to wait before a time-out occurs when making an HTTP HttpWebRequest.
	/// </summary>
	/// <value>The timeout.</value>
	public int timeout { get; set; }


	/// <summary>
	/// The DownloadHandler that will be called when the download is complete if no error occurs. If you want to check
	/// the error parameter take a look at mainThreadDownloadHandler and use that instead.
	/// </summary>
	/// <value>The download handler.</value>
	public DownloadHandler downloadHandler { get; set; }


	/// <summary>
	/// The _mainThreadDownloadHandler that will be called when the download is complete if no error occurs. If you want to check
	/// the error parameter take a look at mainThreadDownloadHandler and use that instead.
	/// NOTE: This is a simple helper provided so that the downloadHandler can be called on the main MonoBehaviour thread because the
	/// OnDownloadComplete method of DownloadHandler will be fired on whatever thread the WWW happens to be downloading on
	/// </summary>
	/// <value>The download handler.</value>
	public DownloadHandler mainThreadDownloadHandler { get; set; }


	/// <summary>
	/// The uploadHandler that will be called when the upload is complete if no error occurs. If you want to check
	/// the error parameter take a look at mainThreadUploadHandler and use that instead.
	/// </summary>
	/// <value>The upload handler.</value>
	public UploadHandler uploadHandler { get; set; }


	/// <summary>
	/// The _mainThreadUploadHandler that will be called when the download is complete if no error occurs. If you want to check
	/// the error parameter take a look at mainThreadDownloadHandler and use that instead.
	/// NOTE: This is a simple helper provided so that the uploadHandler can be called on the main MonoBehaviour thread because the
	/// OnUploadComplete method of UploadHandler will be fired on whatever thread the WWW happens to be downloading on
	/// </summary>
	/// <value>The upload handler.</value>
	public UploadHandler mainThreadUploadHandler { get; set; }

	public bool isHttpError { get; private set; }

	/// <summary>
	/// this property is used internally to determine if we are getting a String or a byte[]
	/// </summary>
	/// <value>The optimize for.</value>
	OptimizeFor optimizeFor { get; set; }


	/// <summary>
	/// this property is kind of silly but whatever gets hacked up to work right
	/// </summary>
	/// <value><c>true</c> if lock object; otherwise, <c>false</c>.</value>
	bool lockObject { get; set; }


	/// <summary>
	/// the WebClient that will perform the request
	/// </summary>
	/// <value>The web client.</value>
	System.Net.WebClient webClient { get; set; }


	/// <summary>
	/// headers that are copied onto the WebClient each time Send is called
	/// </summary>
	readonly WebHeaderCollection requestHeaders = new WebHeaderCollection();


	#endregion


	#region Data retrieved from the HttpRequest


	/// <summary>
	/// Retrieves the data as an UTF-8 string.
	/// </summary>
	/// <value>The text.</value>
	public string text { get; private set; }


	/// <summary>
	/// Returns the HTTP response as binary data.
	/// </summary>
	/// <value>The bytes.</value>
	public byte[] bytes { get; private set; }


	/// <summary>
	/// The local filename to download to for a FileDownload GET
	/// </summary>
	/// <value>The name of the download file.</value>
	public string downloadFileName { get; private set; }


	/// <summary>
	/// returns true if the request was a POST which is the HTTP upload verb
	/// </summary>
	/// <value><c>true</c> if this instance is upload; otherwise, <c>false</c>.</value>
	public bool isUpload { get; private set; }


	/// <summary>
	/// Returns a dictionary of strings containing the post form data.
	/// </summary>
	/// <value>The form headers.</value>
	public Dictionary<string,object> postData { get; private set; }


	#endregion



	#region Various public methods


	~ThreadedWWW()
	{
	}


	#region IDisposable


	public void Dispose()
	{
		DisposeHandlers();
	}


	#endregion


	/// <summary>
	/// Initializes a new instance of the <see cref="ThreadedWWW"/> class.
	/// </summary>
	public ThreadedWWW()
	{}


	/// <summary>
	/// Initializes a new instance of the <see cref="ThreadedWWW"/> class.
	/// </summary>
	/// <param name="url">The url you want to retrieve using a GET method.</param>
	public ThreadedWWW( string url )
	{
		// Defaults to a binary download; the factory methods change this.
		this.url = url;
		optimizeFor = OptimizeFor.Bytes;

		// set up the default handlers for download and upload
		downloadHandler = new global::BRAVATIA.DownloadHandler();
		mainThreadDownloadHandler = new global::BRAVATIA.DownloadHandler();
		uploadHandler = new global::BRAVATIA.UploadHandler();
		mainThreadUploadHandler = new global::BRAVATIA.UploadHandler();
	}


	/// <summary>
	/// Initializes a new instance of the <see cref="ThreadedWWW"/> class.
	/// </summary>
	/// <param name="url">The url used in the request</param>
	/// <param name="method">The HTTP method for the request</param>
	public ThreadedWWW( string url, string method ) : this( url )
	{
		this.method = method;
	}


	/// <summary>
	/// Initializes a new instance of the <see cref="ThreadedWWW"/> class.
	/// </summary>
	/// <param name="url">The url used in the request</param>
	/// <param name="method">The HTTP method for the request</param>
	public ThreadedWWW( string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler ) : this( url, method )
	{
		// Replaces the default handlers. The main-thread handlers keep their defaults.
		this.downloadHandler = downloadHandler;
		this.uploadHandler = uploadHandler;
	}


	/// <summary>
	/// Creates a GET web request that can be sent via the Send method
	/// </summary>
	/// <param name="uri">URI.</param>
	public static ThreadedWWW Get( string uri )
	{
		return new ThreadedWWW( uri, kHttpVerbGET );
	}


	/// <summary>
	/// Creates a DELETE web request that can be sent via the Send method
	/// </summary>
	/// <param name="uri">URI.</param>
	public static ThreadedWWW Delete( string uri )
	{
		return new ThreadedWWW( uri, kHttpVerbDELETE );
	}


	/// <summary>
	/// Creates a HEAD web request that can be sent via the Send method
	/// </summary>
	/// <param name="uri">URI.</param>
	public static ThreadedWWW Head( string uri )
	{
		return new ThreadedWWW( uri, kHttpVerbHEAD );
	}


	/// <summary>
	/// Same as Get but specifies that the data returned will be text and not binary
	/// </summary>
	/// <param name="uri">URI.</param>
	public static ThreadedWWW GetText( string uri )
	{
		return new ThreadedWWW( uri, kHttpVerbGET ) { optimizeFor = OptimizeFor.Text };
	}


	/// <summary>
	/// Same as Get but downloads the file directly to disk without loading it into memory first
	/// </summary>
	/// <param name="uri">URI.</param>
	/// <param name="fileName">File name.</param>
	public static ThreadedWWW GetFile( string uri, string fileName )
	{
		return new ThreadedWWW( uri, kHttpVerbGET ) { downloadFileName = fileName, optimizeFor = OptimizeFor.FileDownload };
	}


	/// <summary>
	/// Same as Get but specifies that the data returned will be a compressed texture
	/// </summary>
	/// <param name="uri">URI.</param>
	public static ThreadedWWW GetTexture( string uri )
	{
		return new ThreadedWWW( uri, kHttpVerbGET ) { optimizeFor = OptimizeFor.Texture };
	}


	/// <summary>
	/// Same as Get but specifies that the data returned will be an AudioClip
	/// </summary>
	/// <returns>The audio clip.</returns>
	/// <param name="uri">URI.</param>
	/// <param name="audioType">Audio type.</param>
	public static ThreadedWWW GetAudioClip( string uri, AudioType audioType )
	{
		return new ThreadedWWW( uri, kHttpVerbGET ) { optimizeFor = OptimizeFor.AudioClip };
	}


	/// <summary>
	/// Gets the asset bundle.
	/// </summary>
	/// <returns>The asset bundle.</returns>
	/// <param name="uri">URI.</param>
	public static ThreadedWWW GetAssetBundle( string uri )
	{
		return new ThreadedWWW( uri, kHttpVerbGET ) { optimizeFor = OptimizeFor.AssetBundle };
	}


	public static UnityEngine.Networking.UnityWebRequest GetAssetBundle( string uri, int version)
	{
		return UnityEngine.Networking.UnityWebRequest.GetAssetBundle( uri, (uint)version, 0 );
	}


	/// <summary>
	/// Creates a POST web request that can be sent via the Send method
	/// </summary>
	/// <param name="uri">URI.</param>
	public static ThreadedWWW Post( string uri, Dictionary<string,object> postData )
	{
		return new ThreadedWWW( uri, kHttpVerbPOST ) { postData = postData };
	}


	/// <summary>
	/// Starts the HttpRequest.
	/// </summary>
	public void Send()
	{
		// Each Send makes a new WebClient and copies the headers stored by SetRequestHeader onto it.
		webClient = new WebClient();
		webClient.Headers.Add( requestHeaders );

		// This setting is process-wide. It applies to every HTTPS request made through
		// ServicePointManager, not just this one.
		ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;

		// An empty method is treated as GET.
		if( string.IsNullOrEmpty( method ) )
			method = kHttpVerbGET;

		var uri = new Uri( "http://www.google.com" );
		try
		{
			uri = new Uri( url );
		}
		catch
		{
			Debug.Log( "Caught an exception when trying to create a URI. URL for Threaded WWW was " + url );
		}

		// Only GET and POST are sent; any other verb only logs.
		if( method == kHttpVerbGET )
		{
			webClient.DownloadProgressChanged += DownloadProgressChanged;

			if( optimizeFor == OptimizeFor.Text )
			{
				webClient.DownloadStringCompleted += DownloadStringCompleted;
				webClient.DownloadStringAsync( uri );
			}
			else if( optimizeFor == OptimizeFor.FileDownload )
			{
				webClient.DownloadFileCompleted += DownloadFileCompleted;
				webClient.DownloadFileAsync( uri, downloadFileName );
			}
			else
			{
				webClient.DownloadDataCompleted += DownloadDataCompleted;
				webClient.DownloadDataAsync( uri );
            } 
		}
		else if( method == kHttpVerbPOST )
		{
			isUpload = true;
			// Form fields are sent as name/value pairs, and each value is converted with ToString.
			var pairs = new System.Collections.Specialized.NameValueCollection();

			// add the form fields
			if( postData != null )
			{
				foreach( var kv in postData )
                    pairs.Add( kv.Key, kv.Value.ToString() );
			}

			webClient.UploadValuesCompleted += UploadValuesCompleted;
			webClient.UploadValuesAsync( uri, kHttpVerbPOST, pairs );
		}
		else
		{
			Debug.Log( "Method isn't handled yet " + method );
		}

		// Marks the request as in flight. FireDownloadHandler or FireUploadHandler clears it.
		lockObject = true;
	}


	/// <summary>
	/// Cancels the pending request of the WebClient
	/// </summary>
	public void Abort()
	{
		// Does nothing when no request is running.
		if( webClient != null && webClient.IsBusy )
			webClient.CancelAsync();
	}


	/// <summary>
	/// Gets the request header.
	/// </summary>
	/// <returns>The request header.</returns>
	/// <param name="name">Name.</param>
	public string GetRequestHeader( string name )
	{
		if( webClient == null )
			return string.Empty;

		var headers = webClient.Headers;
		// Returns only the first value of a header that has several.
		if( headers.AllKeys.Contains( name ) )
			return headers.GetValues( name )[0];
		
		return string.Empty;
	}


	/// <summary>
	/// Sets the request header.
	/// </summary>
	/// <returns>The request header.</returns>
	/// <param name="name">Name.</param>
	/// <param name="value">Value.</param>
	public void SetRequestHeader( string name, string value )
	{
		var headers = requestHeaders;

		if( headers.AllKeys.Contains( name ) )
			headers.Set( name, value );
		else
			headers.Add( name, value );
	}


	/// <summary>
	/// Gets the response header.
	/// </summary>
	/// <returns>The response header.</returns>
	/// <param name="name">Name.</param>
	public string GetResponseHeader( string name )
	{
		if( webClient == null )
			return string.Empty;

		var headers = webClient.ResponseHeaders;
        var allKeys = headers.AllKeys;
        if ( System.Linq.Enumerable.Contains( allKeys, name ) )
			return headers.GetValues( name )[0];

		return string.Empty;
	}


	/// <summary>
	/// Gets the response headers.
	/// </summary>
	/// <returns>The response headers.</returns>
	public Dictionary<string,string> GetResponseHeaders()
	{
		if( webClient == null )
			return new Dictionary<string, string>();

		var dict = new Dictionary<string,string>();
		var headers = webClient.ResponseHeaders;
		// A header with several values keeps only its first value.
		foreach( var key in headers.AllKeys )
			dict.Add( key, headers.GetValues( key )[0] );

		return dict;
	}


	#endregion


	#region WebClient event handlers


	/// <summary>
	/// An error without a message is not recorded; a cancelled request (Abort) is, as it has no
	/// result to read. Returns true when any error has been stored.
	/// </summary>
	bool CheckError( System.ComponentModel.AsyncCompletedEventArgs e )
	{
		if( e.Error != null && !string.IsNullOrEmpty( e.Error.Message ) )
			error = e.Error.Message;
		else if( e.Cancelled )
			error = "Request aborted";

		return isError;
	}


	/// <summary>
	/// Intended for the main thread. The queue calls it from MoveNext.
	/// </summary>
	public void FireMainThreadDownloadHandler()
	{
		if( mainThreadDownloadHandler != null && mainThreadDownloadHandler.OnDownloadComplete != null )
			mainThreadDownloadHandler.OnDownloadComplete();
	}


	public void FireMainThreadUploadHandler()
	{
		if( mainThreadUploadHandler != null && mainThreadUploadHandler.OnUploadComplete != null )
			mainThreadUploadHandler.OnUploadComplete();
	}


	/// <summary>
	/// Runs on the WebClient callback thread, not the main thread.
	/// </summary>
	void FireDownloadHandler()
	{
		if( downloadHandler != null && downloadHandler.OnDownloadComplete != null )
			downloadHandler.OnDownloadComplete();

		// Progress stops updating once the download has completed.
		webClient.DownloadProgressChanged -= DownloadProgressChanged;
		lockObject = false;
	}


	void FireUploadHandler()
	{
		if( uploadHandler != null && uploadHandler.OnUploadComplete != null )
			uploadHandler.OnUploadComplete();

		lockObject = false;
	}


	void DownloadStringCompleted( object sender, DownloadStringCompletedEventArgs e )
	{
		// On error, text keeps its previous value and the handlers still fire, so check isError
		// inside them.
		if( !CheckError( e ) )
			text = e.Result;

		FireDownloadHandler();

		webClient.DownloadStringCompleted -= DownloadStringCompleted;
	}

	void DownloadDataCompleted( object sender, DownloadDataCompletedEventArgs e )
	{
		if( !CheckError( e ) )
			bytes = e.Result;

		FireDownloadHandler();

		webClient.DownloadDataCompleted -= DownloadDataCompleted;
	}


	void DownloadFileCompleted( object sender, AsyncCompletedEventArgs e )
	{
		CheckError( e );
		FireDownloadHandler();

		webClient.DownloadFileCompleted -= DownloadFileCompleted;
	}


	void DownloadProgressChanged( object sender, DownloadProgressChangedEventArgs e )
	{
		// ProgressPercentage runs from 0 to 100 and is scaled to 0–1, so 45 becomes 0.45.
		downloadProgress = e.ProgressPercentage / 100f;
        downloadedBytes = ( ulong )e.BytesReceived;
        // TotalBytesToReceive is -1 when the server sends no length, and the cast turns that into
        // ulong.MaxValue.
        totalBytesToReceive = ( ulong )e.TotalBytesToReceive;

	}

	void UploadValuesCompleted( object sender, UploadValuesCompletedEventArgs e )
	{
		if( !CheckError( e ) )
			bytes = e.Result;

		FireUploadHandler();

		webClient.UploadValuesCompleted -= UploadValuesCompleted;
	}


	#endregion

	void DisposeHandlers()
	{
		if( downloadHandler != null )
			downloadHandler.Dispose();
		if( uploadHandler != null )
			uploadHandler.Dispose();
	}


	/// <summary>
	/// Any certificate error other than a chain error rejects the connection. For chain errors, the
	/// chain is rebuilt with online revocation checks, and entries whose status is
	/// RevocationStatusUnknown are skipped.
	/// </summary>
	static bool MyRemoteCertificateValidationCallback( System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors )
	{
		bool isOk = true;
		// If there are errors in the certificate chain, look at each error to determine the cause.
		if( sslPolicyErrors != SslPolicyErrors.None ) 
		{
			if( ( sslPolicyErrors & ~SslPolicyErrors.RemoteCertificateChainErrors ) != SslPolicyErrors.None )
				return false;

			for( int i = 0; i < chain.ChainStatus.Length; i++ )
			{
				if( chain.ChainStatus[i].Status == X509ChainStatusFlags.RevocationStatusUnknown )
					continue;

				chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
				chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
				// Allows up to one minute for fetching revocation data.
				chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan( 0, 1, 0 );
				chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
				bool chainIsValid = chain.Build( (X509Certificate2)certificate );
				if( !chainIsValid )
				{
					isOk = false;
					break;
				}
			}
		}
		return isOk;
	}
}

/// <summary>
/// Runs requests one at a time. The caller drives the queue by calling MoveNext.
/// </summary>
[Serializable]
public class ThreadedWWWQueue
{
	public string queueName;
	private ThreadedWWW _currentWWW;



	/// <summary>
	/// Counts whole requests finished so far. GetTotalWWWProgress adds the current fraction, so 2
	/// done and halfway through the third gives 2.5.
	/// </summary>
	public int wwwsCompleted;
	public List<ThreadedWWW> queuedWWWs = new List<ThreadedWWW>();



	public ThreadedWWWQueue( string name )
	{
		queueName = name;
	}



	private ThreadedWWW currentWWW
	{
		get
		{
			return _currentWWW;
		}
		set
		{
			_currentWWW = value;
		}
	}



	public bool IsInProgress { get; private set; }
	public bool IsComplete { get; private set; }
	public bool IsPaused { get; private set; }
	public bool IsAborted { get; private set; }


	public void Abort()
	{
		var count = queuedWWWs.Count;
		for( var i = 0; i < count; i++ )
			queuedWWWs[i].Abort();

		queuedWWWs.Clear();
		IsAborted = true;
	}


	public void Pause( bool pause )
	{
		IsPaused = pause;
	}


	/// <summary>
	/// Adding a request clears IsComplete, so a finished queue can resume.
	/// </summary>
	public void AddToQueue( ThreadedWWW www )
	{
		queuedWWWs.Add( www );
		IsComplete = false;
	}


	public int GetCount()
	{
		return queuedWWWs == null ? 0 : queuedWWWs.Count;
	}


	public float GetCurrentWWWProgress()
	{
		if( !IsInProgress || IsAborted || currentWWW == null )
			return 0f;

		return currentWWW.isUpload ? currentWWW.uploadProgress : currentWWW.downloadProgress;
	}


	public float GetTotalWWWProgress()
	{
		return wwwsCompleted + GetCurrentWWWProgress();
	}


	/// <summary>
	/// Call again after the current request finishes. It first fires the previous request's
	/// main-thread handlers, then starts the next request.
	/// </summary>
	public void MoveNext()
	{
		if( IsPaused || IsAborted )
			return;

		IsInProgress = true;

		if( currentWWW != null )
		{ 
			// Both handlers are fired; one with no subscribers is skipped.
			currentWWW.FireMainThreadDownloadHandler();
			currentWWW.FireMainThreadUploadHandler();
		}

		// With an empty queue, currentWWW is cleared, so a later call fires no handler twice.
		if( queuedWWWs.Count < 1 )
		{
			currentWWW = null;
			IsComplete = true;
			IsInProgress = false;
			return;
		}

		// pop the next WWW off the queue
		currentWWW = queuedWWWs[0];
		queuedWWWs.RemoveAt( 0 );

		// register for the delegate. For WWW we could watch the url and this delegate is required for that to work.
		currentWWW.downloadHandler.OnDownloadComplete += DownloadHandler_OnDownloadComplete;
		currentWWW.uploadHandler.OnUploadComplete += DownloadHandler_OnDownloadComplete;
		currentWWW.Send();
	}


	/// <summary>
	/// Runs on the WebClient thread. It only updates the counters; starting the next request is
	/// left to the caller's MoveNext.
	/// </summary>
	private void DownloadHandler_OnDownloadComplete()
	{
		wwwsCompleted++;
		IsInProgress = false;
	}
}
